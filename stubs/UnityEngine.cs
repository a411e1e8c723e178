// A plain stand-in for the Unity engine, not Unity: only the members that src/ and example/ call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// The rotation argument is ignored here, while Unity applies it to the copy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject g = Instantiate(original);
        g.transform.position = position;
        return g;
    }

    // copies the hierarchy; references inside it point at the copies, arrays and lists are new
    public static GameObject Instantiate(GameObject original)
    {
        var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        GameObject g = Copy(original, copies);
        foreach (Component c in copies.Keys.OfType<Component>())
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                f.SetValue(copies[c], Remap(f.GetValue(c), copies));
            }
        }
        return g;
    }

    static GameObject Copy(GameObject original, Dictionary<object, object> copies)
    {
        GameObject g = new GameObject(original.name + "(Clone)") { tag = original.tag };
        g.SetActive(original.activeSelf);
        g.transform.position = original.transform.position;
        foreach (Component c in original.components)
        {
            g.components.Add((Component)(copies[c] = System.Activator.CreateInstance(c.GetType())));
        }
        foreach (Transform t in original.transform.children)
        {
            Copy(t.gameObject, copies).transform.parent = g.transform;
        }
        copies[original] = g;
        return g;
    }

    static object Remap(object value, Dictionary<object, object> copies)
    {
        if (value is Object && copies.TryGetValue(value, out object copy)) return copy;
        if (value is System.Array a)
        {
            System.Array b = (System.Array)a.Clone();
            for (int i = 0; i < a.Length; i++)
            {
                b.SetValue(Remap(a.GetValue(i), copies), i);
            }
            return b;
        }
        if (value is IList l)
        {
            IList n = (IList)System.Activator.CreateInstance(value.GetType());
            foreach (object o in l)
            {
                n.Add(Remap(o, copies));
            }
            return n;
        }
        return value;
    }

    /// <summary>
    /// Removal is immediate here. Unity delays Destroy until after the current frame's updates.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj is Component c)
        {
            c.gameObject.components.Remove(c);
            return;
        }
        GameObject g = (GameObject)obj;
        g.transform.parent = null;
        Remove(g);
    }

    static void Remove(GameObject g)
    {
        SceneManager.objects.Remove(g);
        foreach (Transform t in g.transform.children)
        {
            Remove(t.gameObject);
        }
    }

    public static T[] FindObjectsOfType<T>() => SceneManager.Active().SelectMany(g => g.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public Transform transform;
    internal List<Component> components = new List<Component>();
    bool active = true;

    public GameObject(string name = "GameObject")
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        SceneManager.objects?.Add(this);
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>()
    {
        if (!activeInHierarchy) return new T[0];
        return components.OfType<T>().Concat(transform.children.SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray();
    }

    public static GameObject Find(string name) => SceneManager.Active().FirstOrDefault(g => g.name == name);
    public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    public static GameObject[] FindGameObjectsWithTag(string tag) => SceneManager.Active().Where(g => g.tag == tag).ToArray();
}

public class Transform
{
    public GameObject gameObject;
    /// <summary>
    /// Positions are world positions only. Moving a parent does not move its children here, unlike
    /// Unity.
    /// </summary>
    public Vector3 position;
    internal List<Transform> children = new List<Transform>();
    Transform parentTransform;

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
}

public class MonoBehaviour : Component
{
    public bool enabled = true;
    bool started;

    internal void Frame()
    {
        if (!started)
        {
            started = true;
            Call("Start");
        }
        Call("Update");
    }

    /// <summary>
    /// Only non-public Start and Update are found. Unity calls them whatever their access.
    /// </summary>
    void Call(string message) => GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class Rigidbody2D : Component
{
    public float mass = 1;
    public float drag;
    public float angularDrag = 0.05f;
    Vector3 velocity;
    Vector3 force;

    public void AddForce(Vector2 f) => force = force + new Vector3(f.x, f.y, 0);

    // one physics step: no gravity, no collisions
    internal void Step()
    {
        velocity = (velocity + force / mass * Time.deltaTime) / (1 + drag * Time.deltaTime);
        force = Vector3.zero;
        transform.position = transform.position + velocity * Time.deltaTime;
    }
}

public class SpriteRenderer : Component
{
    public Color color = new Color(1, 1, 1);
}

public class Camera : Component
{
    const float pixelWidth = 800, pixelHeight = 600, orthographicSize = 5;

    public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

    public Vector3 ScreenToWorldPoint(Vector3 p)
    {
        float unit = 2 * orthographicSize / pixelHeight;
        return transform.position + new Vector3((p.x - pixelWidth / 2) * unit, (p.y - pixelHeight / 2) * unit, p.z);
    }
}

public struct Vector3
{
    public float x, y, z;
    public static Vector3 zero => new Vector3(0, 0, 0);

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public float magnitude => (float)System.Math.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude == 0 ? zero : this / magnitude;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static float Distance(Vector2 a, Vector2 b) => new Vector3(a.x - b.x, a.y - b.y, 0).magnitude;
}

public struct Quaternion
{
    public static Quaternion identity;
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        a = 1;
    }

    public static Color green => new Color(0, 1, 0);
    public static Color red => new Color(1, 0, 0);
    public static Color gray => new Color(0.5f, 0.5f, 0.5f);
}

public static class Mathf
{
    public static float Pow(float f, float p) => (float)System.Math.Pow(f, p);
    public static float Clamp(float value, float min, float max) => System.Math.Clamp(value, min, max);
}

public static class Random
{
    static System.Random random = new System.Random();
    public static int Range(int min, int max) => random.Next(min, max);
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
}

public static class Time
{
    /// <summary>
    /// deltaTime is a fixed 0.1 s times timeScale, where Unity measures real frame time.
    /// </summary>
    const float frameTime = 0.1f;
    public static float timeScale = 1;
    public static float deltaTime => frameTime * timeScale;
}

public static class Input
{
    public static Vector3 mousePosition;
}
