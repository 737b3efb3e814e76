// Stand-in for the game engine (UnityEngine): a plain one, not a rebuilt engine. It holds the
// members that src/ and the example call, written from those callers. The scene is a list of
// objects; the example (example/Program.cs) does the engine's part: it builds the scenes, calls
// the scripts' messages frame by frame and sets the input, time and screen state kept here.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public bool destroyed;
        /// <summary>What Destroy asked for this frame; the engine takes it out at the frame's end.</summary>
        public static readonly List<Object> destroying = new List<Object>();

        protected virtual bool alive => !destroyed;

        public static implicit operator bool(Object o) => o is not null && o.alive;

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var source = (GameObject) original;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj is not null)
                destroying.Add(obj);
        }
    }

    public class GameObject : Object
    {
        /// <summary>The objects of the loaded scene; a new GameObject joins it.</summary>
        public static readonly List<GameObject> scene = new List<GameObject>();
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject FindWithTag(string tag) => scene.Find(o => o.tag == tag && o.activeSelf);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
        public GUIText guiText => gameObject.GetComponent<GUIText>();
        protected override bool alive => gameObject;
    }

    public class MonoBehaviour : Component
    {
        public static void print(object message) => Console.WriteLine(message);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0f, 0f, 0f);
        public Vector3 eulerAngles => rotation.eulerAngles;

        /// <summary>Turns about the object's own axes, in degrees.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            rotation = new Quaternion(rotation.q * Quaternion.Euler(xAngle, yAngle, zAngle).q);

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            float length = MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
            if (length > 0f)
                rotation = Quaternion.Euler(-MathF.Asin(d.y / length) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f);
        }
    }

    public class Rigidbody : Component
    {
        /// <summary>The last force asked, relative to the body; motion is not simulated.</summary>
        public Vector3 force;

        public void AddRelativeForce(float x, float y, float z) => force = new Vector3(x, y, z);
    }

    public class Collider : Component
    {
    }

    public class GUIText : Component
    {
        public string text;
    }

    public class Texture : Object
    {
    }

    public class GUISkin : Object
    {
    }

    public class GUIStyle
    {
        public string name;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
    }

    /// <summary>Hands the rotation work on to System.Numerics.</summary>
    public struct Quaternion
    {
        internal N.Quaternion q;

        internal Quaternion(N.Quaternion q) => this.q = q;

        /// <summary>Degrees about z, then x, then y.</summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion(
            N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitY, y * Mathf.Deg2Rad)
            * N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitX, x * Mathf.Deg2Rad)
            * N.Quaternion.CreateFromAxisAngle(N.Vector3.UnitZ, z * Mathf.Deg2Rad));

        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

        public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Math.Clamp(t, 0f, 1f)));

        public static Vector3 operator *(Quaternion rotation, Vector3 point)
        {
            var v = N.Vector3.Transform(new N.Vector3(point.x, point.y, point.z), rotation.q);
            return new Vector3(v.X, v.Y, v.Z);
        }

        /// <summary>The angles that Euler takes back, each in 0..360: read off where the axes turn to.</summary>
        public Vector3 eulerAngles
        {
            get
            {
                var f = this * new Vector3(0f, 0f, 1f);
                var r = this * new Vector3(1f, 0f, 0f);
                var u = this * new Vector3(0f, 1f, 0f);
                static float Degrees(float radians) => (radians * Mathf.Rad2Deg + 360f) % 360f;
                return new Vector3(Degrees(MathF.Asin(Math.Clamp(-f.y, -1f, 1f))), Degrees(MathF.Atan2(f.x, f.z)), Degrees(MathF.Atan2(r.y, u.y)));
            }
        }
    }

    public static class Mathf
    {
        public const float Deg2Rad = MathF.PI / 180f;
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

        /// <summary>Lerps the short way round the circle.</summary>
        public static float LerpAngle(float a, float b, float t)
        {
            float delta = ((b - a) % 360f + 360f) % 360f;
            return Lerp(a, a + (delta > 180f ? delta - 360f : delta), t);
        }

        public static int FloorToInt(float f) => (int) MathF.Floor(f);
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1f;
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        /// <summary>The keys released this frame.</summary>
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
    }

    public static class Screen
    {
        public static int width;
        public static int height;
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        public override string ToString() => $"({x:0.#}, {y:0.#}, {width:0.#}, {height:0.#})";
    }

    public enum ScaleMode
    {
        StretchToFill,
        ScaleToFit
    }

    public enum EventType
    {
        Repaint
    }

    /// <summary>The GUI event that OnGUI runs for; the example's one OnGUI pass a frame is the repaint.</summary>
    public class Event
    {
        public static Event current = new Event { type = EventType.Repaint };
        public EventType type;
    }

    /// <summary>Records what each OnGUI pass draws; a button takes a pending click that falls in its rect.</summary>
    public static class GUI
    {
        public static GUISkin skin;
        public static Vector2? click;
        public static readonly List<string> drawn = new List<string>();

        public static void Label(Rect position, string text) => drawn.Add("label " + text);

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) =>
            drawn.Add("texture " + image.name);

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add($"button {style.name} {position}");
            if (click is not Vector2 point || !position.Contains(point))
                return false;
            click = null;
            return true;
        }
    }

    public static class PlayerPrefs
    {
        public static readonly SortedDictionary<string, int> values = new SortedDictionary<string, int>();

        public static int GetInt(string key) => values.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => values[key] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public static class Application
    {
        /// <summary>The scene that LoadLevel asked for; the engine loads it at the frame's end.</summary>
        public static string levelToLoad;
        public static bool quitted;

        public static void LoadLevel(string name) => levelToLoad = name;
        public static void Quit() => quitted = true;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// Stands in for the AdMob plug-in class that AdmobInterstitial names
    /// (com.example.googleplayplugin.playads): an interstitial asked for by playintads is loaded
    /// at once, and displayInterstitial shows it. Each call is printed.
    /// </summary>
    public class AndroidJavaObject
    {
        private readonly string className;
        private bool requested;

        public AndroidJavaObject(string className) => this.className = className;

        public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            Console.WriteLine($"{className}.{methodName}({string.Join(", ", args)})");
            requested |= methodName == "playintads";
            return methodName == "isInterstitialLoaded" ? (T) (object) requested : default;
        }
    }
}
