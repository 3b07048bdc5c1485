/*
 * Typewriter text. RunTextLine clears the Text, and FixedUpdate reveals one more character per
 * physics step. "Hi" shows "H", then "Hi", and on the third step writing stops. Calling
 * RunTextLine again restarts from empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutsceneText : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        text = GetComponent<Text>();
    }
    private Text text;
    string targetText;
    int currentLength = 0;
    bool isWriting = false;
    public void RunTextLine(string newText)
    {
        text.text = string.Empty;
        targetText = newText;
        currentLength = 0;
        isWriting = true;
    }
    private void FixedUpdate()
    {
        if (isWriting)
        {
            currentLength++;
            // The length is clamped, so Substring never reads past the end.
            if (currentLength > targetText.Length)
            {
                isWriting = false;
                currentLength = targetText.Length;
            }
            text.text = targetText.Substring(0, currentLength);
        }
    }
}
