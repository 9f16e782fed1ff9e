// A plain stand-in for the Unity engine: only the members that the game's scripts and the example host call.
// It keeps state and answers queries; nothing is rendered, played or simulated. The host (example/) runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public static void DontDestroyOnLoad(GameObject target) { target.kept = true; }
    }

    public class GameObject : Object
    {
        public static readonly List<GameObject> all = new List<GameObject>();
        public readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool kept;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            all.Add(this);
            transform = AddComponent<Transform>();
        }

        public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

        public T AddComponent<T>() where T : Component, new()
        {
            // Copied once from the object, so renaming the object later leaves the component
            // behind; in Unity a component's name is always its object's.
            var c = new T { gameObject = this, name = name };
            components.Add(c);
            return c;
        }

        // Calls the method of that name on each script, private ones too, as Unity's messages do.
        public void SendMessage(string methodName, object value = null)
        {
            // An object with no matching method is skipped silently here, while Unity by default
            // logs an error when a message has no receiver.
            foreach (var c in components.OfType<MonoBehaviour>().ToList())
            {
                var m = c.GetType().GetMethod(methodName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                m?.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component { }
    public class Transform : Component { public Vector2 position; }
    public class Collider2D : Component { }
    // collider is the other object's; otherCollider is the one of the object that gets the message.
    public class Collision2D { public Collider2D collider, otherCollider; }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class SpriteRenderer : Component { public Sprite sprite; public bool flipX; }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine($"{name} plays {clip?.name}"); }
    }

    public class Animator : Component
    {
        public readonly SortedDictionary<string, object> parameters = new SortedDictionary<string, object>();
        public void SetBool(string name, bool value) { parameters[name] = value; }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public void SetTrigger(string name) { parameters[name] = "trigger"; }
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        // An impulse on a body of mass 1: the force is added to the velocity.
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity = new Vector2(velocity.x + force.x, velocity.y + force.y); }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct LayerMask { public int value; }

    public static class Physics2D
    {
        public static bool OverlapCircle(Vector2 point, float radius, LayerMask layerMask)
        {
            // Tests each object's position, not its collider's shape, against the circle, unlike
            // Unity, which checks the collider shapes.
            return GameObject.all.Any(g => g.GetComponent<Collider2D>() != null && (layerMask.value & (1 << g.layer)) != 0
                && Math.Pow(g.transform.position.x - point.x, 2) + Math.Pow(g.transform.position.y - point.y, 2) <= radius * radius);
        }
    }

    public static class Input
    {
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> keys = new HashSet<string>();
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out var v) ? v : 0; }
        public static bool GetKeyDown(string name) { return keys.Contains(name); }
        public static bool anyKey => keys.Count > 0;
    }

    public static class Time { public static float deltaTime; }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) { return Math.Min(Math.Max(value, min), max); }
        public static float Abs(float f) { return Math.Abs(f); }
    }

    public static class Debug { public static void Log(object message) { Console.WriteLine(message); } }
}

namespace UnityEngine.SceneManagement
{
    // Records the scene asked for; the host loads it when the frame ends.
    public static class SceneManager
    {
        public static string requested;
        public static void LoadScene(int sceneBuildIndex) { requested = sceneBuildIndex.ToString(); }
        public static void LoadScene(string sceneName) { requested = sceneName; }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }
}
