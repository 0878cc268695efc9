// Stand-in for the Unity engine's player loop: frames, lifecycle messages by name, coroutines,
// Invoke, time and scene loading. Engine is the surface that the host program drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> all = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static bool building;
        internal static string pending;
        internal static AsyncOperation loading;
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>Destroys every object, kept ones too, and forgets pending work.</summary>
        public static void Reset()
        {
            all.ForEach(g => g.destroyed = true);
            all.Clear(); doomed.Clear(); routines.Clear();
            pending = null; loading = null;
            Time.timeScale = 1;
            Application.quitting = false;
        }

        /// <summary>One frame: Starts, Updates, due coroutines and Invokes, destroys, then a scene load.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.now += Time.deltaTime;
            var live = all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<MonoBehaviour>().ToList();
            foreach (var b in live)
                if (!b.started && b && b.gameObject.activeInHierarchy) { b.started = true; Send(b, "Start"); }
            foreach (var b in live)
                if (b && b.gameObject.activeInHierarchy) Send(b, "Update");
            foreach (var c in routines.ToList())
                if (c.frame < Time.frameCount && c.wake <= Time.now) Step(c);
            routines.RemoveAll(c => c.done);
            doomed.ForEach(Kill);
            doomed.Clear();
            if (loading != null)
            {
                // An async load here always takes two frames: progress reads 0.9 after the first,
                // and the scene loads at the end of the second, unlike Unity, where the time
                // depends on the load work.
                if (loading.progress < 0.9f) loading.progress = 0.9f;
                else { pending = loading.scene; loading.progress = 1; loading.isDone = true; loading = null; }
            }
            if (pending != null) Load();
        }

        static void Load()
        {
            var name = pending;
            pending = null;
            // Objects dropped here, like those removed by Kill, get no OnDisable or OnDestroy
            // message, which Unity would send.
            foreach (var g in all.ToList())
                if (!g.transform.root.gameObject.kept) { g.destroyed = true; all.Remove(g); }
            SceneManager.active = name;
            building = true;
            SceneManager.scenes[name]();
            building = false;
            foreach (var g in all.ToList())
                if (g.transform.parent is null) Wake(g, true);
        }

        static void Kill(Object o)
        {
            if (o is GameObject g)
            {
                g.transform.kids.ToList().ForEach(k => Kill(k.gameObject));
                g.transform.parent = null;
                g.destroyed = true;
                all.Remove(g);
            }
            else if (o is Component c) { c.destroyed = true; c.gameObject.comps.Remove(c); }
        }

        // Awake (once) and OnEnable for an object and its descendants that are active; with onlyNew,
        // components that have been woken already are passed over.
        internal static void Wake(GameObject go, bool onlyNew)
        {
            if (building || !go.activeInHierarchy) return;
            foreach (var c in go.comps.ToList())
            {
                if (onlyNew && c.awoken) continue;
                if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
                Send(c, "OnEnable");
            }
            foreach (var k in go.transform.kids.ToList()) Wake(k.gameObject, onlyNew);
        }

        internal static GameObject Clone(GameObject src, Transform parent)
        {
            var go = (GameObject)src.Copy();
            go.comps = new List<Component>();
            all.Add(go);
            foreach (var c in src.comps)
            {
                var k = (Component)c.Copy();
                k.gameObject = go;
                k.awoken = k.started = false;
                go.comps.Add(k);
                if (ReferenceEquals(c, src.transform)) go.transform = (Transform)k;
            }
            go.transform.Detach();
            go.transform.parent = parent;
            foreach (var k in src.transform.kids) Clone(k.gameObject, go.transform);
            return go;
        }

        internal static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            if (c.done || !c.owner || !c.routine.MoveNext()) { c.done = true; return; }
            c.wake = c.routine.Current is WaitForSeconds w ? Time.now + w.seconds : 0;
        }

        internal static bool SendAll(GameObject go, string method, object value)
        {
            bool got = false;
            foreach (var b in go.comps.OfType<MonoBehaviour>().ToList()) { Call(b, method, value, out bool found); got |= found; }
            return got;
        }

        internal static void Send(Component c, string method)
        {
            if (c is MonoBehaviour) Call(c, method, null, out _);
        }

        // Calls a message method by name, public or not, with no parameter or with value as the
        // first one (the others must be optional).
        internal static object Call(object target, string method, object value, out bool found)
        {
            var key = (target.GetType(), method);
            if (!methods.TryGetValue(key, out var ms))
                methods[key] = ms = key.Item1.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(m => m.Name == method).ToArray();
            foreach (var m in ms)
            {
                var ps = m.GetParameters();
                // Unity passes a message only to methods with at most one parameter. Here a method
                // with more is called when every parameter after the first is optional.
                if (ps.Length > 1 && !ps[1].IsOptional) continue;
                found = true;
                var args = ps.Select((p, i) => i == 0 ? value : p.DefaultValue).ToArray();
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            found = false;
            return null;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal int frame;
        internal double wake;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress;
        public bool isDone;
    }

    public static class Time
    {
        public static float timeScale = 1;
        // Unscaled frame time is fixed at 1/30 s.
        public static float deltaTime => timeScale / 30f;
        public static int frameCount;
        internal static double now;
    }

    public static class Application
    {
        public static bool quitting;
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        /// <summary>
        /// Quit only sets the flag that Host's input loop checks, and frames still run, where Unity
        /// would shut the player down.
        /// </summary>
        public static void Quit() => quitting = true;
        /// <summary>
        /// OpenURL only logs the address and opens nothing, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The host's code that builds each scene, by name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string active;
        public static Scene GetActiveScene() => new Scene { name = active };
        public static void LoadScene(string name) => Engine.pending = name;
        public static AsyncOperation LoadSceneAsync(string name) => Engine.loading = new AsyncOperation { scene = name };
    }
}
