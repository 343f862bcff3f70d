// Stand-in for the Unity engine, no part of the game: the built-in components and resources that the scripts use.
// Nothing is drawn or sounds: renderers, cameras and audio sources only keep the state that the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public class Rigidbody : Component {
    public Vector3 velocity;
}

// A box of its own size around its object's position.
public class Collider : Component {
    public bool isTrigger;
    public Vector3 size = new Vector3(1f, 1f, 1f);
    /// <summary>
    /// Unlike Unity, the object's scale does not enlarge this box, so a scaled object keeps the
    /// collider size set here.
    /// </summary>
    public Bounds bounds => new Bounds(transform.position, size);
}

// A unit mesh scaled by its object's localScale.
public class Renderer : Component {
    public Material sharedMaterial;
    bool instanced;
    public Material material {
        get {
            if (!instanced) sharedMaterial = sharedMaterial == null ? new Material() : new Material(sharedMaterial);
            instanced = true;
            return sharedMaterial;
        }
    }
    public Bounds bounds => new Bounds(transform.position, transform.localScale);
}

public class Material : Object {
    Dictionary<string, float> floats = new Dictionary<string, float>();
    Dictionary<string, Color> colors = new Dictionary<string, Color>();

    public Material() { }
    public Material(Material source) {
        floats = new Dictionary<string, float>(source.floats);
        colors = new Dictionary<string, Color>(source.colors);
    }

    public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
    public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
    public float GetFloat(string propertyName) => floats.GetValueOrDefault(propertyName);
    public void SetColor(string propertyName, Color value) => colors[propertyName] = value;
    public Color GetColor(string propertyName) => colors.GetValueOrDefault(propertyName);
}

// An orthographic camera looking along +z, orthographicSize half the view's height.
public class Camera : Component {
    public float orthographicSize = 5f;
    /// <summary>
    /// Gives the first camera in the scene, unlike Unity, which looks for a camera tagged
    /// MainCamera.
    /// </summary>
    public static Camera main => (Camera)Object.FindObjectOfType(typeof(Camera));

    internal float halfWidth => orthographicSize * Screen.width / Screen.height;

    public Vector3 ScreenToWorldPoint(Vector3 position) {
        return transform.position + new Vector3((position.x / Screen.width * 2f - 1f) * halfWidth,
            (position.y / Screen.height * 2f - 1f) * orthographicSize, position.z);
    }
}

public static class GeometryUtility {
    public static Plane[] CalculateFrustumPlanes(Camera camera) {
        Vector3 c = camera.transform.position;
        float w = camera.halfWidth, h = camera.orthographicSize;
        // Near and far planes sit at 0.3 and 1000, Unity's default clip distances, since this
        // camera has no clip distances of its own.
        return new Plane[] {
            new Plane(new Vector3(1f, 0f, 0f), c - new Vector3(w, 0f, 0f)),
            new Plane(new Vector3(-1f, 0f, 0f), c + new Vector3(w, 0f, 0f)),
            new Plane(new Vector3(0f, 1f, 0f), c - new Vector3(0f, h, 0f)),
            new Plane(new Vector3(0f, -1f, 0f), c + new Vector3(0f, h, 0f)),
            new Plane(new Vector3(0f, 0f, 1f), c + new Vector3(0f, 0f, 0.3f)),
            new Plane(new Vector3(0f, 0f, -1f), c + new Vector3(0f, 0f, 1000f)) };
    }

    // A box is seen unless it lies wholly on the outer side of one plane.
    public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) {
        foreach (Plane p in planes) {
            Vector3 n = p.normal, e = bounds.extents, c = bounds.center;
            if (n.x * c.x + n.y * c.y + n.z * c.z + p.distance + Mathf.Abs(n.x) * e.x + Mathf.Abs(n.y) * e.y + Mathf.Abs(n.z) * e.z < 0f)
                return false;
        }
        return true;
    }
}

public struct Plane {
    public Vector3 normal;
    public float distance;
    public Plane(Vector3 inNormal, Vector3 inPoint) {
        normal = inNormal;
        distance = -(normal.x * inPoint.x + normal.y * inPoint.y + normal.z * inPoint.z);
    }
}

public struct Bounds {
    public Vector3 center, size;
    public Bounds(Vector3 center, Vector3 size) => (this.center, this.size) = (center, size);
    public Vector3 extents => size * 0.5f;

    public bool Intersects(Bounds other) {
        Vector3 d = center - other.center, e = extents + other.extents;
        return Mathf.Abs(d.x) <= e.x && Mathf.Abs(d.y) <= e.y && Mathf.Abs(d.z) <= e.z;
    }
}

public class TextMesh : Component {
    public Font font;
    public int fontSize;
    public string text;
}

public class Font : Object {
    public Material material = new Material();
}

public static class Resources {
    public static Object GetBuiltinResource(Type type, string path) {
        Object resource = (Object)Activator.CreateInstance(type);
        resource.name = path;
        return resource;
    }
}

public class AudioClip : Object { }

public class AudioSource : Component {
    public AudioClip clip;
    public float volume = 1f, pitch = 1f;
    public bool loop;
    public bool isPlaying { get; private set; }
    /// <summary>
    /// Play only raises isPlaying and nothing lowers it, whereas in Unity it goes back to false
    /// when a clip that does not loop ends.
    /// </summary>
    public void Play() => isPlaying = true;
}
