// Plain stand-in for the Unity engine, which can't be had here: the host's side of it, with the
// registered scenes, the player loop, coroutines, invokes, delayed destroys and what was played,
// drawn or logged. It renders nothing and simulates no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<string> scenes = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        /// <summary>Sounds, animations, URLs, gizmos and logs, in order, until the host clears them.</summary>
        public static readonly List<string> records = new List<string>();
        /// <summary>The GUI draws of the last frame.</summary>
        public static readonly List<string> draws = new List<string>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Routine> invokes = new List<Routine>();
        static readonly List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static object pendingLevel;
        static int frame;
        static double now;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public string method;
            public float repeat;
            public int frame;
            public double time;
        }

        public static void AddScene(string name, Action build)
        {
            scenes.Add(name);
            builders[name] = build;
        }

        internal static void Record(string what)
        {
            records.Add(what);
        }

        internal static void LoadLevel(object level)
        {
            var name = level is int ? ((int)level < scenes.Count ? scenes[(int)level] : null) : (string)level;
            if (name != null && builders.ContainsKey(name))
                pendingLevel = name;
            else
                Debug.Log("Level '" + level + "' couldn't be loaded");
        }

        /// <summary>One frame of the player loop; a pending level load comes last.</summary>
        public static void Frame()
        {
            frame++;
            // Every frame lasts exactly FrameTime scaled by Time.timeScale, so runs repeat
            // identically; Unity measures deltaTime from how long the last real frame took.
            Time.deltaTime = FrameTime * Time.timeScale;
            now += Time.deltaTime;
            Time.time = (float)now;
            var live = Behaviours();
            foreach (var behaviour in live)
                if (!behaviour.started && behaviour.gameObject.active)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            foreach (var behaviour in live)
                if (behaviour.started && behaviour.gameObject.active)
                    Call(behaviour, "Update", null);
            foreach (var routine in routines.ToArray())
                if (!routine.owner.gameObject.active)
                    routines.Remove(routine);
                else if (Due(routine))
                    Step(routine);
            foreach (var invoke in invokes.ToArray())
                if (Due(invoke) && !invoke.owner.gameObject.destroyed)
                {
                    invoke.time += invoke.repeat;
                    Call(invoke.owner, invoke.method, null);
                }
            draws.Clear();
            // OnGUI runs once per frame here, while Unity may call it several times in one frame,
            // once for each GUI event such as layout, repaint and input.
            foreach (var behaviour in Behaviours())
                if (behaviour.gameObject.active)
                    Call(behaviour, "OnGUI", null);
            foreach (var destroy in destroys.ToArray())
                if (destroy.Value <= now + 1e-6)
                {
                    destroys.Remove(destroy);
                    Remove(destroy.Key);
                }
            if (pendingLevel != null)
                Load();
        }

        /// <summary>The active objects' behaviours, in the order the objects were made.</summary>
        public static List<MonoBehaviour> Behaviours()
        {
            var found = new List<MonoBehaviour>();
            foreach (var go in objects.ToArray())
                foreach (var component in go.components)
                    if (component is MonoBehaviour)
                        found.Add((MonoBehaviour)component);
            return found;
        }

        static void Load()
        {
            var name = (string)pendingLevel;
            pendingLevel = null;
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            Application.loadedLevel = scenes.IndexOf(name);
            Application.loadedLevelName = name;
            builders[name]();
        }

        static void Remove(GameObject go)
        {
            go.destroyed = true;
            objects.Remove(go);
            foreach (var child in go.transform.children.ToArray())
                Remove(child.gameObject);
            go.transform.parent = null;
        }

        internal static void Destroy(GameObject go, float t)
        {
            destroys.Add(new KeyValuePair<GameObject, double>(go, now + t));
        }

        /// <summary>Calls a message by name, public or not; one that returns IEnumerator runs as a coroutine.</summary>
        public static void Call(MonoBehaviour behaviour, string name, object value)
        {
            var type = behaviour.GetType();
            MethodInfo method;
            if (!methods.TryGetValue(type.FullName + "." + name, out method))
                methods[type.FullName + "." + name] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return;
            try
            {
                var result = method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator)
                    StartCoroutine(behaviour, (IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log("exception in " + type.Name + "." + name + ": " + e.InnerException.GetType().Name + " " + e.InnerException.StackTrace.Split('\n')[0].Trim());
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            Step(routine);
        }

        internal static void InvokeRepeating(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new Routine { owner = owner, method = method, repeat = repeat, frame = frame + 1, time = now + time });
        }

        static bool Due(Routine routine)
        {
            return frame >= routine.frame && now >= routine.time - 1e-6;
        }

        /// <summary>Runs a coroutine to its next yield: null waits a frame, WaitForSeconds game time.</summary>
        static void Step(Routine routine)
        {
            bool more;
            try
            {
                more = routine.steps.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log("exception in " + routine.owner.GetType().Name + " coroutine: " + e.GetType().Name + " " + e.StackTrace.Split('\n')[0].Trim());
                more = false;
            }
            if (!more)
            {
                routines.Remove(routine);
                return;
            }
            // Only WaitForSeconds sets a delay; any other yielded value, another coroutine
            // included, resumes on the next frame, whereas Unity waits for a yielded coroutine to
            // finish.
            var wait = routine.steps.Current as WaitForSeconds;
            routine.frame = frame + 1;
            routine.time = wait == null ? 0 : now + wait.seconds;
        }
    }
}
