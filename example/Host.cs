// The start: does the host's part that Unity's player would, and no more. It registers the two
// scenes in build order, loads the main menu and runs the typed commands of standard input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host
{
    public static void Start()
    {
        Engine.Reset();
        Engine.AddScene("MainMenu", Scenes.BuildMainMenu);
        Engine.AddScene("Demo", Scenes.BuildDemo);
        // LoadScene only records index 0, the MainMenu scene registered first; EndFrame performs
        // the load now, so the menu exists before the first command is read.
        SceneManager.LoadScene(0);
        Engine.EndFrame();
    }

    /// <summary>Runs one command; what the player sees or hears is printed as it happens.</summary>
    public static void Run(string line)
    {
        // Runs of spaces collapse, and a blank line yields no words, which the switch matches as
        // the empty case and ignores.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "":
                    break;
                case "wait":
                    // Engine.Run rounds to whole 1/64 s frames: wait 0.5 runs 32 frames, and wait
                    // 0.001 runs none.
                    Engine.Run(Number(words[1]));
                    break;
                case "press":
                    // Key names are case-sensitive; an unknown one makes Enum.Parse throw
                    // ArgumentException, reported below.
                    Engine.Press(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "release":
                    Engine.Release(Enum.Parse<KeyCode>(words[1]));
                    break;
                case "axis":
                    Engine.Axis(words[1], Number(words[2]));
                    break;
                case "mouse":
                    Engine.Mouse(Number(words[1]), Number(words[2]));
                    break;
                case "show":
                    Engine.Show();
                    break;
                case "hit":
                    Engine.Hit(Named(words[1]), Named(words[2]));
                    break;
                case "enter":
                    Engine.Enter(Named(words[1]), Named(words[2]));
                    break;
                case "exit":
                    Engine.Exit(Named(words[1]), Named(words[2]));
                    break;
                case "click":
                    // False when no script on the object has a method by that name.
                    if (!Engine.Click(Named(words[1]), words[2]))
                        Console.WriteLine(words[1] + " has no button " + words[2]);
                    break;
                default:
                    Console.WriteLine("unknown command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine(e is IndexOutOfRangeException ? "too few words: " + line : e.Message);
        }
    }

    /// <summary>
    /// Invariant culture, so 0.5 parses with a dot whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static GameObject Named(string name) => Engine.Find(name) ?? throw new ArgumentException("no object named " + name);

    static void Main()
    {
        Start();
        // Stops at end of input, or once a script's Application.Quit sets quit; the flag is
        // checked before each read.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
            Run(line);
    }
}
