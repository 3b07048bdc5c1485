// A small replacement for Yarn Spinner's dialogue types, written from the game's calls: a line, a
// set of options, the chooser that picks one, a command, and a variable's value.
using System.Collections.Generic;

namespace Yarn
{
    public class Line
    {
        public string text;
    }

    public class Options
    {
        public List<string> options = new List<string>();
    }

    public delegate void OptionChooser(int selectedOptionIndex);

    public class Command
    {
        public string text;
    }

    [System.Serializable]
    public class Value
    {
    }
}
