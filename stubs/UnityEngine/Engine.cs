// Stand-in for the Unity engine: time, input, and the frame loop with its physics step.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Time { public static float time; }

public enum CursorLockMode { None, Locked }

public static class Cursor { public static CursorLockMode lockState; }

public enum KeyCode { Space, LeftShift, Y }

// Answers from what the start hands in for this frame.
public static class Input
{
    static HashSet<string> held = new(), before = held;
    static Dictionary<string, float> axes = new();

    public static void Set(IEnumerable<string> buttons, Dictionary<string, float> values) => (before, held, axes) = (held, new(buttons), values);

    /// <summary>
    /// Returns the value handed in unchanged, unlike Unity, which smooths keyboard and joystick
    /// axes over time.
    /// </summary>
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
    internal const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    const float step = 0.02f;
    public static List<GameObject> objects = new();
    internal static List<(GameObject, float)> doomed = new();
    static List<(IEnumerator, float)> routines = new();
    static HashSet<Component> started = new();
    static HashSet<(BoxCollider, BoxCollider)> contacts = new();

    public static void Reset()
    {
        objects.Clear();
        doomed.Clear();
        routines.Clear();
        contacts.Clear();
        started.Clear();
        Time.time = 0;
        Cursor.lockState = CursorLockMode.None;
        Input.Set(new string[0], new());
    }

    /// <summary>
    /// Every frame is exactly 0.02 s with one FixedUpdate, whereas Unity runs FixedUpdate zero or
    /// more times per frame, depending on elapsed time.
    /// </summary>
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

    static void Send(Component c, string message, params object[] args)
    {
        if (c.gameObject.activeSelf) c.GetType().GetMethod(message, members)?.Invoke(c, args);
    }

    /// <summary>
    /// Boxes are axis-aligned and ignore rotation, and only a downward fall onto a box without a
    /// Rigidbody is pushed back; Unity resolves overlaps in every direction and also sends
    /// OnCollisionExit, which never comes here.
    /// </summary>
    static void Physics()
    {
        List<BoxCollider> boxes = new();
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
        HashSet<(BoxCollider, BoxCollider)> now = new();
        for (int i = 0; i < boxes.Count; i++)
            for (int j = i + 1; j < boxes.Count; j++)
            {
                BoxCollider a = boxes[i], b = boxes[j];
                if (a.GetComponent<Rigidbody>() == null && b.GetComponent<Rigidbody>() == null || !Touching(a, b)) continue;
                Land(a, b);
                Land(b, a);
                string message = contacts.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
                now.Add((a, b));
                foreach (var c in a.gameObject.components) Send(c, message, new Collision(b.gameObject));
                foreach (var c in b.gameObject.components) Send(c, message, new Collision(a.gameObject));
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
