// Stands in for Unity's player loop: the objects of the loaded scene, frames, timers and scene loads.
// Only the host in example/ calls its public members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(Object owner, double at, int frame, Action act)> timers = new List<(Object, double, int, Action)>();
        static Action<string> buildScene;
        internal static string[] buildOrder;
        internal static string scene;
        static double now;
        static int frameCount;
        public static bool quit;

        /// <summary>The active objects of the loaded scene and of those kept by DontDestroyOnLoad.</summary>
        public static List<GameObject> Scene
        {
            get { return objects.Where(o => o.InScene && o.ActiveInHierarchy).ToList(); }
        }

        /// <summary>A fresh start: nothing kept, PlayerPrefs empty, then the first scene of the build order.</summary>
        public static void Start(Action<string> build, params string[] order)
        {
            foreach (GameObject go in objects.ToArray())
            {
                Object.Destroy(go);
            }
            timers.Clear();
            PlayerPrefs.values.Clear();
            Time.timeScale = 1;
            quit = false;
            buildScene = build;
            buildOrder = order;
            Load(order[0]);
        }

        /// <summary>Marks a root object as a prefab: out of the scene, only copied by Instantiate.</summary>
        public static void Prefab(GameObject go)
        {
            go.prefab = true;
        }

        public static void Frame(float seconds)
        {
            frameCount++;
            Time.deltaTime = seconds * Time.timeScale;
            now += Time.deltaTime;
            List<MonoBehaviour> scripts = Scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => s != null && !s.started))
            {
                script.started = true;
                Send(script, "Start");
            }
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour script in scripts.Where(s => s != null))
                {
                    Send(script, message);
                }
            }
            foreach (var timer in timers.ToArray())
            {
                if (timer.owner == null)
                {
                    timers.Remove(timer);
                }
                else if (frameCount >= timer.frame && now >= timer.at - 1e-6)
                {
                    timers.Remove(timer);
                    timer.act();
                }
            }
            Input.heldKey = KeyCode.None;
            Input.buttonDown = -1;
            Input.buttonUp = false;
        }

        internal static void Load(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.Root.persistent)
                {
                    Object.Destroy(go);
                }
            }
            scene = name;
            buildScene(name);
        }

        internal static void Schedule(Object owner, float seconds, Action act)
        {
            timers.Add((owner, now + seconds, frameCount + 1, act));
        }

        /// <summary>Runs a coroutine up to its next yield, and has the rest wait for the time or frame it yields.</summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                WaitForSeconds wait = routine.Current as WaitForSeconds;
                Schedule(owner, wait == null ? 0 : wait.seconds, () => Step(owner, routine));
            }
        }

        internal static void Wake(GameObject go)
        {
            if (go.ActiveInHierarchy)
            {
                foreach (MonoBehaviour script in go.components.OfType<MonoBehaviour>().ToArray())
                {
                    Send(script, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        /// <summary>Calls a script's method by name, public or not, where it has one.</summary>
        internal static void Send(object script, string method, params object[] args)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (info != null)
            {
                info.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }
}
