// A small replacement for Yarn Spinner's Unity side, written from the game's calls: the runner
// that plays a node of Yarn's text form through a DialogueUIBehaviour, the [YarnCommand] methods
// it calls, and the variable storage the game looks up.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Yarn.Unity
{
    public abstract class DialogueUIBehaviour : MonoBehaviour
    {
        public abstract IEnumerator RunLine(Line line);
        public abstract IEnumerator RunOptions(Options optionsCollection, OptionChooser optionChooser);
        public abstract IEnumerator RunCommand(Command command);
        public abstract IEnumerator DialogueStarted();
        public abstract IEnumerator DialogueComplete();
    }

    // Marks a behaviour's method as the command of that name: <<name object args...>>.
    [AttributeUsage(AttributeTargets.Method)]
    public class YarnCommandAttribute : Attribute
    {
        public string commandString;

        public YarnCommandAttribute(string commandString)
        {
            this.commandString = commandString;
        }
    }

    public class ExampleVariableStorage : MonoBehaviour
    {
    }

    public class DialogueRunner : MonoBehaviour
    {
        // The Yarn source: nodes of a "title: Name" header, "---", body lines and "===".
        public string sourceText;
        public DialogueUIBehaviour dialogueUI;

        private bool isRunning;

        public void StartDialogue(string nodeName)
        {
            if (isRunning)
            {
                Debug.LogWarning("A dialogue is running already; " + nodeName + " does not start");
                return;
            }
            Dictionary<string, List<string>> nodes = ReadNodes();
            if (!nodes.ContainsKey(nodeName))
            {
                Debug.LogError("No node named " + nodeName);
                return;
            }
            isRunning = true;
            StartCoroutine(RunDialogue(nodes, nodeName));
        }

        private Dictionary<string, List<string>> ReadNodes()
        {
            Dictionary<string, List<string>> nodes = new Dictionary<string, List<string>>();
            string title = null;
            List<string> body = null;
            // Only the title: header and plain body lines are understood; <<if>>, <<set>> and "->"
            // shortcut options stay body lines and reach the UI as commands or plain text, where
            // Yarn Spinner would run them.
            foreach (string rawLine in sourceText.Split('\n'))
            {
                string line = rawLine.Trim();
                if (body == null)
                {
                    if (line.StartsWith("title:")) title = line.Substring(6).Trim();
                    else if (line == "---" && title != null) body = nodes[title] = new List<string>();
                }
                else if (line == "===")
                {
                    body = null;
                    title = null;
                }
                else if (line.Length > 0 && !line.StartsWith("//"))
                {
                    body.Add(line);
                }
            }
            return nodes;
        }

        private IEnumerator RunDialogue(Dictionary<string, List<string>> nodes, string nodeName)
        {
            yield return dialogueUI.DialogueStarted();
            while (nodeName != null)
            {
                string next = null;
                List<string> destinations = new List<string>();
                Options options = new Options();
                foreach (string line in nodes[nodeName])
                {
                    if (line.StartsWith("[["))
                    {
                        string link = line.Substring(2, line.IndexOf("]]") - 2);
                        int bar = link.IndexOf('|');
                        if (bar == -1)
                        {
                            next = link;
                            break;
                        }
                        options.options.Add(link.Substring(0, bar));
                        destinations.Add(link.Substring(bar + 1));
                    }
                    else if (line.StartsWith("<<"))
                    {
                        yield return RunCommand(line.Substring(2, line.IndexOf(">>") - 2).Trim());
                    }
                    else
                    {
                        yield return dialogueUI.RunLine(new Line { text = line });
                    }
                }
                if (next == null && options.options.Count > 0)
                {
                    int chosen = -1;
                    yield return dialogueUI.RunOptions(options, selected => chosen = selected);
                    next = destinations[chosen];
                }
                if (next != null && !nodes.ContainsKey(next))
                {
                    Debug.LogError("No node named " + next);
                    next = null;
                }
                nodeName = next;
            }
            yield return dialogueUI.DialogueComplete();
            isRunning = false;
        }

        // Calls the [YarnCommand] method of that name on the named active object, with the rest of
        // the words as its string arguments; any other command goes to the UI.
        private IEnumerator RunCommand(string text)
        {
            string[] words = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            GameObject target = words.Length > 1 ? GameObject.Find(words[1]) : null;
            if (target)
            {
                foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
                {
                    foreach (MethodInfo method in behaviour.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    {
                        YarnCommandAttribute command = method.GetCustomAttribute<YarnCommandAttribute>();
                        if (command == null || command.commandString != words[0] || method.GetParameters().Length != words.Length - 2) continue;
                        // The method's return value is dropped, so a command returning an
                        // IEnumerator is not run or waited on as Yarn Spinner does, and a string[]
                        // parameter does not gather all the arguments as it does there.
                        method.Invoke(behaviour, words[2..]);
                        yield break;
                    }
                }
            }
            yield return dialogueUI.RunCommand(new Command { text = text });
        }
    }
}
