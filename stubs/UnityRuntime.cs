// Stand-in for the Unity engine (UnityEngine): time, input, screen, levels, preferences, log, GUI,
// physics and the built-in components, as far as the scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { Escape, LeftShift }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
    }

    // Keys and buttons go by name ("escape", "left shift", "Fire1"), case and spaces aside.
    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static SortedDictionary<int, Touch> touchList = new SortedDictionary<int, Touch>();
        public static Gyroscope gyro = new Gyroscope();
        internal static string Key(string name) => name.Replace(" ", "").ToLowerInvariant();
        public static bool GetKey(string name) => held.Contains(Key(name));
        public static bool GetKey(KeyCode key) => GetKey(key.ToString());
        public static bool GetKeyDown(string name) => down.Contains(Key(name));
        public static bool GetKeyUp(string name) => up.Contains(Key(name));
        public static bool GetKeyUp(KeyCode key) => GetKeyUp(key.ToString());
        /// <summary>
        /// A button is just a key of the same name here; Unity maps button names to keys through
        /// its input settings.
        /// </summary>
        public static bool GetButton(string name) => GetKey(name);
        public static bool GetButtonDown(string name) => GetKeyDown(name);
        /// <summary>
        /// Gives the value set for the axis at once, without the smoothing Unity applies to
        /// keyboard axes.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0;
        public static Touch[] touches => touchList.Values.ToArray();
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope = true;
    }

    public static class Screen
    {
        public static int width = 1280, height = 800, sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) => Engine.RequestLoad(Engine.scenes.FindIndex(s => s.name == name), name);
        public static void LoadLevel(int index) => Engine.RequestLoad(index, index.ToString());
    }

    public static class PlayerPrefs
    {
        internal static Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);

        static void Set(string key, object value)
        {
            values[key] = value;
            Engine.SavePrefs();
        }
    }

    public static class Debug
    {
        /// <summary>
        /// A null message throws here, where Unity logs it as Null.
        /// </summary>
        public static void Log(object message) => Engine.Write(message.ToString());
        public static void LogError(object message) => Engine.Write("error: " + message);
        // Unity draws rays in the editor's scene view only; the player shows nothing.
        public static void DrawRay(Vector3 start, Vector3 direction, Color color) { }
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    [Serializable]
    public class GUIStyle
    {
        public string name = "";
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles = new GUIStyle[0];
        public GUIStyle GetStyle(string styleName) => customStyles.FirstOrDefault(s => s.name == styleName) ?? new GUIStyle();
    }

    // Each call is recorded for the frame with its rect in screen pixels, through GUI.matrix.
    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        public static int depth;
        internal static Stack<Vector2> groups = new Stack<Vector2>();
        internal static Vector2 offset;

        public static void DrawTexture(Rect rect, Texture image) => Engine.Draw("texture", image.name, rect);
        public static void Label(Rect rect, string text, GUIStyle style) => Engine.Draw("label", "\"" + text + "\"", rect);

        public static bool Button(Rect rect, string text, GUIStyle style)
        {
            Engine.Draw("button", style.name, rect);
            return Engine.TakeClick(rect);
        }

        public static void BeginGroup(Rect position)
        {
            groups.Push(offset);
            offset = offset + new Vector2(position.x, position.y);
        }

        public static void EndGroup() => offset = groups.Pop();
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
        {
            var pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0);
            GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.Euler(0, 0, angle), Vector3.one)
                * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        // Nearest hit along the ray among the colliders of active scene objects.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit { distance = distance };
            direction = direction.normalized;
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider col && col.Hit(origin, direction) is float t && t <= hitInfo.distance)
                            hitInfo = new RaycastHit { collider = col, distance = t };
            return hitInfo.collider != null;
        }

        // Nothing here collides but rays, and a ray sees every collider.
        public static void IgnoreCollision(Collider collider1, Collider collider2) { }
    }

    public class Collider : Component
    {
        /// <summary>
        /// Only SphereCollider overrides this, so rays here pass through a CharacterController,
        /// which Unity's raycasts do hit.
        /// </summary>
        internal virtual float? Hit(Vector3 origin, Vector3 direction) => null;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        // A ray that starts inside the sphere does not hit it, as in Unity.
        internal override float? Hit(Vector3 origin, Vector3 direction)
        {
            Vector3 m = origin - transform.position;
            float b = Vector3.Dot(m, direction), c = Vector3.Dot(m, m) - radius * radius, disc = b * b - c;
            if (c <= 0 || b > 0 || disc < 0)
                return null;
            return -b - (float)Math.Sqrt(disc);
        }
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Moves by the whole motion with no collision or sliding, and returns nothing, where Unity
        /// returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) => transform.position = transform.position + motion;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60, nearClipPlane = 0.3f;

        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float h = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * p.z, w = h * Screen.width / Screen.height;
            return transform.position + transform.rotation * new Vector3((p.x / Screen.width * 2 - 1) * w, (p.y / Screen.height * 2 - 1) * h, p.z);
        }
    }

    public class Light : Behaviour { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() => Engine.played.Add(clip ? clip.name : "(none)");
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) => state = stateName;
    }
}
