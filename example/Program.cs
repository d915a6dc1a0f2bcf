// The start: does the host's part of Unity. It loads the first scene (Intro unless named) and runs its
// first frame, then reads commands from standard input, one a line, and runs one frame of 0.02 s after
// each. It exits at the end of input or when the game quits.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

bool quit = false;
Application.quitting += () => quit = true;
Scenes.Register();
SceneManager.LoadScene(args.Length > 0 ? args[0] : "Intro");
Engine.Frame(0.02f);

string line;
while (!quit && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0) continue;
    Console.WriteLine("> " + line.Trim());
    try
    {
        switch (words[0])
        {
            case "click": Host.Click(words[1]); break;
            case "hover": Host.Hover(words[1]); break;
            case "drag": Host.Drag(words[1], words[2]); break;
            case "send": Host.Send(words[1], words[2], words.Length > 3 ? words[3] : null); break;
            case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "show": Host.Show(); break;
            default: Console.WriteLine("commands: click NAME, hover NAME, drag NAME ONTO, send NAME METHOD [ARG], wait SECONDS, show"); break;
        }
    }
    catch (Exception e) when (e is IndexOutOfRangeException || e is NullReferenceException || e is FormatException)
    {
        Console.WriteLine("can't do that: " + line.Trim() + " (" + e.Message + ")");
    }
    Engine.Frame(0.02f);
}
