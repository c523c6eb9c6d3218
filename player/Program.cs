using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace Rawsiko.Player
{
    /// <summary>
    /// The player: opens the Launcher scene, then reads one typed verb a line (click, tap, drag,
    /// type, pick, slide, wait, show, quit) and runs a frame after each, until quit or the input ends.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            Scenes.Register();
            SceneManager.LoadScene("Launcher");
            Engine.Frame();
            string line;
            while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
            {
                // Typed from a script or another program: each line is echoed before what it prints.
                if (Console.IsInputRedirected)
                    Console.WriteLine("> " + line);
                string output = UserInput.Run(line);
                if (output.Length > 0)
                    Console.WriteLine(output);
            }
        }
    }
}
