using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Text;

namespace Yarn.Unity.Example
{
    /// <summary>
    /// Displays dialogue lines to the player, and sends
    /// user choices back to the dialogue system.
    /// 
    /// Note that this is just one way of presenting the
    /// dialogue to the user. The only hard requirement
    /// is that you provide the RunLine, RunOptions, RunCommand
    /// and DialogueComplete coroutines; what they do is up to you.
    /// </summary>
    public class TestDialogueUI : DialogueUIBehaviour
    {
        /// <summary>
        /// A UI element that appears when lines are
        /// being delivered by RunLine.
        /// </summary>
        public GameObject dialogueContainer;

        /// <summary>
        /// The UI element that displays lines.
        /// </summary>
        /// <remarks>
        /// This example assumes that the user interface
        /// sizes itself to fit the text, and that
        /// changing the text will update the size of the
        /// user interface.
        /// </remarks>
        public Text lineText;
        public Text nameText;

        private Dictionary<string, string> characterNames;
        /// <summary>
        /// A UI element that appears after lines have
        /// finished appearing, and user input is
        /// required to continue.
        /// 
        /// Optional; if not provided, the example will assume
        /// that user input is not required to proceed (which
        /// may be undesirable in your game!)
        /// </summary>
        public GameObject continuePrompt;
        public DialogueSpriteChoreographer choreographer;
        /// <summary>
        /// Holds the chooser while options are shown. RunOptions waits until SetOption sets it back
        /// to null.
        /// </summary>
        OptionChooser SetSelectedOption;

        /// <summary>
        /// How quickly to show the text, in seconds per
        /// character.
        /// </summary>
        [Tooltip("How quickly to show the text, in seconds per character")]
        public float textSpeed = 0.01f;

        /// <summary>
        /// A list of UI elements that presents the player with
        /// buttons.
        /// 
        /// Required only if you intend to provide options to
        /// the player using buttons.
        /// </summary>
        public List<Button> optionButtons;



        private void Awake()
        {
            // Start by hiding the container, line and option buttons
            if (dialogueContainer != null)
                dialogueContainer.SetActive(false);
            
            // Unlike the container and the prompt, lineText has no null check and must be
            // assigned.
            lineText.gameObject.SetActive(false);

            foreach (var button in optionButtons)
            {
                button.gameObject.SetActive(false);
            }

            // Hide the continue prompt if it exists
            if (continuePrompt != null)
                continuePrompt.SetActive(false);
        }

        public MechPhysics[] mechs;
        private bool autochor = false;
        private SpriteSwitcher[] sprites;

        public RectTransform gameControlsContainer;

