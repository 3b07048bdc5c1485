/*
 * Forwards scene reload, scene change, new-game and load-game requests to a SceneChanger found in
 * the scene.
 */
using UnityEngine;
using Yarn.Unity.Example;

public class DummySCM : MonoBehaviour
{
    SceneChanger sc;

    // Start is called before the first frame update
    void Start()
    {
        sc = FindObjectOfType(typeof(SceneChanger)) as SceneChanger;
    }

    public void ReloadScene()
    {
        // Each public method looks the SceneChanger up again when the cached reference is null or
        // destroyed, because Unity's bool check is false in both cases.
        if (!sc)
        {
            sc = FindObjectOfType(typeof(SceneChanger)) as SceneChanger;
        }

        sc.ReloadScene();
    }

    public void LoadScene(int scenenum)
    {
        if (!sc)
        {
            sc = FindObjectOfType(typeof(SceneChanger)) as SceneChanger;
        }

        sc.ChangeScene(scenenum);
    }

    public void StartNewGame(int scenenum)
    {
        if (!sc)
        {
            sc = FindObjectOfType(typeof(SceneChanger)) as SceneChanger;
        }

        sc.StartNewGame(scenenum);
    }

    public void LoadGame()
    {
        if (!sc)
        {
            sc = FindObjectOfType(typeof(SceneChanger)) as SceneChanger;
        }

        sc.LoadGame();
    }


    // Update is called once per frame
    void Update()
    {
        
    }
}
