// Stand-in for the Unity engine's player loop, written here (it is not Unity). The host builds a
// scene, then runs it one frame at a time: Awake and OnEnable, Start, FixedUpdate and the
// Rigidbody2D step, Update, coroutines, OnGUI, end-of-frame coroutines. Building calls nothing.
// The host also pauses and resumes the app (OnApplicationPause; no frames run while paused) and
// ends it (OnApplicationQuit); DestroyImmediate sends OnDestroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public IEnumerator body;
            public float at;
            public int frame;
            public bool endOfFrame;
        }

        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Component> components = new List<Component>();
        static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static bool running;
        static int frameCount;
        static string prefsFile;

        /// <summary>
        /// The stand-in phone's accelerometer reading in g, one event a frame; it lies face up
        /// until the host tilts it.
        /// </summary>
        public static Vector3 acceleration;
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        /// <summary>
        /// The label of the OnGUI button the host taps; GUI.Button takes it, else it stays set.
        /// </summary>
        public static string guiTap;
        public static bool quit;
        public static bool paused;

        /// <summary>
        /// Empties the scene and reads the prefs from the file the host names (null: memory only).
        /// </summary>
        public static void Reset(string prefs)
        {
            objects.Clear();
            components.Clear();
            running = false;
            frameCount = 0;
            quit = false;
            paused = false;
            guiTap = null;
            keysDown.Clear();
            acceleration = new Vector3(0, 0, -1);
            Time.time = 0;
            Time.deltaTime = 0;
            Input.accelerationEvents = new AccelerationEvent[0];
            prefsFile = prefs;
            PlayerPrefs.Load(prefs);
        }

        /// <summary>
        /// The phone leaves the app (true) or comes back to it (false).
        /// </summary>
        public static void Pause(bool pause)
        {
            paused = pause;
            foreach (MonoBehaviour b in Live())
                Send(b, "OnApplicationPause", pause);
        }

        /// <summary>
        /// The app quits: OnApplicationQuit, then the prefs are written to their file.
        /// </summary>
        public static void End()
        {
            foreach (MonoBehaviour b in Live())
                Send(b, "OnApplicationQuit");
            if (prefsFile != null)
                PlayerPrefs.Save(prefsFile);
        }

        /// <summary>
        /// Keeps go out of the scene: it is never woken, updated or shown, only copied.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            return go;
        }

        public static IEnumerable<GameObject> Roots()
        {
            foreach (GameObject go in objects.ToArray())
                if (go.parent == null && !go.prefab)
                    yield return go;
        }

        public static void Frame(float dt)
        {
            if (paused)
                return;
            running = true;
            frameCount++;
            Time.deltaTime = dt;
            Time.time += dt;
            Input.accelerationEvents = new AccelerationEvent[] { new AccelerationEvent { acceleration = acceleration, deltaTime = dt } };
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && !((MonoBehaviour)c).awoken)
                    Wake((MonoBehaviour)c);
            foreach (MonoBehaviour b in Live())
                if (!b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Send("FixedUpdate");
            foreach (Component c in components.ToArray())
                if (c is Rigidbody2D && c.gameObject.activeInHierarchy)
                    ((Rigidbody2D)c).Step(dt);
            Send("Update");
            Resume(false);
            Send("OnGUI");
            Resume(true);
            keysDown.Clear();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && b.awoken && b.isActiveAndEnabled)
                    yield return b;
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Live())
                if (b.started)
                    Send(b, message);
        }

        static void Send(MonoBehaviour b, string message, params object[] args)
        {
            MethodInfo m;
            if (!messages.TryGetValue((b.GetType(), message), out m))
            {
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.GetTypeArray(args), null);
                messages[(b.GetType(), message)] = m;
            }
            if (m == null)
                return;
            try
            {
                m.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            if (!running || !b.gameObject.activeInHierarchy)
                return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.enabled)
                Send(b, "OnEnable");
        }

        /// <summary>
        /// go became active in the hierarchy: Awake where not yet called, then OnEnable.
        /// </summary>
        internal static void Wake(GameObject go)
        {
            foreach (GameObject g in Tree(go))
                foreach (Component c in g.components.ToArray())
                    if (c is MonoBehaviour)
                        Wake((MonoBehaviour)c);
        }

        /// <summary>
        /// go became inactive in the hierarchy: its coroutines stop.
        /// </summary>
        internal static void Sleep(GameObject go)
        {
            foreach (GameObject g in Tree(go))
                foreach (Component c in g.components)
                    if (c is MonoBehaviour)
                        ((MonoBehaviour)c).routines.Clear();
        }

        /// <summary>
        /// go leaves the scene: OnDestroy for its behaviours that were awake.
        /// </summary>
        internal static void Remove(GameObject go)
        {
            foreach (GameObject g in Tree(go))
            {
                objects.Remove(g);
                foreach (Component c in g.components)
                {
                    components.Remove(c);
                    if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
                        Send((MonoBehaviour)c, "OnDestroy");
                }
            }
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (GameObject child in go.children.ToArray())
                foreach (GameObject g in Tree(child))
                    yield return g;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b == null || !b.gameObject.activeInHierarchy)
                    continue;
                foreach (Routine r in b.routines.ToArray())
                    if (r.endOfFrame == endOfFrame && r.frame < frameCount && Time.time >= r.at && b.routines.Contains(r))
                        Step(b, r);
            }
        }

        /// <summary>
        /// Runs the routine to its next yield and notes what it waits for: null waits a frame,
        /// WaitForSeconds until the time has passed, WaitForEndOfFrame for the end of this frame.
        /// </summary>
        internal static void Step(MonoBehaviour b, Routine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
            {
                b.routines.Remove(r);
                return;
            }
            object wait = r.body.Current;
            r.endOfFrame = wait is WaitForEndOfFrame;
            r.frame = r.endOfFrame ? -1 : frameCount;
            r.at = wait is WaitForSeconds ? Time.time + ((WaitForSeconds)wait).seconds : 0;
        }
    }
}