        /// Show a line of dialogue, gradually.
        public override IEnumerator RunLine(Line line)
        {
            // The search runs only when the array is empty. Mechs set in the inspector are used as
            // given, and one search serves every line until DialogueComplete clears the array.
            if (mechs.Length == 0)
                mechs = FindObjectsOfType(typeof(MechPhysics)) as MechPhysics[];

            foreach (MechPhysics mech in mechs)
            {
                mech.Lock();
            }

            lineText.gameObject.SetActive(true);
            // Lines start with a two-character speaker code ("l ", "b ", "s ", "c ", "n ") or with
            // a custom name followed by two spaces. A line shorter than two characters, or one
            // with an unknown code and no double space, throws in Substring.
            SetCharacterName(line.text);

            if (autochor)
            {
                // While autochor is on, sprites are searched again on every line, so sprites that
                // appear mid-dialogue are included.
                sprites = FindObjectsOfType(typeof(SpriteSwitcher)) as SpriteSwitcher[];
                AutoChorSetSprites(line.text);
            }

            string readText;
            // Without a double space the text starts after the first space, so "b Hello there"
            // reads "Hello there". With one, "Guard  Halt there" reads "Halt there".
            if (line.text.IndexOf("  ") == -1)
            {
                readText = line.text.Substring(line.text.IndexOf(" ") + 1);
            }
            else
            {
                readText = line.text.Substring(line.text.IndexOf("  ") + 2);
            }

            if (textSpeed > 0.0f)
            {
                // Display the line one character at a time
                var stringBuilder = new StringBuilder();

                foreach (char c in readText)
                {
                    // charCounter is a field and is never reset, so the every-other-character
                    // pause carries over from one line to the next.
                    charCounter++;
                    stringBuilder.Append(c);
                    lineText.text = stringBuilder.ToString();

                    // Wait up to the length of one character
                    // (if textSpeed is 0, this has no effect)
                    if (c == ' ')
                        yield return new WaitForSeconds(textSpeed * 3);
                    else if (charCounter % 2 == 1)
                        yield return new WaitForSeconds(textSpeed);
                }
            }
            else
            {
                // Display the line immediately if textSpeed == 0
                lineText.text = readText;
            }

            // Show the 'press any key' prompt when done, if we have one
            if (continuePrompt != null)
                continuePrompt.SetActive(true);

            // Wait for any user input
            while (Input.GetKeyDown(KeyCode.Return) == false 
                && Input.GetKeyDown(KeyCode.Space) == false
                && Input.GetMouseButtonDown(0) == false
                || Time.timeScale == 0f)
            {
                yield return null;
            }

            // Hide the text and prompt
            lineText.gameObject.SetActive(false);

            if (continuePrompt != null)
                continuePrompt.SetActive(false);
        }

