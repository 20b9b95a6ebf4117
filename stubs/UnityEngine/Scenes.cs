// Stand-in for Unity (not the engine): scenes. Host-facing (not Unity API): SceneManager.Register(index, build)
// gives the code that builds a scene (run inside Engine.Build when the scene loads).
// Loads and unloads are done at the end of the current (or, when called between frames, the next) Engine.Frame():
// a single load destroys every object that isn't DontDestroyOnLoad or a prefab asset, then builds the scene, which
// becomes the active one; an additive load builds the scene beside the others; an unload destroys the scene's root
// objects and raises sceneUnloaded. A root object belongs to the scene being built when it was made, else to the
// active scene; Instantiate makes roots in the active scene.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public int buildIndex;

        public bool isLoaded => SceneManager.loaded.Contains(buildIndex);
    }

    public static class SceneManager
    {
        internal const int DontDestroyOnLoadIndex = -2;
        internal static int activeIndex = -1;
        internal static List<int> loaded = new List<int>();
        internal static List<(int index, LoadSceneMode mode, bool unload)> pending = new List<(int, LoadSceneMode, bool)>();
        static Dictionary<int, Action> builders = new Dictionary<int, Action>();

        public static event UnityAction<Scene> sceneUnloaded;

        public static void Register(int index, Action build) => builders[index] = build;

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode = LoadSceneMode.Single)
            => pending.Add((sceneBuildIndex, mode, false));

        public static void UnloadSceneAsync(int sceneBuildIndex) => pending.Add((sceneBuildIndex, LoadSceneMode.Single, true));

        public static Scene GetSceneByBuildIndex(int buildIndex) => new Scene { buildIndex = buildIndex };

        internal static void Reset()
        {
            activeIndex = -1;
            loaded.Clear();
            pending.Clear();
            builders.Clear();
            sceneUnloaded = null;
        }

        internal static void RunNext()
        {
            var (index, mode, unload) = pending[0];
            pending.RemoveAt(0);
            if (unload)
            {
                if (!loaded.Remove(index)) return;
                DestroyRoots(g => g.scene == index);
                foreach (UnityAction<Scene> handler in sceneUnloaded?.GetInvocationList() ?? new Delegate[0])
                {
                    try { handler(new Scene { buildIndex = index }); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                DestroyRoots(g => g.scene != DontDestroyOnLoadIndex);
                loaded.Clear();
                activeIndex = index;
            }
            loaded.Add(index);
            Engine.BuildScene(index, builders[index]);
        }

        static void DestroyRoots(Func<GameObject, bool> which)
        {
            foreach (GameObject g in Engine.Live().Where(g => g.transform.parent == null && which(g)).ToList()) Engine.DestroyNow(g);
        }
    }
}
