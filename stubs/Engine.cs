// Stand-in for the Unity engine, no part of the game: the frame loop that Unity runs for the scripts.
// The host (example/ or a test) builds the scene with new GameObject(...), then calls Engine.Frame() once a frame.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine {
    internal static List<GameObject> scene = new List<GameObject>();
    static List<Coroutine> coroutines = new List<Coroutine>();
    static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

    // A new, empty scene at time 0 with no key held.
    public static void Reset() {
        Clear();
        Time.realtimeSinceStartup = 0f;
        Time.frameCount = 0;
        Input.held.Clear();
        Application.quitRequested = false;
        Application.loadedLevelName = null;
    }

    // A template (prefab): kept out of the running scene, for Instantiate to copy.
    public static GameObject Prefab(GameObject go) {
        scene.Remove(go);
        return go;
    }

    public static void Frame() {
        Time.frameCount++;
        Component[] all = Live();
        foreach (Component c in all) if (!c.awake) { c.awake = true; Send(c, "Awake"); }
        foreach (Component c in all) if (!c.started) { c.started = true; Send(c, "Start"); }
        foreach (Component c in all) Send(c, "Update");
        foreach (Coroutine co in coroutines.ToArray()) {
            if (co.owner.destroyed) coroutines.Remove(co);
            else if (co.wakeAt <= Time.realtimeSinceStartup && (co.waitFor == null || co.waitFor.done)) Step(co);
        }
        foreach (Component c in all) Send(c, "LateUpdate");
        Physics();
        foreach (GameObject go in scene.ToArray()) {
            if (go.destroyAt <= Time.realtimeSinceStartup) {
                go.transform.parent = null;
                Kill(go);
            }
        }
        Time.realtimeSinceStartup += Time.deltaTime;
    }

    internal static Component[] Live() => scene.SelectMany(g => g.components).ToArray();

    internal static void Clear() {
        foreach (GameObject go in scene.ToArray()) Kill(go);
        coroutines.Clear();
        contacts.Clear();
    }

    static void Kill(GameObject go) {
        go.destroyed = true;
        scene.Remove(go);
        foreach (Component c in go.components) c.destroyed = true;
        foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
    }

    // Calls a script's method by name, private or public, as Unity sends its messages.
    internal static object Send(Component c, string method, params object[] args) {
        MethodInfo m = c.destroyed ? null : c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        return m == null ? null : m.Invoke(c, args);
    }

    // A coroutine runs to its first yield at once, then on from the frame loop; one that it starts and
    // yields stands before it in the list, so that it goes on in the frame in which that one ends.
    internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
        Coroutine co = new Coroutine { routine = routine, owner = owner };
        Step(co);
        if (!co.done) coroutines.Add(co);
        return co;
    }

    static void Step(Coroutine co) {
        if (!co.routine.MoveNext()) {
            co.done = true;
            coroutines.Remove(co);
            return;
        }
        WaitForSeconds wait = co.routine.Current as WaitForSeconds;
        co.wakeAt = wait == null ? 0f : Time.realtimeSinceStartup + wait.seconds;
        co.waitFor = co.routine.Current as Coroutine;
    }

    // Rigidbodies move by their velocity; overlapping colliders, one a trigger and one with a Rigidbody, get
    // OnTriggerEnter, then OnTriggerStay each frame, then OnTriggerExit, on the behaviours of both objects.
    static void Physics() {
        Component[] all = Live();
        foreach (Rigidbody body in all.OfType<Rigidbody>()) body.transform.position += body.velocity * Time.deltaTime;
        Collider[] colliders = all.OfType<Collider>().ToArray();
        HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < colliders.Length; i++) {
            for (int j = i + 1; j < colliders.Length; j++) {
                Collider a = colliders[i], b = colliders[j];
                if ((a.isTrigger || b.isTrigger) && (a.rigidbody != null || b.rigidbody != null) && a.bounds.Intersects(b.bounds))
                    touching.Add((a, b));
            }
        }
        foreach (var pair in touching) Touch(pair, contacts.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
        foreach (var pair in contacts) if (!touching.Contains(pair)) Touch(pair, "OnTriggerExit");
        contacts = touching;
    }

    static void Touch((Collider a, Collider b) pair, string message) {
        foreach (Component c in pair.a.gameObject.components.ToArray()) Send(c, message, pair.b);
        foreach (Component c in pair.b.gameObject.components.ToArray()) Send(c, message, pair.a);
    }
}
