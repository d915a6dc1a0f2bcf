// Plain stand-in of the Unity engine's frame loop and scene loading (UnityEngine,
// UnityEngine.SceneManagement). Engine is host-only: Unity has no such class. The host registers a
// builder for each scene and runs frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The scene builders by scene name; the host fills this table.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;
        internal static float time;

        internal static Coroutine Start(Coroutine coroutine)
        {
            coroutine.Step();
            if (!coroutine.done) coroutines.Add(coroutine);
            return coroutine;
        }

        /// <summary>One frame: Start where it is due, then Update, then the coroutines that are due.
        /// Each pass runs over a copy, so a scene load inside it is safe.</summary>
        public static void Frame(float deltaTime)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>(false);
            foreach (MonoBehaviour behaviour in behaviours)
                if (!behaviour.started && behaviour.Live) { behaviour.started = true; behaviour.Call("Start"); }
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.Live) behaviour.Call("Update");
            foreach (Coroutine coroutine in coroutines.ToArray())
                if (coroutine.Due) coroutine.Step();
            coroutines.RemoveAll(c => c.done || c.stopped || !c.owner.Live);
        }

        /// <summary>Runs frames of 0.02 s for the given time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / 0.02f);
            for (int i = 0; i < frames; i++) Frame(0.02f);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene activeScene;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => activeScene;

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, builds the named scene (an
        /// unknown name gives an empty scene), then raises sceneLoaded.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (GameObject root in Engine.objects.Where(g => g.transform.parent == null && !g.kept).ToArray())
                root.DestroyNow();
            activeScene = new Scene { name = sceneName };
            if (Engine.Scenes.TryGetValue(sceneName, out Action build)) build();
            sceneLoaded?.Invoke(activeScene, LoadSceneMode.Single);
        }
    }
}
