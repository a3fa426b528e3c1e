// A stand-in for the Unity engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;
    public static Vector2 up => new(0, 1);
    public static Vector2 left => new(-1, 0);
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
}

public struct Quaternion
{
}

public enum ForceMode2D
{
    Impulse
}

public class Object
{
    /// <summary>
    /// Rotation is ignored here; Unity applies it to the copy.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = original.Copy(null);
        copy.transform.position = position;
        return copy;
    }
    /// <summary>
    /// Removes the object at once, and only its direct children; Unity destroys after the current
    /// Update loop and takes the whole hierarchy.
    /// </summary>
    public static void Destroy(GameObject obj) => GameObject.scene.RemoveAll(o => o == obj || o.transform.parent == obj.transform);
}

public class GameObject
{
    public static List<GameObject> scene = new();
    public string name, tag;
    internal List<Component> components = new();
    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
        scene.Add(this);
    }
    public bool activeSelf = true;
    public Transform transform => GetComponent<Transform>();
    public bool activeInHierarchy => activeSelf && transform.parent?.gameObject.activeInHierarchy != false;
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    internal GameObject Copy(Transform parent)
    {
        GameObject copy = new(name) { tag = tag };
        copy.components = components.Select(c => c.Clone()).ToList();
        copy.components.ForEach(c => c.gameObject = copy);
        copy.transform.parent = parent;
        foreach (GameObject child in scene.Where(o => o.transform.parent == transform).ToArray())
            child.Copy(copy.transform);
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public bool enabled = true;
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal Component Clone() => (Component)MemberwiseClone();
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Transform parent;
    public Quaternion rotation;
    public Vector3 position
    {
        get => (parent?.position ?? default) + localPosition;
        set => localPosition = value + (parent?.position ?? default) * -1;
    }
    public Transform GetChild(int index) => GameObject.scene.Where(o => o.transform.parent == this).ElementAt(index).transform;
}

public class MonoBehaviour : Component
{
}

public class Sprite
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public bool flipX;
}

public class Animator : Component
{
    public string[] triggers = [];
    public void SetTrigger(string name) => triggers = [.. triggers, name];
}

public class Rigidbody2D : Component
{
    public float velocity;
    /// <summary>
    /// Adds only force.y to a single float and ignores mode and mass; in Unity velocity is a
    /// Vector2 and Impulse divides by mass.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force.y;
}

public class Collider2D : Component
{
    public Vector2 size = new(1, 1);
    public Vector2 offset;
    public bool isTrigger;
    internal Vector3 center => transform.position + offset;
}

public class Collision2D
{
    public GameObject gameObject;
}

public static class Time
{
    public static float deltaTime;
}

public static class Input
{
    public static HashSet<string> keys = new();
    public static bool GetKeyDown(string key) => keys.Contains(key);
}

public static class Random
{
    public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
}

public static class Engine
{
    static HashSet<MonoBehaviour> started = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();
    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
        {
            if (started.Add(behaviour))
                Send(behaviour, "Start");
            Send(behaviour, "Update");
        }
        foreach (Rigidbody2D body in Active<Rigidbody2D>())
        {
            body.velocity -= 9.81f * deltaTime;
            body.transform.localPosition.y += body.velocity * deltaTime;
        }
        Collider2D[] colliders = Active<Collider2D>();
        // Contacts here need no Rigidbody2D, unlike Unity, where one of the pair must have one for
        // collision or trigger messages.
        HashSet<(Collider2D, Collider2D)> now = new(from a in colliders from b in colliders where !a.isTrigger && !b.isTrigger && Touch(a, b) select (a, b));
        foreach ((Collider2D own, Collider2D other) in now)
            if (own.GetComponent<Rigidbody2D>() is Rigidbody2D body && body.velocity <= 0)
            {
                body.transform.localPosition.y += other.center.y - own.center.y + (other.size.y + own.size.y) / 2;
                body.velocity = 0;
            }
        now.UnionWith(from a in colliders from b in colliders where Touch(a, b) select (a, b));
        foreach ((Collider2D a, Collider2D b) in now.Except(touching))
            foreach (MonoBehaviour behaviour in a.gameObject.components.OfType<MonoBehaviour>())
                if (a.isTrigger || b.isTrigger)
                    Send(behaviour, "OnTriggerEnter2D", b);
                else
                    Send(behaviour, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
        touching = now;
        Input.keys.Clear();
    }
    /// <summary>
    /// Filters only by activeInHierarchy, so disabled components still update and collide, unlike
    /// Unity.
    /// </summary>
    static T[] Active<T>() => GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
    static bool Touch(Collider2D a, Collider2D b) => a != b
        && MathF.Abs(a.center.x - b.center.x) * 2 < a.size.x + b.size.x
        && MathF.Abs(a.center.y - b.center.y) * 2 < a.size.y + b.size.y;
    /// <summary>
    /// Finds only non-public methods; Unity sends messages to public ones as well.
    /// </summary>
    static void Send(MonoBehaviour behaviour, string message, params object[] arguments) =>
        behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, arguments);
}
