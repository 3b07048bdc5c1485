using UnityEngine;

public class DialogueSpriteChoreographer : MonoBehaviour
{
    // The options are <name> showCharacter, <name> hideCharacter, <name> <emotion> changeEmotion, 
    // direction is right or left, no spaces allowed in the string
    bool[] positions;
    // Start is called before the first frame update
    void Start()
    {
        positions = new bool[5];
    }
    /// <summary>
    /// Expects "name emotion" with an optional " direction", separated by single spaces; the input
    /// must contain at least one space.
    /// </summary>
    public void ShowCharacter(string input)
    {
        Debug.Log(input);
        int currentSpace = input.IndexOf(" ", 0);
        string name = input.Substring(0, currentSpace);
        Debug.Log(name);
        int nextSpace = input.IndexOf(" ", currentSpace+1);
        string emotion;
        if (nextSpace != -1)
        {
            emotion = input.Substring(currentSpace + 1, nextSpace - currentSpace - 1);
            // Everything after the second space is the direction; only "right" counts as right and
            // any other value as left.
            string dir = input.Substring(nextSpace + 1);
            if (dir == "right") Debug.Log("hell to the right");
            else Debug.Log("hell to the left");
        }
        else
        {
            emotion = input.Substring(currentSpace + 1);
        }
        Debug.Log(emotion);
    }
    public void HideCharacter(string input)
    {
        Debug.Log(input);
    }
    // Update is called once per frame
    void Update()
    {
        
    }
}
