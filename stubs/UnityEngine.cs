// Stand-in for the Unity engine and its UI slider, which can't be had here: only the members the
// game's scripts call, and the engine's world and frame loop (Engine), which the host drives. No
// physics engine and no rendering: bodies move by their velocity, and contacts are sent by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Vector3 eulerAngles;

        public void Rotate(float x, float y, float z) => eulerAngles += new Vector3(x, y, z);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // The engine calls a script's messages by name, private ones too.
        internal void Call(string message, params object[] args) =>
            GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public class Collider : Component
    {
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        // The default force mode: mass 1, the force acting for one fixed step.
        public void AddForce(Vector3 force) => velocity += force * Time.deltaTime;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public string tag;
        public Transform transform;

        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.world.Add(this);
        }

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string message, object value)
        {
            foreach (var script in components.OfType<MonoBehaviour>().ToList())
            {
                script.Call(message, value);
            }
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

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 left => new Vector3(-1, 0, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
    }

    public enum KeyCode { A, D, G, H, P, R, S, W, Y, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha8 }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        // The host's keyboard: the keys held from now on; those not held before are down on the next frame.
        public static void Press(params KeyCode[] keys)
        {
            down = new HashSet<KeyCode>(keys.Except(held));
            held = new HashSet<KeyCode>(keys);
        }

        internal static void EndFrame() => down.Clear();
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Random
    {
        static System.Random draws = new System.Random();

        public static void InitState(int seed) => draws = new System.Random(seed);

        public static int Range(int min, int max) => draws.Next(min, max);
    }

    public static class Mathf
    {
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }

    public class SerializeField : Attribute
    {
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    // The engine's world and frame loop, driven by the host.
    public static class Engine
    {
        internal static readonly List<GameObject> world = new List<GameObject>();

        // A new scene starts from an empty world, at normal speed, with no keys held.
        public static void NewScene()
        {
            world.Clear();
            Time.timeScale = 1;
            Input.Press();
        }

        internal static List<T> Live<T>() => world.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();

        // One frame of 0.02 s game time: Start for new scripts, FixedUpdate, movement, then Update.
        public static void Frame()
        {
            Time.deltaTime = 0.02f * Time.timeScale;
            foreach (var script in Live<MonoBehaviour>().Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            Live<MonoBehaviour>().ForEach(s => s.Call("FixedUpdate"));
            Live<Rigidbody>().ForEach(body => body.position += body.velocity * Time.deltaTime);
            Live<MonoBehaviour>().ForEach(s => s.Call("Update"));
            Input.EndFrame();
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider
    {
        public float value;
    }
}

namespace UnityEngine.UIElements
{
}
