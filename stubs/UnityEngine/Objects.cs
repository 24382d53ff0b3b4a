// Stand-in for the Unity engine: the objects, components and transforms that the scripts in src/ use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name;

    public static void Destroy(Object obj, float t = 0) => Engine.doomed.Add((obj as GameObject, Time.time + t));

    // Copies the GameObject with its children and components; references into it point into the copy.
    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
    {
        Dictionary<object, object> map = new();
        var copy = Copy(original as GameObject ?? (original as Component).gameObject, map);
        foreach (var c in map.Values)
            foreach (var f in c.GetType().GetFields(Engine.members))
                if (f.GetValue(c) is object v && map.TryGetValue(v, out var to)) f.SetValue(c, to);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return (T)map[original];
    }

    static GameObject Copy(GameObject g, Dictionary<object, object> map)
    {
        // The copy keeps the original name and is always active, unlike Unity, which appends
        // "(Clone)" and copies the active state.
        var n = new GameObject(g.name) { tag = g.tag };
        map[g] = n;
        map[g.transform] = n.transform;
        n.transform.localPosition = g.transform.localPosition;
        n.transform.localRotation = g.transform.localRotation;
        foreach (var c in g.components)
            if (c is not Transform)
            {
                var k = (Component)c.MemberwiseClone();
                k.gameObject = n;
                n.components.Add(k);
                map[c] = k;
            }
        foreach (Transform child in g.transform) Copy(child.gameObject, map).transform.SetParent(n.transform);
        return n;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform;
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string value) => tag == value;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component, IEnumerable
{
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Transform parent;
    List<Transform> children = new();

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : parent.rotation.Inverse() * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : parent.rotation.Inverse() * value;
    }

    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public Vector3 right => rotation * new Vector3(1, 0, 0);

    /// <summary>
    /// Keeps localPosition, so the world position moves, and the old parent still lists the child;
    /// Unity's SetParent keeps world position by default and detaches from the old parent.
    /// </summary>
    public void SetParent(Transform p)
    {
        parent = p;
        p.children.Add(this);
    }

    public IEnumerator GetEnumerator() => children.GetEnumerator();
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour
{
    public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
}

public class ScriptableObject : Object { }
public class Texture2D : Object { }
public class Canvas : Behaviour { }

public class Rigidbody : Component
{
    public Vector3 linearVelocity;
    public bool useGravity = true;

    /// <summary>
    /// The mode is ignored and the force goes straight into velocity, which matches Unity's Impulse
    /// only at Unity's default mass of 1.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode) => linearVelocity += force;
}

public enum ForceMode { Impulse }

public class BoxCollider : Component { public Vector3 size; }

public record Collision(GameObject gameObject);

public record WaitForSeconds(float seconds);
