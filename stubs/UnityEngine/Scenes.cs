// Stand-in for the game engine (not the engine): scene loading. A load destroys every root not
// kept by DontDestroyOnLoad and raises sceneLoaded, where the host builds the scene's objects.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        internal string sceneName;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        static string pending;
        static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => active;

        // Loads at the end of the frame.
        public static void LoadScene(string sceneName) => pending = sceneName;
        public static void LoadScene(int sceneBuildIndex) => pending = Host.BuildList[sceneBuildIndex];

        // Progress climbs to 0.9 over three frames; the scene loads in the frame after.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var op = new AsyncOperation { sceneName = sceneName };
            loading.Add(op);
            return op;
        }

        internal static void Advance()
        {
            if (pending != null)
            {
                string sceneName = pending;
                pending = null;
                Load(sceneName);
            }
            foreach (AsyncOperation op in loading.ToArray())
            {
                if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); continue; }
                loading.Remove(op);
                Load(op.sceneName);
                op.progress = 1f;
                op.isDone = true;
            }
        }

        static void Load(string sceneName)
        {
            foreach (GameObject go in Host.objects.ToArray())
                if (go.transform.parent == null && !go.keep) Host.DestroyNow(go);
            active = new Scene { name = sceneName, buildIndex = Host.BuildList.IndexOf(sceneName) };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            active = default;
            pending = null;
            loading.Clear();
            sceneLoaded = null;
        }
    }
}
