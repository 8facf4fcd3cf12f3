using System;
using UnityEngine;

/// <summary>
/// Plays the Unity player's part: loads the main menu, then runs a player's typed commands, one a line.
/// </summary>
public static class Program
{
    public static void Main()
    {
        PlayerHost host = new PlayerHost();
        Console.WriteLine("Scene " + Application.loadedLevelName + " loaded. Commands: click, touch, lift, key, wait, screen, show, prefs, editor, quit.");
        string line;
        while (!Application.HasQuit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "quit") break;
            if (line.Length == 0) continue;
            Console.WriteLine("> " + line);
            Console.WriteLine(host.Run(line));
        }
    }
}
