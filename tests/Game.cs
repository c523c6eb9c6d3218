using System;
using System.IO;
using Com.RenlaNia.Rawsiko;
using Rawsiko.Player;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rawsiko.Tests
{
    /// <summary>
    /// A fresh run of the player, in process: its own config folder (PlayerPrefs, logs), the
    /// Launcher scene open, driven through the typed verbs.
    /// </summary>
    public sealed class Game
    {
        public readonly string ConfigHome;

        public Game(bool toMainMenu = true, int seed = 1)
        {
            ConfigHome = Directory.CreateTempSubdirectory("rawsiko").FullName;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
            Engine.Reset();
            UnityEngine.Random.InitState(seed);
            // A new process builds its settings from the saved preferences.
            new RK_GameSettings();
            Scenes.Register();
            SceneManager.LoadScene("Launcher");
            Engine.Frame();
            if (toMainMenu)
                Do("click RKUI_PlayButton", "wait 1");
        }

        public string DataPath
        {
            get { return Application.persistentDataPath; }
        }

        /// <summary>Runs typed lines; an "error:" answer fails the test.</summary>
        public string Do(params string[] lines)
        {
            string output = "";
            foreach (string line in lines)
            {
                string answer = UserInput.Run(line);
                Assert.False(answer.StartsWith("error:"), line + " -> " + answer);
                output += answer;
            }
            return output;
        }

        public string Show(string name = null)
        {
            return UserInput.Show(name);
        }

        public bool Active(string name)
        {
            try
            {
                UserInput.Show(name);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        public void Tap(RK_TERRITORY_ID territory)
        {
            Vector2 spot = Scenes.TerritorySpot(territory);
            Do("tap RKUI_MapImage " + spot.x + " " + spot.y);
        }

        /// <summary>The component T on the scene object NAME, active or not.</summary>
        public static T Find<T>(string name) where T : Component
        {
            foreach (GameObject root in Engine.Roots)
                foreach (T found in root.GetComponentsInChildren<T>(true))
                    if (found.gameObject.name == name)
                        return found;
            throw new InvalidOperationException("no " + typeof(T).Name + " on " + name);
        }

        public static RK_GameMatch Match
        {
            get { return RK_GameManager.Instance.GameMatch; }
        }
    }
}
