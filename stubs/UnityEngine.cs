// Stand-in for the Unity engine's object model (UnityEngine): game objects, components, transforms,
// time and the player loop that runs the scripts. Nothing is rendered. PlayerLoop is this stand-in's
// own entry for the host (the example and the tests), not Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name { get; set; }

    /// <summary>A copy of the object and its components, placed under parent with its local pose.</summary>
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.SetActive(original.activeSelf);
        Transform from = original.transform, to = copy.transform;
        to.localPosition = from.localPosition;
        to.localRotation = from.localRotation;
        to.localScale = from.localScale;
        to.Attach(parent);
        foreach (var c in original.components.Where(c => c != from))
            copy.Add((Component)c.Clone());
        return copy;
    }

    internal object Clone() => MemberwiseClone();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; private set; }
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        PlayerLoop.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string tag) => this.tag == tag;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>A RectTransform replaces the object's Transform; add it before the object is placed.</summary>
    public T AddComponent<T>() where T : Component, new() => Add(new T());

    internal T Add<T>(T component) where T : Component
    {
        component.gameObject = this;
        if (component is Transform t)
        {
            components.Remove(transform);
            transform = t;
        }
        components.Add(component);
        return component;
    }

    /// <summary>Calls the method of that name, private too, on each component that has it.</summary>
    public void SendMessage(string methodName, object value)
    {
        foreach (var c in components.ToList())
            PlayerLoop.Call(c, methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T GetComponentInParent<T>()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            T found = t.GetComponent<T>();
            if (found != null)
                return found;
        }
        return default;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine) => PlayerLoop.Start(this, routine);
}

public class Transform : Component
{
    private Transform _parent;
    internal readonly List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    internal Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;

    public Transform parent { get => _parent; set => SetParent(value); }
    public Transform root => _parent == null ? this : _parent.root;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    // The parent's scale is left out of the world pose.
    public Vector3 position
    {
        get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
        set => localPosition = _parent == null ? value : _parent.rotation.inverse * (value - _parent.position);
    }

    public Quaternion rotation
    {
        get => _parent == null ? localRotation : _parent.rotation * localRotation;
        set => localRotation = _parent == null ? value : _parent.rotation.inverse * value;
    }

    public Vector3 localEulerAngles
    {
        get => localRotation.eulerAngles;
        set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
    }

    /// <summary>Keeps the world pose.</summary>
    public void SetParent(Transform parent)
    {
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        Attach(parent);
        position = worldPosition;
        rotation = worldRotation;
    }

    internal void Attach(Transform parent)
    {
        _parent?.children.Remove(this);
        _parent = parent;
        parent?.children.Add(this);
    }

    public void LookAt(Transform target)
    {
        Vector3 d = (target.position - position).normalized;
        rotation = Quaternion.Euler(-(float)(Math.Asin(d.y) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
    }

    /// <summary>Turns by the angles in the transform's own axes.</summary>
    public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
}

public class RectTransform : Transform { }

public static class Time
{
    public static float time { get; internal set; }
    /// <summary>The scaled frame step in Update, the fixed step inside FixedUpdate.</summary>
    public static float deltaTime { get; internal set; }
    public static float fixedDeltaTime = 0.02f;
    public static float timeScale = 1;
}

/// <summary>Waits that many scaled seconds; one instance can be yielded again and again.</summary>
public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

/// <summary>
/// Runs frames of 0.02 real seconds. Each frame: Start once for each newly live behaviour, then
/// FixedUpdate, Update, the tweens and the coroutines, only for enabled behaviours on objects
/// active in the hierarchy.
/// </summary>
public static class PlayerLoop
{
    public const float frameTime = 0.02f;
    internal static readonly List<GameObject> objects = new List<GameObject>();
    private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    private static readonly List<Routine> routines = new List<Routine>();
    private static double now;
    private static int frame;

    private class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator body;
        public double wakeTime;
        public int wakeFrame;
    }

    public static void Run(float seconds)
    {
        for (int i = (int)Math.Round(seconds / frameTime); i > 0; i--)
            Frame();
    }

    /// <summary>Forgets every object, coroutine and tween, and sets time back to 0 at timeScale 1.</summary>
    public static void Reset()
    {
        objects.Clear();
        started.Clear();
        routines.Clear();
        DG.Tweening.Tween.active.Clear();
        Input.Reset();
        now = 0;
        frame = 0;
        Time.time = 0;
        Time.timeScale = 1;
    }

    private static void Frame()
    {
        frame++;
        float step = frameTime * Time.timeScale;
        now += step;
        Time.time = (float)now;
        Input.NextFrame();
        var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
        foreach (var b in live)
            if (started.Add(b))
                Call(b, "Start");
        Time.deltaTime = Time.fixedDeltaTime;
        foreach (var b in live.Where(IsLive))
            Call(b, "FixedUpdate");
        Time.deltaTime = step;
        foreach (var b in live.Where(IsLive))
            Call(b, "Update");
        DG.Tweening.Tween.Advance(step);
        foreach (var r in routines.ToList())
            if (frame >= r.wakeFrame && now >= r.wakeTime - 1e-6 && IsLive(r.owner))
                Step(r);
    }

    private static bool IsLive(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

    internal static void Start(MonoBehaviour owner, IEnumerator body)
    {
        var r = new Routine { owner = owner, body = body };
        routines.Add(r);
        Step(r);
    }

    // Runs the coroutine to its next yield: null waits a frame, WaitForSeconds its scaled seconds.
    private static void Step(Routine r)
    {
        if (!r.body.MoveNext())
        {
            routines.Remove(r);
            return;
        }
        r.wakeFrame = frame + 1;
        r.wakeTime = now + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
    }

    internal static void Call(object target, string method, params object[] args) =>
        target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
}
