// Stand-in for the Unity engine, no part of the game: objects, components and the scene hierarchy.
// The hierarchy carries positions only: a parent's rotation and scale do not reach its children.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object {
    public string name;
    internal bool destroyed;
    internal float destroyAt = float.MaxValue;

    /// <summary>
    /// Only components of objects in the scene are searched, so asking for GameObject finds nothing
    /// here, unlike Unity.
    /// </summary>
    public static Object[] FindObjectsOfType(Type type) => Engine.Live().Where(type.IsInstanceOfType).ToArray();
    public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
        GameObject source = (GameObject)original, copy = new GameObject(source.name + "(Clone)");
        // Only the template's own components are copied, not its children, unlike Unity, which
        // copies the whole hierarchy; Skip(1) passes over the Transform, as the copy made its own.
        // Fields are copied shallowly, so a list or array a script holds stays shared with the
        // template, where Unity copies serialized ones.
        foreach (Component c in source.components.Skip(1)) {
            Component clone = (Component)c.MemberwiseClone();
            clone.gameObject = copy;
            clone.awake = clone.started = false;
            copy.components.Add(clone);
        }
        copy.transform.localScale = source.transform.localScale;
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    public static void Destroy(Object obj, float t = 0f) => obj.destroyAt = Time.realtimeSinceStartup + t;

    static bool Dead(Object o) => (object)o == null || o.destroyed;
    public static implicit operator bool(Object o) => !Dead(o);
    public static bool operator ==(Object a, Object b) => Dead(a) ? Dead(b) : (object)a == b;
    public static bool operator !=(Object a, Object b) => !(a == b);
}

public class GameObject : Object {
    internal List<Component> components = new List<Component>();

    public GameObject(string name) {
        this.name = name;
        AddComponent(typeof(Transform));
        Engine.scene.Add(this);
    }

    public Transform transform => (Transform)components[0];
    public Renderer renderer => GetComponent<Renderer>();

    public Component AddComponent(Type type) {
        Component c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        if (type == typeof(TextMesh)) AddComponent(typeof(Renderer));
        return c;
    }
    public Component AddComponent(string className) => AddComponent(Type.GetType("UnityEngine." + className));
    public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

    public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
    public T GetComponentInChildren<T>() where T : Component {
        return GetComponent<T>() ?? transform.children.Select(t => t.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => (object)c != null);
    }
}

public class Component : Object {
    internal bool awake, started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public Renderer renderer => gameObject.renderer;
    public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
    public Collider collider => gameObject.GetComponent<Collider>();
}

public class MonoBehaviour : Component {
    public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Send(this, methodName));
}

public class Transform : Component {
    Transform parentTransform;
    internal List<Transform> children = new List<Transform>();
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1f, 1f, 1f);

    public Vector3 position {
        get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
        set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
    }
    public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
    public Transform parent {
        get { return parentTransform; }
        set {
            Vector3 stays = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = value;
            if (value != null) value.children.Add(this);
            position = stays;
        }
    }
}

public sealed class Coroutine {
    internal IEnumerator routine;
    internal MonoBehaviour owner;
    internal float wakeAt;
    internal Coroutine waitFor;
    internal bool done;
}

public class WaitForSeconds {
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}
