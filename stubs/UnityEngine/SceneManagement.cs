// Stand-in for Unity's SceneManager (UnityEngine.SceneManagement): the start registers a builder for each scene name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string activeScene = "", pending;

        public static void RegisterScene(string name, Action build) => builders[name] = build;

        public static Scene GetActiveScene() => new Scene(activeScene);

        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            pending = sceneName;
            // Outside a frame the scene is built at once. Unity always finishes LoadScene at the
            // start of the next frame.
            if (!EngineLoop.inFrame) LoadPending();
        }

        internal static void LoadPending()
        {
            if (pending == null) return;
            string name = pending;
            pending = null;
            World.DestroyAll(go => !go.keptOnLoad && !go.isAssetRoot);
            World.pendingDestroys.RemoveAll(d => d.obj == null);
            activeScene = name;
            World.deferring = true;
            try { builders[name](); }
            finally { World.deferring = false; }
            World.Flush();
        }

        internal static void Reset()
        {
            builders.Clear();
            activeScene = "";
            pending = null;
        }
    }
}
