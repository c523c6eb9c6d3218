// Stand-in for Unity's UnityEngine.SceneManagement (engine not available here): scenes are
// builders registered under a name (stand-in-only AddScene). Loading destroys every root not kept
// by DontDestroyOnLoad, runs the builder with waking held back (like deserialized scene objects),
// then wakes what it built. LoadSceneAsync reports progress over a few frames before loading.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string m_Name;

        internal Scene(string name)
        {
            m_Name = name;
        }

        public string name
        {
            get { return m_Name ?? ""; }
        }
    }

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> s_Builders = new Dictionary<string, Action>();
        private static string s_ActiveScene = "";

        /// <summary>Stand-in only: registers (or replaces) the builder of a scene.</summary>
        public static void AddScene(string name, Action build)
        {
            s_Builders[name] = build;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(s_ActiveScene);
        }

        public static void LoadScene(string sceneName)
        {
            if (!Known(sceneName))
            {
                return;
            }
            LoadNow(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!Known(sceneName))
            {
                return null;
            }
            AsyncOperation operation = new AsyncOperation();
            operation.m_SceneName = sceneName;
            Engine.AddAsyncOperation(operation);
            return operation;
        }

        private static bool Known(string sceneName)
        {
            if (sceneName != null && s_Builders.ContainsKey(sceneName))
            {
                return true;
            }
            Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
            return false;
        }

        internal static void LoadNow(string sceneName)
        {
            Action build;
            if (!s_Builders.TryGetValue(sceneName, out build))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded.");
                return;
            }

            foreach (GameObject root in Engine.Roots)
            {
                if (!root.m_DontDestroyOnLoad)
                {
                    Engine.DestroyNow(root, true);
                }
            }

            s_ActiveScene = sceneName;
            Engine.s_WakeSuppress++;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                Engine.s_WakeSuppress--;
            }
            Engine.WakeSweep();

            // Between frames the load is its own frame end: destroys asked for while waking (a
            // duplicate singleton's Awake) are carried out now.
            if (!Engine.s_InFrame)
            {
                Engine.ProcessDestroys();
            }
        }

        internal static void ResetState()
        {
            s_ActiveScene = "";
        }
    }
}
