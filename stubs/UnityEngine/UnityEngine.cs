// Stand-in for the Unity engine: only what the game's scripts call, plus the player loop that
// runs them. Nothing is rendered, and every collider is a box of a set size centred on its object.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;
public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }

public class Object
{
    public string name;

    public static implicit operator bool(Object o) => o != null;

    public static T FindObjectOfType<T>() => GameObject.Active().OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal static List<GameObject> all = new();
    internal List<Component> components = new();
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform;

    /// <summary>
    /// Only each object's own activeSelf is checked, unlike Unity, where children of an inactive
    /// parent are inactive too and their components get no messages.
    /// </summary>
    internal static IEnumerable<Component> Active() => all.Where(g => g.activeSelf).SelectMany(g => g.components);

    public GameObject(string name)
    {
        this.name = name;
        all.Add(this);
        transform = AddComponent<Transform>();
    }

    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public bool CompareTag(string tag) => this.tag == tag;
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class MonoBehaviour : Component
{
    public static void print(object message) => Console.WriteLine(message);
}

public class Transform : Component
{
    /// <summary>
    /// A plain field here, so setting it keeps the local offset and moves the object; Unity's
    /// parent setter keeps the world position by default.
    /// </summary>
    public Transform parent;
    public Quaternion rotation;
    Vector2 localPosition;

    public Vector2 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public override string ToString() => $"({x:0.00}, {y:0.00})";
}

/// <summary>Keeps the Euler angles it was made from.</summary>
public struct Quaternion
{
    public float x, y, z;

    /// <summary>
    /// Stores the angles themselves, so rotation.y reads 180 after Euler(0, 180, 0), whereas
    /// Unity's quaternion y would be 1.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { x = x, y = y, z = z };
}

public static class Time
{
    public static float deltaTime => 0.02f;
    public static float time { get; internal set; }
}

public static class Random
{
    static readonly System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
}

public enum KeyCode { E, S }

/// <summary>Fed by the host: the axes held this frame and the keys pressed this frame.</summary>
public static class Input
{
    public static float horizontal, vertical;
    public static HashSet<string> keysDown = new();

    public static float GetAxis(string axis) => axis == "Horizontal" ? horizontal : vertical;
    /// <summary>
    /// No smoothing here: the raw value equals GetAxis, unlike Unity, which eases GetAxis towards
    /// the held value.
    /// </summary>
    public static float GetAxisRaw(string axis) => GetAxis(axis);
    public static bool GetKeyDown(string key) => keysDown.Contains(key);
    public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLower());
}

public enum RigidbodyType2D { Dynamic, Kinematic }

public class Rigidbody2D : Component
{
    public RigidbodyType2D bodyType;
    public Vector2 velocity;
    public float gravityScale = 1;

    public Vector2 position { get => transform.position; set => transform.position = value; }
    public void MovePosition(Vector2 position) => this.position = position;
}

public class Collider2D : Component
{
    public bool isTrigger;
    public Vector2 size = new Vector2(1, 1);

    internal float Top => transform.position.y + size.y / 2;

    internal bool Overlaps(Collider2D other)
    {
        Vector2 d = transform.position - other.transform.position;
        return Math.Abs(d.x) < (size.x + other.size.x) / 2 && Math.Abs(d.y) < (size.y + other.size.y) / 2;
    }
}

public class PolygonCollider2D : Collider2D { }

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
    public static implicit operator LayerMask(int value) => new LayerMask { value = value };
}

public static class Physics2D
{
    public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) => GameObject.Active().OfType<Collider2D>().FirstOrDefault(c =>
    {
        Vector2 d = point - c.transform.position;
        float dx = Math.Max(Math.Abs(d.x) - c.size.x / 2, 0), dy = Math.Max(Math.Abs(d.y) - c.size.y / 2, 0);
        return (layerMask & 1 << c.gameObject.layer) != 0 && dx * dx + dy * dy <= radius * radius;
    });
}

public class Animator : Component
{
    readonly Dictionary<string, bool> bools = new();

    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
}

/// <summary>Every clip is a blank placeholder half a second long.</summary>
public class Animation : Component
{
    string playing;
    float end;

    public void Play(string animation) => (playing, end) = (animation, Time.time + 0.5f);
    public bool IsPlaying(string animation) => playing == animation && Time.time < end;
}

public class AudioClip : Object { }

/// <summary>Its speaker is standard output: Play writes the clip's name there.</summary>
public class AudioSource : Component
{
    public AudioClip clip;

    public void Play() => Console.WriteLine(clip.name);
}

/// <summary>Runs a frame: Start, FixedUpdate, a physics step, Update; messages go by name.</summary>
public static class PlayerLoop
{
    const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly HashSet<MonoBehaviour> started = new();
    internal static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void RunFrame()
    {
        List<MonoBehaviour> behaviours = GameObject.Active().OfType<MonoBehaviour>().ToList();
        Send(behaviours.Where(started.Add), "Start"); // only those not started yet
        Send(behaviours, "FixedUpdate");
        Step();
        Send(behaviours, "Update");
        Input.keysDown.Clear();
        Time.time += Time.deltaTime;
    }

    static void Step()
    {
        List<Collider2D> colliders = GameObject.Active().OfType<Collider2D>().ToList();
        // Only Dynamic bodies move, and they only land from above on solid colliders; unlike
        // Unity, nothing stops them sideways or from below.
        foreach (Rigidbody2D body in GameObject.Active().OfType<Rigidbody2D>().Where(b => b.bodyType == RigidbodyType2D.Dynamic))
        {
            Collider2D own = body.GetComponent<Collider2D>();
            float bottom = own.Top - own.size.y;
            body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
            body.position += body.velocity * Time.deltaTime;
            // Comes to rest on top of a solid collider that it was above before the move.
            foreach (Collider2D ground in colliders.Where(c => !c.isTrigger && c != own && c.Overlaps(own) && bottom >= c.Top - 0.001f))
            {
                body.position = new Vector2(body.position.x, ground.Top + own.size.y / 2);
                body.velocity.y = 0;
            }
        }
        HashSet<(Collider2D, Collider2D)> now = new();
        foreach (Collider2D a in colliders)
        {
            // Trigger pairs need no Rigidbody2D here, unlike Unity, which sends trigger messages
            // only when one of the two has one.
            now.UnionWith(colliders.Where(b => a != b && (a.isTrigger || b.isTrigger) && a.Overlaps(b)).Select(b => (a, b)));
        }
        foreach ((Collider2D a, Collider2D b) in now)
        {
            Send(a.gameObject.components, touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D", b);
        }
        foreach ((Collider2D a, Collider2D b) in touching.Except(now))
        {
            Send(a.gameObject.components, "OnTriggerExit2D", b);
        }
        touching = now;
    }

    static void Send(IEnumerable<Component> targets, string message, params object[] args)
    {
        foreach (MonoBehaviour behaviour in targets.OfType<MonoBehaviour>().ToList())
        {
            behaviour.GetType().GetMethod(message, Methods)?.Invoke(behaviour, args);
        }
    }
}
