/*
 * The start: builds the farm scene, runs its frames and takes typed commands, one a line:
 *   tap OBJECT            a short tap on a farm object (Field3, Stable0, Land2, Tree1, Stone0, Home)
 *   press Component.Method [int]   what a UI button's OnClick calls (PopupFieldController.BtnPlant 2)
 *   key NAME              a key, e.g. Escape (the back key)
 *   wait SECONDS          let the game run
 *   show                  what the player sees
 *   quit
 * Each command is followed by a second of play. Saved progress lives in prefs/ beside the program,
 * or in the folder that FARM_PREFS names.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        string folder = Environment.GetEnvironmentVariable("FARM_PREFS") ?? Path.Combine(AppContext.BaseDirectory, "prefs");
        PlayerPrefs.SetFolder(folder);
        FarmScene farm = FarmScene.Start();
        Console.WriteLine("The farm is open. Commands: tap OBJECT, press Component.Method [int], key NAME, wait SECONDS, show, quit");
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            try
            {
                switch (words[0])
                {
                    case "tap": farm.Tap(words[1]); break;
                    case "press":
                        string[] target = words[1].Split('.');
                        farm.Press(target[0], target[1], words.Length > 2 ? int.Parse(words[2]) : null);
                        break;
                    case "key": farm.Key(Enum.Parse<KeyCode>(words[1], true)); break;
                    case "wait": farm.Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
                    case "show": Console.Write(farm.Show()); continue;
                    case "quit": Engine.DestroyScene(); return;
                    default: Console.WriteLine("unknown command: " + words[0]); continue;
                }
                farm.Wait(1f);
                Console.WriteLine("ok");
            }
            catch (Exception e)
            {
                Console.WriteLine("can't read: " + line + " (" + e.Message + ")");
            }
        }
        if (Engine.QuitRequested) Console.WriteLine("The game quit.");
        Engine.DestroyScene();
    }
}
