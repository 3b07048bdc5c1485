using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Yarn.Unity.Example
{
    /// <summary>
    /// Changes scenes, and starts and loads the save in persistentDataPath/save.mpx.
    /// </summary>
    public class SceneChanger : MonoBehaviour
    {
        public void ChangeScene(int scene)
        {
            SceneManager.LoadScene(scene);
        }

        public void ReloadScene()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        public void StartNewGame(int scene)
        {
            GameData data = new GameData();
            data.loadDestination = scene;
            File.WriteAllText(Application.persistentDataPath + "/save.mpx", JsonConvert.SerializeObject(data));
            SceneManager.LoadScene(scene);
        }

        public void LoadGame()
        {
            string savePath = Application.persistentDataPath + "/save.mpx";
            if (!File.Exists(savePath))
            {
                Debug.LogError("NO SAVE FOUND AT " + savePath);
                return;
            }
            GameData data = JsonConvert.DeserializeObject<GameData>(File.ReadAllText(savePath));
            SceneManager.LoadScene(data.loadDestination);
        }
    }
}
