// A stand-in for the Unity engine, not Unity itself: only the members that the game's scripts in src/
// and the example call. It draws nothing and simulates no physics; Engine is the engine's own loop,
// which the example drives.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public enum KeyCode
{
    Escape, I, J, K, L
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

    public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        if (distance == 0 || (maxDistanceDelta >= 0 && distance <= maxDistanceDelta))
            return target;
        // A negative delta gives a negative share, which moves straight away from the target.
        float share = maxDistanceDelta / distance;
        return new Vector2(current.x + (target.x - current.x) * share, current.y + (target.y - current.y) * share);
    }
}

public struct Vector3
{
    public float x, y, z;
    public static readonly Vector3 back = new Vector3(0, 0, -1);

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
    public static Vector3 operator -(Vector3 v) => v * -1;
}

public struct Quaternion
{
    public Vector3 eulerAngles;

    public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
}

public class Object
{
    /// <summary>
    /// Copies the original's components into a new object of the loaded scene; references between
    /// the original's own parts point at the copy's.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject { tag = original.tag };
        copy.SetActive(original.activeSelf);
        var parts = new Dictionary<object, object> { [original] = copy, [original.transform] = copy.transform };
        foreach (var component in original.components.Where(c => c != original.transform))
        {
            var clone = component.Clone();
            clone.gameObject = copy;
            copy.components.Add(clone);
            parts[component] = clone;
        }
        foreach (var component in copy.components)
        {
            foreach (var field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.GetValue(component) is object value && parts.TryGetValue(value, out var part))
                    field.SetValue(component, part);
            }
        }
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (var component in copy.components)
            Engine.Send(component, "Awake");
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    public GameObject()
    {
        transform = AddComponent<Transform>();
        SceneManager.GetActiveScene()?.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        Engine.Send(component, "Awake");
        return component;
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
        return SceneManager.GetActiveScene().objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal virtual Component Clone() => (Component)MemberwiseClone();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;

    // Only turns about z: a positive angle turns anticlockwise, and up is the local y axis.
    public Vector3 up => new Vector3(-MathF.Sin(rotation.eulerAngles.z * MathF.PI / 180), MathF.Cos(rotation.eulerAngles.z * MathF.PI / 180), 0);

    public void Rotate(Vector3 axis, float angle) => rotation.eulerAngles.z += axis.z * angle;
}

public class Animator : Behaviour
{
    Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public bool GetBool(string name) => bools.GetValueOrDefault(name);

    public void SetBool(string name, bool value) => bools[name] = value;

    internal override Component Clone()
    {
        var copy = (Animator)base.Clone();
        copy.bools = new Dictionary<string, bool>(bools);
        return copy;
    }
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    // No physics runs: a force changes the velocity at once, as on a body of unit mass over one step.
    public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
}

public class Collider2D : Behaviour
{
}

public class Collision2D
{
    public GameObject gameObject { get; }

    internal Collision2D(GameObject other) => gameObject = other;
}

public class Renderer : Component
{
    public Material material = new Material();
}

public class Material
{
    readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

    public void SetTextureOffset(string name, Vector2 value) => offsets[name] = value;

    public Vector2 GetTextureOffset(string name) => offsets.GetValueOrDefault(name);
}

/// <summary>
/// The device's part: the example sets what is held, and a click lasts one frame.
/// </summary>
public static class Input
{
    public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
    public static bool click;

    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

    public static bool GetKey(KeyCode key) => keys.Contains(key);

    public static bool GetMouseButtonDown(int button) => button == 0 && click;
}

public static class Time
{
    internal static float step;
    public static float timeScale = 1;
    public static float time { get; internal set; }
    public static float deltaTime => step * timeScale;
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);

    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Screen
{
    public static int width = 1920, height = 1080;
    public static float dpi = 96;
}

public static class Mathf
{
    public static int FloorToInt(float f) => (int)MathF.Floor(f);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static event Action quitting;

    public static void Quit() => quitting?.Invoke();
}

/// <summary>
/// The engine's own loop, which the example drives: the build list, prefabs, frames and collisions.
/// </summary>
public static class Engine
{
    public static string[] scenes;

    /// <summary>
    /// Takes an object out of the loaded scene, as a prefab is an asset and not part of a scene.
    /// </summary>
    public static GameObject Asset(GameObject prefab)
    {
        SceneManager.GetActiveScene().objects.Remove(prefab);
        return prefab;
    }

    public static void Frame(float step)
    {
        Time.step = step;
        Time.time += Time.deltaTime;
        var scene = SceneManager.GetActiveScene();
        var behaviours = scene.objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (var behaviour in behaviours)
        {
            if (!behaviour.started && Live(behaviour, scene))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
        }
        foreach (var behaviour in behaviours)
        {
            if (Live(behaviour, scene))
            {
                // One physics step a frame.
                Send(behaviour, "FixedUpdate");
                Send(behaviour, "Update");
            }
        }
        Input.click = false;
    }

    // A behaviour of a scene that a script unloaded during the frame gets no more messages.
    static bool Live(MonoBehaviour behaviour, Scene scene)
    {
        return behaviour.enabled && behaviour.gameObject.activeSelf && scene == SceneManager.GetActiveScene();
    }

    public static void Collide(GameObject a, GameObject b)
    {
        if (a.GetComponent<Collider2D>()?.enabled != true || b.GetComponent<Collider2D>()?.enabled != true)
            return;
        foreach (var (self, other) in new[] { (a, b), (b, a) })
        {
            foreach (var behaviour in self.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, "OnCollisionEnter2D", new Collision2D(other));
        }
    }

    internal static void Send(object target, string message, params object[] args)
    {
        target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);
    }
}
