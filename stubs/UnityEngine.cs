// Stand-in for the Unity engine: only what the game's scripts call, and Engine.Frame, the player loop
// that the start drives. Nothing is drawn; sounds, animator triggers and logs are printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;
#pragma warning disable CS0660, CS0661

public class Object
{
    public string name;
    bool destroyed;

    static bool Gone(Object o) => (object)o == null || o.destroyed;
    public static bool operator ==(Object a, Object b) => (object)a == b || Gone(a) && Gone(b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    public static void Destroy(Object o)
    {
        // Destroys at once, unlike Unity, which delays destruction until after the current Update
        // loop.
        o.destroyed = true;
        if (o is GameObject g)
        {
            GameObject.All.Remove(g);
            g.components.ForEach(c => c.destroyed = true);
        }
    }

    public static void DontDestroyOnLoad(Object o) => ((GameObject)o).kept = true;
}

public class GameObject : Object
{
    internal static List<GameObject> All = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    internal bool kept;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        All.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component
    {
        var component = Activator.CreateInstance<T>();
        component.gameObject = this;
        components.Add(component);
        // Awake runs at once even on an inactive object, unlike Unity, which waits until the
        // object becomes active.
        Engine.Call(component, "Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => All.Find(g => g.name == name && g.activeInHierarchy);

    public void SendMessage(string methodName, object value)
    {
        // A method that no component has is skipped silently, unlike Unity's default, which logs
        // an error for a message with no receiver.
        if (activeInHierarchy)
            foreach (var c in components.ToArray())
                Engine.Call(c, methodName, value);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
}

public class Collider : Component { }

public class Transform : Component
{
    public Vector3 position, eulerAngles, localScale = Vector3.one;
    public Transform parent;
    List<Transform> children = new List<Transform>();

    public void Rotate(Vector3 eulers) => eulerAngles += eulers;

    public void SetParent(Transform p)
    {
        parent = p;
        p.children.Add(this);
    }

    public Transform GetChild(int index) => children[index];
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

    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 right => new Vector3(1, 0, 0);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        var d = target - current;
        return d.magnitude <= maxDistanceDelta ? target : current + d * (maxDistanceDelta / d.magnitude);
    }

    public override string ToString() => $"({x:0.#}, {y:0.#}, {z:0.#})";
}

public static class Mathf
{
    public static int FloorToInt(float f) => (int)MathF.Floor(f);
    public static int Max(int a, int b) => Math.Max(a, b);
}

public static class Time
{
    public static float timeScale = 1, deltaTime, unscaledDeltaTime;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in memory for this process, unlike Unity, which keeps them between
    /// sessions.
    /// </summary>
    static Dictionary<string, int> ints = new Dictionary<string, int>();
    public static void SetInt(string key, int value) => ints[key] = value;
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
}

public class WaitForSeconds
{
    public float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public class HideInInspector : Attribute { }

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop, isPlaying;

    public void Play()
    {
        isPlaying = true;
        Debug.Log("music: " + clip.name);
    }

    public void Pause() => isPlaying = false;
    public void Stop() => isPlaying = false;
    public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip.name);
}

public class Animator : Behaviour
{
    public void SetTrigger(string name) => Debug.Log($"{gameObject.name} animator: {name}");
}

public class Texture : Object { }

public class Material
{
    public Texture mainTexture;
}

public class Renderer : Component
{
    public Material material = new Material();
}

public static class Engine
{
    internal static List<Func<bool>> Ticks = new List<Func<bool>>();

    public static void Frame(float seconds)
    {
        Time.unscaledDeltaTime = seconds;
        Time.deltaTime = seconds * Time.timeScale;
        var due = Ticks.ToArray();
        foreach (var g in GameObject.All.ToArray())
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                if (b.enabled && g.activeInHierarchy)
                {
                    if (!b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                    Call(b, "Update");
                }
        foreach (var tick in due)
            if (!tick())
                Ticks.Remove(tick);
    }

    internal static void Run(MonoBehaviour owner, IEnumerator routine)
    {
        // Coroutines keep running while the owner's object is inactive and stop only once the
        // owner is destroyed, unlike Unity, which also stops them when the object is deactivated.
        if (!routine.MoveNext())
            return;
        float wait = (routine.Current as WaitForSeconds)?.seconds ?? 0;
        Ticks.Add(() =>
        {
            if (owner == null)
                return false;
            if ((wait -= Time.deltaTime) > 1e-4f)
                return true;
            Run(owner, routine);
            return false;
        });
    }

    internal static void Call(object target, string method, params object[] args)
    {
        var m = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        m?.Invoke(target, m.GetParameters().Length == 0 ? null : args);
    }
}
