// Stand-in for the Unity player itself (the host side of UnityEngine): it keeps the scenes in
// build order and runs frames at 30 a second, and through it the example and the tests load
// scenes, give input and read what was drawn, logged and played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 30;
        public static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly List<(string kind, string text, Rect rect)> drawn = new List<(string, string, Rect)>();
        public static readonly List<string> log = new List<string>(), played = new List<string>();
        public static Action<string> Print = delegate { };
        public static Vector2? click;
        public static string prefsFile;
        // The saved preferences as the file keeps them: NAME=NUMBER or NAME="TEXT", a line each.
        public static IEnumerable<string> prefs => PlayerPrefs.values.Select(p => p.Key + "=" + (p.Value is string s ? "\"" + s + "\"" : p.Value));

        class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; public int frame; }
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static int frame, pendingLoad = -1;
        static double clock;

        // Back to a new player with no scenes, as the tests need between them.
        public static void Reset()
        {
            scenes.Clear(); objects.Clear(); routines.Clear(); drawn.Clear(); log.Clear(); played.Clear();
            PlayerPrefs.values.Clear();
            Input.held.Clear(); Input.down.Clear(); Input.up.Clear(); Input.axes.Clear(); Input.touchList.Clear();
            click = null;
            Input.gyro = new Gyroscope();
            SystemInfo.supportsGyroscope = true;
            Screen.width = 1280; Screen.height = 800;
            Time.timeScale = 1; Time.time = 0; clock = 0; pendingLoad = -1; prefsFile = null;
        }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        // Reads the preferences kept in a file, in the form of prefs.
        public static void UsePrefsFile(string path)
        {
            prefsFile = path;
            if (File.Exists(path))
                foreach (string line in File.ReadAllLines(path))
                {
                    int eq = line.IndexOf('=');
                    string key = line.Substring(0, Math.Max(eq, 0)), value = line.Substring(eq + 1);
                    if (value.StartsWith("\""))
                        PlayerPrefs.values[key] = value.Trim('"');
                    else if (int.TryParse(value, out int number))
                        PlayerPrefs.values[key] = number;
                }
        }

        internal static void SavePrefs()
        {
            if (prefsFile != null)
                File.WriteAllLines(prefsFile, prefs);
        }

        public static void Load(string name) => Load(scenes.FindIndex(s => s.name == name));

        // Every scene object goes, the scene's builder makes its objects, and those wake.
        public static void Load(int index)
        {
            foreach (GameObject go in objects)
                go.destroyed = true;
            objects.Clear();
            routines.Clear();
            drawn.Clear();
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            Print("level " + scenes[index].name);
            // While building is set, Wake does nothing, so no Awake runs until the whole scene
            // exists. In Unity, AddComponent on an active object calls Awake at once.
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null)
                    Wake(go);
        }

        internal static void RequestLoad(int index, string name)
        {
            if (index >= 0 && index < scenes.Count)
                pendingLoad = index;
            else
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
        }

        // Takes an object out of the scene: tag searches and frames no longer see it.
        public static GameObject Prefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
                Prefab(child.gameObject);
            return go;
        }

        // Awake for each component of an active scene object that has not had it yet.
        internal static void Wake(GameObject go)
        {
            if (building || go.prefab || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
                if (!c.awoken)
                {
                    c.awoken = true;
                    Invoke(c, "Awake");
                }
            foreach (Transform child in go.transform.children.ToArray())
                Wake(child.gameObject);
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            // Each frame advances a fixed 1/30 second scaled by timeScale, unlike a Unity player,
            // whose deltaTime follows real time.
            Time.deltaTime = FrameTime * Time.timeScale;
            clock += Time.deltaTime;
            Time.time = (float)clock;
            List<MonoBehaviour> live = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in live)
                if (Live(b) && !b.started)
                {
                    b.started = true;
                    Invoke(b, "Start");
                }
            Each(live, "Update");
            foreach (Routine r in routines.ToArray())
                if (r.owner.gameObject.destroyed || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (frame > r.frame && clock >= r.until - 1e-6)
                    try { Step(r); }
                    catch (Exception e) { routines.Remove(r); Report(e); }
            // Bodies here only move by their velocity, with no gravity, drag or collisions, unlike
            // Unity's physics.
            foreach (Rigidbody body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Rigidbody>())
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            Each(live, "LateUpdate");
            drawn.Clear();
            foreach (MonoBehaviour b in live)
                if (Live(b) && b.started && Method(b.GetType(), "OnGUI") != null)
                {
                    GUI.matrix = Matrix4x4.identity;
                    GUI.offset = new Vector2(0, 0);
                    // OnGUI runs once per frame here, while Unity calls it several times a frame,
                    // once per GUI event such as layout and repaint.
                    Invoke(b, "OnGUI");
                }
            Input.down.Clear();
            Input.up.Clear();
            foreach (Touch t in Input.touches)
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                    Input.touchList.Remove(t.fingerId);
                else
                    Input.touchList[t.fingerId] = new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary };
            if (pendingLoad >= 0)
            {
                int index = pendingLoad;
                pendingLoad = -1;
                Load(index);
            }
        }

        static bool Live(MonoBehaviour b) => b.enabled && !b.gameObject.destroyed && !b.gameObject.prefab && b.gameObject.activeInHierarchy;

        static void Each(List<MonoBehaviour> live, string name)
        {
            foreach (MonoBehaviour b in live)
                if (Live(b) && b.started)
                    Invoke(b, name);
        }

        static void Invoke(Component c, string name)
        {
            MethodInfo m = Method(c.GetType(), name);
            if (m != null)
                try { Call(c, m, null); }
                catch (Exception e) { Report(e); }
        }

        /// <summary>
        /// Only the exception's type and message are logged, without the stack trace that Unity's
        /// console shows.
        /// </summary>
        static void Report(Exception e) => Debug.LogError(e.GetType().Name + ": " + e.Message);

        // Lifecycle and message methods are found by name, public or not, with at most one parameter.
        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static object Call(Component target, MethodInfo m, object value)
        {
            try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        // The body runs at once up to its first yield, then on later frames in scaled time.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            r.frame = frame;
            // Any yield other than WaitForSeconds resumes on the next frame, so yielding a nested
            // coroutine does not wait for it to finish, as it would in Unity.
            r.until = clock + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
        }

        internal static void Write(string message)
        {
            log.Add(message);
            Print(message);
        }

        internal static void Draw(string kind, string text, Rect r)
        {
            r.x += GUI.offset.x;
            r.y += GUI.offset.y;
            Vector3[] corners = new[] { new Vector3(r.x, r.y, 0), new Vector3(r.x + r.width, r.y, 0), new Vector3(r.x, r.y + r.height, 0),
                new Vector3(r.x + r.width, r.y + r.height, 0) }.Select(GUI.matrix.MultiplyPoint3x4).ToArray();
            float x = corners.Min(p => p.x), y = corners.Min(p => p.y);
            drawn.Add((kind, text, new Rect(x, y, corners.Max(p => p.x) - x, corners.Max(p => p.y) - y)));
        }

        // The host's click goes to the first button it falls in; that uses it up for the frame.
        internal static bool TakeClick(Rect r)
        {
            if (click == null)
                return false;
            Vector2 p = GUI.matrix.InversePoint(click.Value) - GUI.offset;
            if (!r.Contains(p))
                return false;
            click = null;
            return true;
        }

        // Host input: each runs the frames it takes.
        public static void Click(float x, float y)
        {
            click = new Vector2(x, y);
            Frame();
            click = null;
        }

        public static void Hold(string key)
        {
            Input.held.Add(Input.Key(key));
            Input.down.Add(Input.Key(key));
        }

        public static void Release(string key)
        {
            Input.held.Remove(Input.Key(key));
            Input.up.Add(Input.Key(key));
        }

        public static void Key(string key)
        {
            Hold(key);
            Frame();
            Release(key);
            Frame();
        }

        public static void Axis(string name, float value) => Input.axes[name] = value;

        // A touch from the bottom-left; it stays, Stationary, until it is Ended or Canceled.
        public static void Touch(int id, TouchPhase phase, float x, float y)
        {
            Input.touchList[id] = new Touch { fingerId = id, phase = phase, position = new Vector2(x, y) };
            Frame();
        }

        public static void Tilt(float pitch, float yaw) => Input.gyro.attitude = Quaternion.Euler(pitch, yaw, 0);
    }
}
