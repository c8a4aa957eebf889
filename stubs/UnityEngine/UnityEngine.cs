// A plain stand-in for the Unity engine: only what the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine;

public enum Space { Self }

public enum SendMessageOptions { DontRequireReceiver }

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    internal Vector3(N.Vector3 v) : this(v.X, v.Y, v.Z) { }

    internal N.Vector3 vector => new N.Vector3(x, y, z);

    public static Vector3 forward => new Vector3(0, 0, 1);
}

public struct RaycastHit
{
    public Transform transform;
    public float distance;
}

public class Object
{
    public static T FindObjectOfType<T>() where T : Object =>
        Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        Engine.objects.Add(this);
        transform = AddComponent<Transform>();
    }

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    internal void Send(string method, params object[] args)
    {
        foreach (var component in components.ToArray())
        {
            component.Call(method, args);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public void SendMessage(string methodName, SendMessageOptions options) => gameObject.Send(methodName);

    internal void Call(string method, params object[] args) =>
        GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class Transform : Component
{
    const float Degrees = MathF.PI / 180;
    public Vector3 position;
    N.Quaternion rotation = N.Quaternion.Identity;

    public Vector3 forward => TransformDirection(Vector3.forward);

    public Vector3 TransformDirection(Vector3 direction) => new Vector3(N.Vector3.Transform(direction.vector, rotation));

    public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) =>
        rotation *= N.Quaternion.CreateFromYawPitchRoll(yAngle * Degrees, xAngle * Degrees, zAngle * Degrees);

    public void LookAt(Transform target)
    {
        var to = N.Vector3.Normalize(target.position.vector - position.vector);
        rotation = N.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(to.X, to.Z), -MathF.Asin(to.Y), 0);
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
    internal bool started;
}

public class MonoBehaviour : Behaviour
{
    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine { owner = this, routine = routine };
        Engine.routines.Add(coroutine);
        coroutine.Step();
        return coroutine;
    }
}

public class Coroutine
{
    internal MonoBehaviour owner;
    internal IEnumerator routine;
    internal float resumeAt;

    internal void Step()
    {
        if (routine.MoveNext())
        {
            resumeAt = Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
        }
        else
        {
            Engine.routines.Remove(this);
        }
    }
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Collider : Component
{
    public bool enabled = true;
    public bool isTrigger;
}

public class BoxCollider : Collider
{
    public Vector3 size = new Vector3(1, 1, 1);
}

public class Animator : Behaviour
{
    public string state;

    public void Play(string stateName)
    {
        if (state != stateName)
        {
            Debug.Log(name + " plays " + stateName);
        }
        state = stateName;
    }

    public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);
}

public class AudioSource : Behaviour
{
    /// <summary>
    /// In this stub isPlaying stays true once Play is called, unlike Unity, where it turns false
    /// when the clip ends or playback stops.
    /// </summary>
    public bool isPlaying;

    public void Play()
    {
        isPlaying = true;
        Debug.Log(name + " sounds");
    }
}

public class Camera : Behaviour
{
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Time
{
    public static float timeScale = 1;
    internal static float time, deltaTime;
}

public static class Input
{
    internal static HashSet<string> pressed = new();

    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);

    public static void Press(string buttonName) => pressed.Add(buttonName);
}

public static class Physics
{
    /// <summary>
    /// Every box is tested as axis-aligned at its size and position, unlike Unity, which also
    /// applies the object's rotation and scale.
    /// </summary>
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
    {
        hitInfo = default;
        var way = N.Vector3.Normalize(direction.vector);
        foreach (var box in Engine.All<BoxCollider>())
        {
            var a = (box.transform.position.vector - box.size.vector / 2 - origin.vector) / way;
            var b = (box.transform.position.vector + box.size.vector / 2 - origin.vector) / way;
            var low = N.Vector3.Min(a, b);
            var high = N.Vector3.Max(a, b);
            var near = MathF.Max(low.X, MathF.Max(low.Y, low.Z));
            var far = MathF.Min(high.X, MathF.Min(high.Y, high.Z));
            if (Engine.Live(box) && near > 0 && near <= far && (hitInfo.transform == null || near < hitInfo.distance))
            {
                hitInfo = new RaycastHit { transform = box.transform, distance = near };
            }
        }
        return hitInfo.transform != null;
    }
}

// The host's side: the scene's objects and one frame of the game loop.
public static class Engine
{
    internal static List<GameObject> objects = new();
    internal static List<Coroutine> routines = new();
    static HashSet<(Collider, Collider)> touching = new();

    internal static IEnumerable<T> All<T>() => objects.ToArray().SelectMany(o => o.components.OfType<T>().ToArray());

    internal static bool Live(GameObject o) => o.activeSelf && objects.Contains(o);

    internal static bool Live(Component c) => Live(c.gameObject) && !(c is Behaviour { enabled: false } || c is Collider { enabled: false });

    static bool Overlap(BoxCollider a, BoxCollider b)
    {
        var gap = N.Vector3.Abs(a.transform.position.vector - b.transform.position.vector) - (a.size.vector + b.size.vector) / 2;
        return gap.X < 0 && gap.Y < 0 && gap.Z < 0;
    }

    public static void Frame(float step)
    {
        Time.deltaTime = step * Time.timeScale;
        Time.time += Time.deltaTime;
        foreach (var behaviour in All<Behaviour>().Where(b => Live(b) && !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        HashSet<(Collider, Collider)> now = new();
        foreach (var trigger in All<BoxCollider>().Where(t => t.isTrigger))
        {
            foreach (var other in All<BoxCollider>())
            {
                if (other.gameObject != trigger.gameObject && Live(trigger) && Live(other) && Overlap(trigger, other)
                    && now.Add((trigger, other)) && !touching.Contains((trigger, other)))
                {
                    // This stub sends OnTriggerEnter without any Rigidbody and only to the
                    // trigger's object. Unity needs a Rigidbody on one of the pair and also tells
                    // the other collider's object.
                    trigger.gameObject.Send("OnTriggerEnter", other);
                }
            }
        }
        touching = now;
        foreach (var behaviour in All<Behaviour>().Where(b => Live(b) && b.started))
        {
            behaviour.Call("Update");
        }
        foreach (var coroutine in routines.ToArray())
        {
            if (!Live(coroutine.owner.gameObject))
            {
                routines.Remove(coroutine);
            }
            else if (Time.time >= coroutine.resumeAt)
            {
                coroutine.Step();
            }
        }
        Input.pressed.Clear();
    }
}
