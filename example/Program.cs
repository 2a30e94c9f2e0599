using System;
using System.IO;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Does the Unity player's part: registers the scenes, starts at scene 0 and turns typed
    /// commands, one a line, into frames, touches, keys and button presses.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            Scenes.Start(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt"));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Commands.Execute(line))
                {
                    break;
                }
            }
            PlayerPrefs.Save();
            return 0;
        }
    }
}
