using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class ContinueButtonBehaviorScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        if(File.Exists(Application.persistentDataPath + "/save.mpx"))
        {
            Debug.Log(Application.persistentDataPath);
            return;
        }
        // Continue is clickable only when save.mpx exists in persistentDataPath, and this is
        // checked once at Start.
        GetComponent<Button>().interactable = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
