// The start: does Unity's part. Loads scene Title, then runs frames as the commands on standard input say.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;

public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
        // Reached at end of input or once Engine.quit is set inside a frame; End saves PlayerPrefs
        // and prints the quit line.
        Engine.End();
    }

    public static void Start() => Engine.Start(Scenes.Builders(), "Title");

    /// <summary>wait SECONDS | press KEY [KEY...] | click Class.Method | type OBJECT TEXT; '#' starts a comment.</summary>
    public static void Run(string line)
    {
        // Everything from the first '#' is dropped, and runs of spaces give no empty words, so
        // blank and comment-only lines run no frame.
        var words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Seconds become whole 1/60 s frames, rounded: wait 0.017 is 1.02 frames, so
                    // one, and wait 4.5 is 270; zero or less runs none.
                    for (int i = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60); i > 0; i--) Engine.Frame();
                    break;
                case "press":
                    // Every listed key is down in the same single frame; an unknown key name
                    // throws before the frame runs.
                    Engine.Frame(words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());
                    break;
                case "click":
                    Engine.Click(words[1].Split('.')[0], words[1].Split('.')[1]);
                    break;
                case "type":
                    // Sets the text between frames and keeps its spaces: type nameInputField Alice
                    // B gives Alice B.
                    Engine.objects.First(o => o.name == words[1]).GetComponent<TMP_InputField>().text = string.Join(" ", words.Skip(2));
                    break;
                default:
                    throw new FormatException();
            }
        }
        catch (Exception)
        {
            // A missing or unparsable argument, an unknown object name or an unknown command all
            // end here.
            Console.WriteLine("? " + line + "  (wait SECONDS | press KEY [KEY...] | click Class.Method | type OBJECT TEXT)");
        }
    }
}
