//Stand-in for Unity's engine (UnityEngine): only the members the scripts and the example host call
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    bool destroyed;

    //A destroyed object counts as null, as in Unity
    public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
    public static bool operator ==(Object a, Object b) => (object)(a ? a : null) == (object)(b ? b : null);
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Destroys at once, with every component and child, unlike Unity, which defers destruction to
    /// the end of the current frame.
    /// </summary>
    public static void Destroy(GameObject o)
    {
        o.destroyed = true;
        GameObject.scene.Remove(o);
        o.components.ForEach(c => c.destroyed = true);
        o.transform.children.ForEach(t => Destroy(t.gameObject));
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
    {
        var copy = new GameObject(original.gameObject.name) { layer = original.gameObject.layer };
        // Copies only the object's own components after its Transform, as shallow clones without
        // children; the rotation is ignored and no Awake runs, unlike Unity.
        original.gameObject.components.Skip(1).ToList().ForEach(c => copy.Add((Component)c.MemberwiseClone()));
        copy.transform.position = position;
        return copy.GetComponent<T>();
    }
}

public class GameObject : Object
{
    //The live objects of the scene
    public static List<GameObject> scene = new();
    public string name;
    public int layer;
    public bool activeSelf = true, started;
    public Transform transform;
    public List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    /// <summary>
    /// Only sets the flag; Unity also calls OnEnable or OnDisable.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public Component Add(Component c)
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    //Calls the named method, private or public, on each component that has it
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var c in components.ToArray())
        {
            c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, value == null ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    /// <summary>
    /// Includes components on inactive children, unlike Unity's default, which skips them.
    /// </summary>
    public T[] GetComponentsInChildren<T>() => gameObject.components.OfType<T>().Concat(transform.children.SelectMany(t => t.GetComponentsInChildren<T>())).ToArray();
}

public class MonoBehaviour : Component
{
    //Running coroutines, stepped by the host after Update
    public static List<(MonoBehaviour owner, IEnumerator routine)> routines = new();

    public void StartCoroutine(IEnumerator routine)
    {
        routine.MoveNext();
        routines.Add((this, routine));
    }
}

public class WaitForSeconds
{
    public float left;
    public WaitForSeconds(float seconds) => left = seconds;
}

public class Transform : Component
{
    /// <summary>
    /// Kept apart from the parent's, so children do not move with their parent as in Unity.
    /// </summary>
    public Vector3 position;
    public Transform parent;
    public List<Transform> children = new();

    public void SetParent(Transform p)
    {
        parent = p;
        p.children.Add(this);
    }

    public void Translate(Vector3 translation) => position = position + translation;
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta;
}

public class Rigidbody : Component
{
    public bool useGravity = true, isKinematic;
    public Vector3 velocity;

    //Force over one 0.02 s physics step on a mass of 1
    public void AddForce(Vector3 force, ForceMode mode) => velocity = velocity + force * 0.02f;
}

public enum ForceMode
{
    Force
}

public class Collision
{
    public GameObject gameObject;
}

public class Animator : Component
{
    Dictionary<string, bool> bools = new();
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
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

    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 left => new Vector3(-1, 0, 0);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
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

public struct Quaternion
{
    public static Quaternion identity;
}

public struct Color
{
    public float r, g, b;
}

public class Gradient
{
    //Colours spread evenly from time 0 to 1
    public Color[] colorKeys;

    public Color Evaluate(float time)
    {
        float at = Mathf.Clamp(time, 0, 1) * (colorKeys.Length - 1);
        int i = Math.Min((int)at, colorKeys.Length - 2);
        Color a = colorKeys[i], b = colorKeys[i + 1];
        float f = at - i;
        return new Color { r = a.r + (b.r - a.r) * f, g = a.g + (b.g - a.g) * f, b = a.b + (b.b - a.b) * f };
    }
}

public class Sprite
{
    public Bounds bounds;
}

public struct Bounds
{
    public Vector3 size;
}

public static class Mathf
{
    public static float Max(float a, float b) => Math.Max(a, b);
    public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
}

public static class Time
{
    /// <summary>
    /// Fixed, where Unity's varies from frame to frame.
    /// </summary>
    public static float deltaTime = 0.02f;
}

public static class Screen
{
    public static int width = 1920, height = 1080;
}

public enum KeyCode
{
    Space
}

public static class Input
{
    //The key the host holds down this frame, if any
    public static KeyCode? held;
    public static bool GetKey(KeyCode key) => held == key;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class ExecuteInEditMode : Attribute
{
}

//Kept in a small text file in the working directory, one key=value a line
public static class PlayerPrefs
{
    const string file = "PlayerPrefs.txt";

    static Dictionary<string, int> Load() => File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
    public static int GetInt(string key, int defaultValue) => Load().GetValueOrDefault(key, defaultValue);

    public static void SetInt(string key, int value)
    {
        var prefs = Load();
        prefs[key] = value;
        File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
    }
}