        /// <summary>
        /// Shows a list of options, and waits until the player makes a
        /// selection.
        /// </summary>
        public override IEnumerator RunOptions(Options optionsCollection, OptionChooser optionChooser)
        {
            // "n " blanks the speaker name while choices are shown.
            SetCharacterName("n ");

            // Do a little bit of safety checking
            if (optionsCollection.options.Count > optionButtons.Count)
            {
                Debug.LogWarning("There are more options to present than there are" +
                                 "buttons to present them in. This will cause problems.");
            }

            // Display each option in a button, and make it visible
            int i = 0;
            foreach (var optionString in optionsCollection.options)
            {
                // Button i shows option i, so each button must pass its own index to SetOption.
                optionButtons[i].gameObject.SetActive(true);
                optionButtons[i].GetComponentInChildren<Text>().text = optionString;
                i++;
            }

            // Record that we're using it
            SetSelectedOption = optionChooser;

            // Wait until the chooser has been used and then removed (see SetOption below)
            while (SetSelectedOption != null)
            {
                yield return null;
            }

            // Hide all the buttons
            foreach (var button in optionButtons)
            {
                button.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Called by buttons to make a selection.
        /// </summary>
        public void SetOption(int selectedOption)
        {

            // Call the delegate to tell the dialogue system that we've
            // selected an option.
            SetSelectedOption(selectedOption);

            // Now remove the delegate so that the loop in RunOptions will exit
            SetSelectedOption = null;
        }

        private int charCounter = 0;

        // Our RunCommand implementation handles all commands that don't have dedicated methods;
        // this implementation will send a log message to the console that we received 
        // a command.
        public override IEnumerator RunCommand(Command command)
        {
            Debug.Log("Command: " + command.text);
            yield break;
        }

        /// <summary>
        /// Called by the DialogueRunner to notify the DialogueUI that
        /// dialogue has started.
        /// </summary>
        public override IEnumerator DialogueStarted()
        {
            Debug.Log("Dialogue starting!");
            // Enable the dialogue controls.
            if (dialogueContainer != null)
                dialogueContainer.SetActive(true);

            // Gameplay controls stay hidden for the whole dialogue and are restored in
            // DialogueComplete.
            if (gameControlsContainer != null)
                gameControlsContainer.gameObject.SetActive(false);

            yield break;
        }

        /// <summary>
        /// Called by the DialogueRunner to notify the DialogueUI that
        /// the dialogue has ended.
        /// </summary>

        public override IEnumerator DialogueComplete()
        {
            Debug.Log("Complete!");

            // This searches again instead of reusing the cached array, so mechs spawned and locked
            // during the dialogue are unlocked too, such as by the spawnplayer command.
            mechs = FindObjectsOfType(typeof(MechPhysics)) as MechPhysics[];

            foreach (MechPhysics mech in mechs)
            {
                mech.Unlock();
            }

            // An empty array makes the next RunLine search for mechs again.
            mechs = new MechPhysics[0];

            // sprites stays null until autochor has run on at least one line.
            for (int i = 0; sprites != null && i < sprites.Length; i++)
            {
                if (sprites[i].isCharacter)
                {
                    sprites[i].DisappearSprite();
                }
            }

            // Hide the dialogue interface.
            if (dialogueContainer != null)
                dialogueContainer.SetActive(false);

            if (gameControlsContainer != null)
                gameControlsContainer.gameObject.SetActive(true);

            yield break;
        }

        private void SetCharacterName(string line)
        {
            if (line.Substring(0, 2) == "l ")
            {
                nameText.text = "LIANNA";
            }
            else if (line.Substring(0, 2) == "b ")
            {
                nameText.text = "BRAD";
            }
            else if (line.Substring(0, 2) == "s ")
            {
                nameText.text = "SAM";
            }
            else if (line.Substring(0, 2) == "c ")
            {
                nameText.text = "CASS";
            }
            else if (line.Substring(0, 2) == "n ")
            {
                nameText.text = " ";
            }
            else
            {
                // A custom name is shown exactly as written before the double space.
                nameText.text = line.Substring(0, line.IndexOf("  "));
            }
        }

        private void AutoChorSetSprites(string line)
        {
            string target;

            // Sprite object names must match "Brad", "Cass", "Lianna" or "Sam" exactly. Custom
            // names are lowercased, so their sprite objects need lowercase names. "n " and lines
            // without a double space give an empty target, which hides every character sprite.
            if (line.Substring(0, 2) == "b ")
                target = "Brad";
            else if (line.Substring(0, 2) == "c ")
                target = "Cass";
            else if (line.Substring(0, 2) == "l ")
                target = "Lianna";
            else if (line.Substring(0, 2) == "s ")
                target = "Sam";
            else if (line.IndexOf("  ") != -1)
            {
                target = line.Substring(0, line.IndexOf("  "));
                target = target.ToLower();
            }
            else
            {
                target = string.Empty;
            }

            // Only sprites marked isCharacter are shown or hidden; all others keep their state.
            for (int i = 0; i < sprites.Length; i++)
            {
                // I hate how long this looks, but it's all the same:
                // if sprite is part of AutoChor and its name is equal to target
                if (sprites[i].isCharacter && sprites[i].gameObject.name == target)
                {
                    sprites[i].ShowSprite();
                }
                // if sprite is part of AutoChor but its name isn't target
                else if (sprites[i].isCharacter)
                {
                    sprites[i].HideSprite();
                }
            }
        }

        [YarnCommand("autochor")]
        public void SetAutoChoreographer(string activationVal)
        {
            int numVal;
            // TryParse leaves 0 when parsing fails, so anything other than "1", including "true",
            // turns autochor off.
            int.TryParse(activationVal, out numVal);
            if (numVal == 1)
            {
                autochor = true;
            }
            else
            {
                autochor = false;
            }
        }

        private void Update()
        {
            // When pressing O and Z together, toggle the text speed
            if (Input.GetKeyDown(KeyCode.O) && Input.GetKey(KeyCode.Z))
            {
                // 0.01 - x flips between 0.01 and 0, and 0 shows lines instantly. From another
                // value such as 0.05 it gives -0.04, which also shows lines instantly because only
                // textSpeed > 0 types them out.
                textSpeed = 0.01f - textSpeed;
            }
        }
    }
}
