/*
 * Plays a timeline of cutscene commands. Each frame the timer advances. Every uncompleted command
 * whose startTime has passed is marked completed and sent by commandType to CutsceneImage,
 * CutsceneText, SceneChanger or MusicSwitcher. Each command fires once. Commands that come due in
 * the same frame run in array order, whatever their start times.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Yarn.Unity.Example;

public class CutsceneManager : MonoBehaviour
{
    /// <summary>
    /// Seconds accumulated from this component's first Update, not from scene load.
    /// </summary>
    float timer = 0;

    // Serialized struct array
    [System.Serializable]
    public struct command
#pragma warning restore 0649  
    {
        // 0 for null
        // 1 is CutsceneImage.PanUp(), 2 is CutsceneText.RunTextLine, 3 is CutsceneImage.FadeToOpacity 
        // 4 transitions to the scene listed under destination
        // 5 is MusicSwitcher.SetSong
        public int commandType;
        /// <summary>
        /// Compared with strict less-than after deltaTime is added, so a command at 0 fires on the
        /// first frame.
        /// </summary>
        public float startTime;
        //Things we need to pass
        public float duration;
        public float opacity;
        /// <summary>
        /// Scene index, used only by type 4.
        /// </summary>
        public int destination;
        /// <summary>
        /// Line of text for type 2, or song name for type 5.
        /// </summary>
        public string text;
        /// <summary>
        /// Object carrying CutsceneImage or CutsceneText for types 1–3; ignored by types 4 and 5.
        /// </summary>
        public GameObject targetObject;
        /// <summary>
        /// A command already marked completed in the inspector is skipped.
        /// </summary>
        public bool completed;
    }
    public command[] commands;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // START COMMANDS
        for (int i = 0; i < commands.Length; i++)
        {
            if (!commands[i].completed)
            {
                if (commands[i].startTime < timer)
                {
                    // Set before dispatch, so the command never repeats, even when its handler
                    // only logs an error.
                    commands[i].completed = true;
                    switch (commands[i].commandType)
                    {
                        case 1: // Pan Up
                            commands[i].targetObject.GetComponent<CutsceneImage>().PanUp(commands[i].duration);
                            break;
                        case 2: // RunText
                            commands[i].targetObject.GetComponent<CutsceneText>().RunTextLine(commands[i].text);
                            break;
                        case 3: // Fade To Opacity
                            commands[i].targetObject.GetComponent<CutsceneImage>().FadeToOpacity(commands[i].opacity, commands[i].duration);
                            break;
                        case 4: // Change Scene
                            SceneChanger sceneChanger = FindObjectOfType<SceneChanger>();
                            if (sceneChanger)
                            {
                                sceneChanger.ChangeScene(commands[i].destination);
                            }
                            else
                            {
                                Debug.Log("YOU AIN'T GOT A SCENE CHANGER");
                            }
                            break;
                        case 5: // Change Song
                            MusicSwitcher musicSwitcher = FindObjectOfType<MusicSwitcher>();
                            if (musicSwitcher)
                            {
                                // Change Song
                                musicSwitcher.SetSong(commands[i].text);
                            }
                            else
                            {
                                Debug.Log("NO MUSIC SWITCHER DETECTED");
                            }
                            break;
                        // Type 0 and any unlisted value land here and only log.
                        default:
                            Debug.Log("SOMETHING FUCKED UP");
                            break;
                    }
                }
            }
        }
        // END COMMANDS
    }
}
