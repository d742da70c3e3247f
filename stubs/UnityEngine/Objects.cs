// Stand-in for the Unity engine: objects, scripts and the frame, only as far as src/ and play/ use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var map = new Dictionary<object, object>();
        // Only public instance fields are copied, and by reference, so arrays are shared with the
        // original; Unity copies serialized fields, private ones marked SerializeField too, and
        // gives the copy its own arrays.
        var copy = Copy(original, null, map);
        foreach (var c in map.Values.OfType<Component>())
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.GetValue(c) is Object v && map.TryGetValue(v, out var own)) f.SetValue(c, own);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy.Place();
    }

    static GameObject Copy(GameObject original, Transform parent, Dictionary<object, object> map)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.SetParent(parent, false);
        map[original] = copy;
        foreach (var c in original.components)
        {
            var own = c is Transform ? copy.transform : copy.AddComponent(c.GetType());
            foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) f.SetValue(own, f.GetValue(c));
            map[c] = own;
        }
        foreach (var child in original.transform.children) Copy(child.gameObject, copy.transform, map);
        return copy;
    }

    /// <summary>
    /// Destroy only takes the object out of the scene once due; unlike in Unity, references to it
    /// never compare equal to null.
    /// </summary>
    public static void Destroy(GameObject obj, float t = 0) => GameObject.doomed.Add((obj, Time.now + t));

    public static T FindObjectOfType<T>() => GameObject.scene.SelectMany(g => g.components).OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    public static readonly List<GameObject> scene = new();
    internal static readonly List<(GameObject g, double due)> doomed = new();
    internal static readonly List<(MonoBehaviour b, IEnumerator e, double due)> routines = new();
    public readonly List<Component> components = new();
    public string tag = "Untagged";
    internal bool live;
    bool started;

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
    }

    public Transform transform => (Transform)components[0];
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        var c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    /// <summary>
    /// A message no script receives is dropped silently; Unity logs an error by default.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (var c in components.OfType<MonoBehaviour>())
            if (c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance) is MethodInfo m)
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
    }

    // Puts the object and its children in the scene, or takes them out.
    public GameObject Place(bool live = true)
    {
        if (this.live = live) scene.Add(this);
        else scene.Remove(this);
        foreach (var child in transform.children) child.gameObject.Place(live);
        return this;
    }

    // One frame, as the engine runs it; play/ calls it.
    public static void Frame()
    {
        var objects = scene.ToArray();
        foreach (var g in objects.Where(g => g.live && !g.started))
        {
            g.started = true;
            g.SendMessage("Start");
        }
        foreach (var g in objects.Where(g => g.live)) g.SendMessage("Update");
        foreach (var r in routines.ToArray().Where(r => r.due <= Time.now + 1e-4))
            if (routines.Remove(r) && r.b.gameObject.live) r.b.StartCoroutine(r.e);
        // No gravity is applied, though a Unity Rigidbody uses gravity by default.
        foreach (var rb in scene.SelectMany(g => g.components).OfType<Rigidbody>())
        {
            rb.transform.position += rb.velocity * Time.deltaTime;
            var turn = rb.angularVelocity * Time.deltaTime;
            if (turn.magnitude > 0) rb.transform.rotation = Quaternion.AngleAxis(turn.magnitude * 180 / MathF.PI, turn) * rb.transform.rotation;
        }
        foreach (var d in doomed.ToArray().Where(d => d.due <= Time.now + 1e-4))
            if (doomed.Remove(d)) d.g.Place(false);
        Time.frameCount++;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) GameObject.routines.Add((this, routine, Time.now + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
    }
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    internal readonly List<Transform> children = new();
    public Transform parent { get; private set; }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers);

    /// <summary>
    /// worldPositionStays is ignored and local values are kept, which Unity does only when it is
    /// false.
    /// </summary>
    public void SetParent(Transform p, bool worldPositionStays)
    {
        parent?.children.Remove(this);
        parent = p;
        p?.children.Add(this);
    }
}

public class Camera : Component
{
    public static Camera main => GameObject.scene.Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
}

public class AudioSource : Component
{
    public void Play() => Console.WriteLine("sound " + gameObject.name);
}

public class Animator : Component
{
    public void Play(string stateName) => Console.WriteLine("animation " + stateName);
}

public enum ForceMode { Impulse }

public class Rigidbody : Component
{
    public Vector3 velocity, angularVelocity;
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    public void AddTorque(Vector3 torque) => angularVelocity += torque;
}

public class Collider : Component { }

// The ground is the plane y = 0; there is no other collision.
public class CharacterController : Collider
{
    public bool isGrounded;

    public void Move(Vector3 motion)
    {
        var p = transform.position + motion;
        isGrounded = p.y <= 0;
        if (isGrounded) p.y = 0;
        transform.position = p;
    }
}

public class Collision { public GameObject gameObject; }
public class ControllerColliderHit { public GameObject gameObject; }

public static class Time
{
    public static float deltaTime => 1 / 60f;
    public static int frameCount;
    internal static double now => frameCount / 60.0;
}

public enum KeyCode { LeftShift }

// Holds what play/ sets for the current frame.
public static class Input
{
    public static readonly HashSet<object> down = new();
    public static readonly Dictionary<string, float> axes = new();
    /// <summary>
    /// True on every frame the button stays in down, not just the first as in Unity.
    /// </summary>
    public static bool GetMouseButtonDown(int button) => down.Contains(button);
    public static bool GetKey(KeyCode key) => down.Contains(key);
    public static bool GetButton(string buttonName) => down.Contains(buttonName);
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
    public static bool visible = true;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class RequireComponent : Attribute
{
    /// <summary>
    /// The type is ignored; Unity adds the required component along with the script.
    /// </summary>
    public RequireComponent(Type type) { }
}

public class HideInInspector : Attribute { }
