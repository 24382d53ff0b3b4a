// Stand-in for the Unity engine: time, input, and the frame loop with its physics step.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Time
{
    public static float time;
}

public enum CursorLockMode { None, Locked }

public static class Cursor
{
    public static CursorLockMode lockState;
}

public enum KeyCode { Space, LeftShift, Y }

// Answers from what the start hands in for this frame; a Down is true only in the first frame held.
public static class Input
{
    static HashSet<string> held = new HashSet<string>(), before = held;
    static Dictionary<string, float> axes = new Dictionary<string, float>();

    public static void Set(IEnumerable<string> buttons, Dictionary<string, float> values)
    {
        before = held;
        held = new HashSet<string>(buttons);
        axes = values;
    }

    public static float GetAxis(string name) => axes.GetValueOrDefault(name);
    public static float GetAxisRaw(string name) => GetAxis(name);
    public static bool GetKey(KeyCode key) => GetButton(key.ToString());
    public static bool GetKeyDown(KeyCode key) => GetButtonDown(key.ToString());
    public static bool GetButton(string name) => held.Contains(name);
    public static bool GetButtonDown(string name) => held.Contains(name) && !before.Contains(name);
}

// The engine's part: the scene, and one frame of 0.02 s in Unity's order.
public static class Engine
{
    internal const BindingFlags fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    const float step = 0.02f;
    public static List<GameObject> objects = new List<GameObject>();
    internal static List<(GameObject, float)> doomed = new List<(GameObject, float)>();
    static List<(IEnumerator, float)> routines = new List<(IEnumerator, float)>();
    static HashSet<Component> started = new HashSet<Component>();
    static HashSet<(BoxCollider, BoxCollider)> contacts = new HashSet<(BoxCollider, BoxCollider)>();

    public static void Reset()
    {
        objects.Clear();
        doomed.Clear();
        routines.Clear();
        contacts.Clear();
        Time.time = 0;
        Cursor.lockState = CursorLockMode.None;
        Input.Set(new string[0], new Dictionary<string, float>());
    }

    public static void Frame()
    {
        Time.time += step;
        var live = objects.SelectMany(g => g.components).ToList();
        foreach (var c in live)
            if (c.gameObject.activeSelf && started.Add(c)) Send(c, "Start");
        foreach (var c in live) Send(c, "FixedUpdate");
        Physics();
        foreach (var c in live) Send(c, "Update");
        foreach (var r in routines.ToList())
            if (r.Item2 <= Time.time && routines.Remove(r)) Run(r.Item1);
        foreach (var d in doomed.ToList())
            if (d.Item2 <= Time.time && doomed.Remove(d)) Remove(d.Item1);
    }

    internal static void Run(IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((routine, Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
    }

    static void Remove(GameObject g)
    {
        objects.Remove(g);
        foreach (Transform child in g.transform) Remove(child.gameObject);
    }

    // Messages are found by name, private or public; an inactive GameObject gets none.
    static void Send(Component c, string message, params object[] args)
    {
        if (c.gameObject.activeSelf) c.GetType().GetMethod(message, fields)?.Invoke(c, args);
    }

    static void Physics()
    {
        var boxes = new List<BoxCollider>();
        foreach (var g in objects.Where(g => g.activeSelf))
        {
            var rb = g.GetComponent<Rigidbody>();
            if (rb != null)
            {
                if (rb.useGravity) rb.linearVelocity.y -= 9.81f * step;
                g.transform.position += rb.linearVelocity * step;
            }
            if (g.GetComponent<BoxCollider>() is BoxCollider box) boxes.Add(box);
        }
        var now = new HashSet<(BoxCollider, BoxCollider)>();
        for (int i = 0; i < boxes.Count; i++)
            for (int j = i + 1; j < boxes.Count; j++)
            {
                BoxCollider a = boxes[i], b = boxes[j];
                if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null || !Touching(a, b)) continue;
                Land(a, b);
                Land(b, a);
                string message = contacts.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
                now.Add((a, b));
                foreach (var c in a.gameObject.components.ToList()) Send(c, message, new Collision { gameObject = b.gameObject });
                foreach (var c in b.gameObject.components.ToList()) Send(c, message, new Collision { gameObject = a.gameObject });
            }
        contacts = now;
    }

    static bool Touching(BoxCollider a, BoxCollider b)
    {
        Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
        return System.Math.Abs(d.x) <= s.x && System.Math.Abs(d.y) <= s.y && System.Math.Abs(d.z) <= s.z;
    }

    // A rigidbody that comes down onto a collider with no rigidbody (the ground) stops on its top.
    static void Land(BoxCollider mover, BoxCollider ground)
    {
        var rb = mover.GetComponent<Rigidbody>();
        var p = mover.transform.position;
        float top = ground.transform.position.y + ground.size.y / 2;
        if (rb == null || ground.GetComponent<Rigidbody>() != null || rb.linearVelocity.y > 0 || p.y <= top) return;
        mover.transform.position = new Vector3(p.x, top + mover.size.y / 2, p.z);
        rb.linearVelocity.y = 0;
    }
}
