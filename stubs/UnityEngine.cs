// Stand-in for the Unity engine, not Unity itself: no physics and no rendering, only the members
// that the game's scripts and the host in example/ call. The host does the engine's part: it
// builds the scene, calls Start, FixedUpdate, Update and OnCollisionEnter2D, and sets the input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public Vector2 normalized { get { return magnitude > 0 ? this * (1 / magnitude) : zero; } }
        public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }
        public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
        {
            t = Math.Max(0, Math.Min(1, t));
            return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
        }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3 { x = v.x, y = v.y }; }
    }

    public struct Vector3 { public float x, y, z; }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public class GameObject
    {
        public static List<GameObject> scene = new List<GameObject>(); //объекты сцены, для хоста и Physics2D
        public string name;
        public string tag = "Untagged";
        public Transform transform;
        private bool active = true;
        private List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            scene.Add(this);
        }
        public bool activeSelf { get { return active; } }
        public void SetActive(bool value) { active = value; }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }
        /// <summary>
        /// A message that no component has a method for is silently dropped here. Unity's default
        /// for SendMessage logs an error for a message with no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToList())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null)
                    method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public Renderer renderer { get { return gameObject.renderer; } }
    }

    public class Transform : Component { public Vector3 position; }
    public class RectTransform : Transform { public Vector2 anchoredPosition; }
    public class Behaviour : Component { public bool enabled = true; }
    public class MonoBehaviour : Behaviour { }
    public class Rigidbody2D : Component { public Vector2 velocity; }
    public class Collision2D { }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        /// <summary>
        /// Play always returns true, and isPlaying stays true from then on. In Unity, isPlaying
        /// turns false when the clip ends, and Play gives false when there is no clip.
        /// </summary>
        public bool Play() { return isPlaying = true; }
    }

    /// <summary>
    /// Here visibility is just the object's active flag. Unity reports whether any camera renders
    /// the object.
    /// </summary>
    public class Renderer : Component { public bool isVisible { get { return gameObject.activeSelf; } } }
    public class SpriteRenderer : Renderer { public Color color; }
    public class CircleCollider2D : Behaviour { public float radius = 0.5f; }

    public struct RaycastHit2D
    {
        public Transform transform;
        public static implicit operator bool(RaycastHit2D hit) { return hit.transform != null; }
    }

    public static class Physics2D
    {
        // The game casts only zero-direction rays: they hit a collider that holds the point.
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            foreach (GameObject o in GameObject.scene)
            {
                CircleCollider2D circle = o.GetComponent<CircleCollider2D>();
                Vector2 centre = o.transform.position;
                if (o.activeSelf && circle != null && circle.enabled
                    && new Vector2(origin.x - centre.x, origin.y - centre.y).magnitude <= circle.radius)
                    return new RaycastHit2D { transform = o.transform };
            }
            return new RaycastHit2D();
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main;
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; } //экран здесь совпадает с миром
    }

    public static class Input
    {
        public static bool fire1; //хост ставит на кадр нажатия
        public static Vector3 mousePosition;
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && fire1; }
    }

    public static class Time { public static float deltaTime; }
    public static class Mathf { public static int RoundToInt(float f) { return (int)Math.Round(f); } }
    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }

    public static class PlayerPrefs
    {
        private const string file = "PlayerPrefs.txt"; //строки key=value в рабочей папке

        private static Dictionary<string, string> Load()
        {
            var prefs = new Dictionary<string, string>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                    prefs[line.Substring(0, line.LastIndexOf('='))] = line.Substring(line.LastIndexOf('=') + 1);
            return prefs;
        }
        public static int GetInt(string key, int defaultValue = 0)
        {
            string value;
            return Load().TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }
        /// <summary>
        /// Every SetInt rewrites the whole file at once. Unity keeps prefs in a platform store and
        /// writes them on quit or on Save.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Dictionary<string, string> prefs = Load();
            prefs[key] = value.ToString();
            File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public RectTransform rectTransform { get { return GetComponent<RectTransform>(); } }
    }
}
