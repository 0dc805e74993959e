// Stand-in for the Unity engine's player loop (not Unity itself). The host (the example, the
// tests) builds objects in code and runs frames with Step or Run; the scripts get Awake, OnEnable,
// Start, FixedUpdate, Update and coroutines in scaled time, as in Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FixedStep = 0.02f;
        internal const double Slack = 1e-4;
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string scene = "";
        static string sceneToLoad;
        internal static int frame;
        internal static double time;
        static double fixedTime;

        /// <summary>An empty scene of that name, no assets, time scale 1, input released.</summary>
        public static void Reset(string sceneName = "")
        {
            foreach (GameObject g in objects.ToList())
                Wipe(g);
            routines.Clear();
            doomed.Clear();
            scene = sceneName;
            sceneToLoad = null;
            time = fixedTime = 0;
            Time.timeScale = 1;
            Input.Reset();
            Application.quitRequested = false;
        }

        /// <summary>A new object that is an asset: not in the scene, only copied by Instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name) { asset = true };

        /// <summary>Fills a serialized field by name, as a scene or prefab file would.</summary>
        public static T Set<T>(this T component, string field, object value) where T : Component
        {
            FieldInfo f = null;
            for (Type t = component.GetType(); f == null; t = t.BaseType)
                f = t.GetField(field, Members);
            f.SetValue(component, value is IConvertible && !f.FieldType.IsInstanceOfType(value) ? Convert.ChangeType(value, f.FieldType) : value);
            return component;
        }

        /// <summary>Frames of FixedStep for that long, stopping once Application.Quit was called.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FixedStep); i > 0 && !Application.quitRequested; i--)
                Step(FixedStep);
        }

        /// <summary>One frame of that length.</summary>
        public static void Step(float seconds)
        {
            frame++;
            float scaled = seconds * Time.timeScale;
            for (bool again = true; again;)
            {
                again = false;
                // Awake and OnEnable run here, at the start of the next Step after a script
                // appears; in Unity they run inside AddComponent or Instantiate on an active
                // object. The loop repeats so that scripts added during an Awake also wake in this
                // frame.
                foreach (MonoBehaviour s in Scripts().Where(s => !s.awoken))
                {
                    s.awoken = again = true;
                    Call(s, "Awake");
                    if (s.enabled)
                        Call(s, "OnEnable");
                }
            }
            foreach (MonoBehaviour s in Scripts().Where(s => s.awoken && s.enabled && !s.started))
            {
                s.started = true;
                Call(s, "Start");
            }
            Time.deltaTime = FixedStep;
            // Unity caps how much time one frame feeds to fixed updates (Time.maximumDeltaTime);
            // this stub does not, so Step(1) runs 50 FixedUpdates at a time scale of 1.
            for (fixedTime += scaled; fixedTime >= FixedStep - Slack; fixedTime -= FixedStep)
                Each("FixedUpdate");
            Time.deltaTime = scaled;
            Each("Update");
            foreach (Coroutine c in routines.ToList())
            {
                if (!c.owner || !c.owner.gameObject.activeInHierarchy)
                    c.done = true;
                else if (c.Ready)
                    c.Next();
            }
            routines.RemoveAll(c => c.done);
            foreach (var d in doomed.Where(d => d.at <= time + Slack).ToList())
            {
                doomed.Remove(d);
                Wipe(d.target);
            }
            if (sceneToLoad != null)
            {
                foreach (GameObject g in objects.Where(g => g.inScene).ToList())
                    Wipe(g);
                scene = sceneToLoad;
                sceneToLoad = null;
            }
            time += scaled;
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => g.inScene && g.activeInHierarchy);

        static List<MonoBehaviour> Scripts() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static void Each(string message)
        {
            foreach (MonoBehaviour s in Scripts().Where(s => s.started && s.enabled))
                if (s.gameObject.activeInHierarchy)
                    Call(s, message);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = methods[(type, name)] = t.GetMethod(name, Members);
            return m;
        }

        /// <summary>Runs a script's message by name; an exception is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour script, string message, object value = null)
        {
            MethodInfo m = Method(script.GetType(), message);
            try
            {
                m?.Invoke(script, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            c.Next();
            return c;
        }

        internal static void DestroyLater(Object target, float t) => doomed.Add((target, time + t));
        internal static void Load(string sceneName) => sceneToLoad = sceneName;

        /// <summary>
        /// Unity calls OnDisable and OnDestroy on the scripts of a destroyed object; Wipe calls no
        /// script method and only marks the object and its parts destroyed and unlinks them.
        /// </summary>
        static void Wipe(Object target)
        {
            if (target.destroyed)
                return;
            target.destroyed = true;
            if (target is Component c)
                c.gameObject.components.Remove(c);
            if (target is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList())
                    Wipe(child.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                g.components.ForEach(k => k.destroyed = true);
                objects.Remove(g);
            }
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        int resumeFrame;
        double resumeAt;
        Coroutine awaited;

        internal bool Ready => Engine.frame >= resumeFrame && Engine.time >= resumeAt - Engine.Slack && (awaited is null || awaited.done);

        // Runs the routine to its next yield: null or any other value waits a frame,
        // WaitForSeconds waits scaled time, a Coroutine waits for that one to end.
        internal void Next()
        {
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e);
                done = true;
            }
            if (done)
                return;
            resumeFrame = Engine.frame + 1;
            resumeAt = routine.Current is WaitForSeconds w ? Engine.time + w.seconds : 0;
            awaited = routine.Current as Coroutine;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
