// The host's part, as Unity's scene file and inspector would give it: every object of the game scene, with its
// components and wired fields. It holds no game rule: the scripts of src/ run on the stand-in engine of stubs/.
using System.Reflection;
using UnityEngine;

public class GameScene
{
    public Main main;
    public Mg_Audio audio;
    public Camera camera;
    public ScreenOverlay overlay;
    public Player player;
    public Blackhole blackhole;
    public BoidController boids;
    public Material circleMaterial = new Material();

    public GameScene()
    {
        Engine.Reset();
        GameObject cameraObject = new GameObject("Main Camera");
        cameraObject.transform.position = new Vector3(0f, 0f, -10f);
        camera = cameraObject.AddComponent<Camera>();
        camera.orthographicSize = 550f;
        overlay = cameraObject.AddComponent<ScreenOverlay>();
        cameraObject.AddComponent<Mg_Camera>().mainCamera = camera;

        audio = new GameObject("Mg_Audio").AddComponent<Mg_Audio>();
        audio.clips = new AudioClip[] { new AudioClip { name = "Background" } };
        main = new GameObject("Main").AddComponent<Main>();
        main.mgAudio = audio;
        main.gCamera = cameraObject;

        player = Body("Player", 200f, true).AddComponent<Player>();
        player.gameObject.AddComponent<Rigidbody>();
        player.inner = Child("inner", player);
        player.outer = Child("outer", player);
        player.pulsar = Child("pulsar", player);
        player.pulsar.AddComponent<Pulsar>();
        new GameObject("Mg_Player").AddComponent<Mg_Player>().player = player;

        GameObject explosion = Engine.Prefab(new GameObject("Explosion"));
        explosion.AddComponent<Renderer>();
        new GameObject("Mg_ParticleSystem").AddComponent<Mg_ParticleSystem>().explosion = explosion;

        blackhole = Body("Blackhole", 300f, true).AddComponent<Blackhole>();
        blackhole.transform.localScale = new Vector3(30f, 1f, 30f);
        blackhole.inner = Child("inner", blackhole);
        blackhole.outer = Child("outer", blackhole);
        blackhole.innerDisk = Child("innerDisk", blackhole);
        blackhole.innerDisk.AddComponent<Renderer>();
        blackhole.outerDisk = Child("outerDisk", blackhole);
        blackhole.outerDisk.AddComponent<Renderer>();
        blackhole.outerDisk.transform.localScale = new Vector3(30f, 30f, 1f);
        GameObject destroyer = Body("BlackholeDestroyer", 20f, true);
        destroyer.transform.parent = blackhole.transform;
        destroyer.AddComponent<BlackholeDestroyer>().goBH = blackhole.gameObject;

        boids = Body("BoidController", 1000f, false).AddComponent<BoidController>();
        boids.matter = Particle("Matter", new Color(0.9f, 0.9f, 0.9f));
        boids.antimatter = Particle("Antimatter", new Color(0.1f, 0.1f, 0.1f));

        Circle circle = new GameObject("Circle").AddComponent<Circle>();
        circle.goBlackhole = blackhole.gameObject;
        Serialize(circle, "start", new Color(1f, 0f, 0f));
        Serialize(circle, "end", new Color(0f, 1f, 0f));
        Serialize(circle, "CircleMaterial", circleMaterial);
    }

    // A box collider, deep in z since the game plays in the x-y plane.
    static GameObject Body(string name, float size, bool isTrigger)
    {
        GameObject go = new GameObject(name);
        Collider collider = go.AddComponent<Collider>();
        collider.size = new Vector3(size, size, 1000f);
        collider.isTrigger = isTrigger;
        return go;
    }

    static GameObject Child(string name, Component parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    // A particle template (prefab), kept out of the running scene for BoidController to copy.
    static GameObject Particle(string name, Color color)
    {
        GameObject go = Engine.Prefab(Body(name, 4f, false));
        go.AddComponent<Particle>();
        go.AddComponent<Rigidbody>();
        go.AddComponent<Renderer>().sharedMaterial = new Material { color = color };
        return go;
    }

    // Unity's serializer sets a private [SerializeField] field from the scene file.
    static void Serialize(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    // Holds the keys (KeyCode names, or the buttons Fire1 and Fire2) down for that many frames, or until the
    // game quits or loads another level.
    public static void Run(int frames, params string[] keys)
    {
        Input.held.Clear();
        Input.held.UnionWith(keys);
        for (int i = 0; i < frames && !Application.quitRequested && Application.loadedLevelName == null; i++)
        {
            Engine.Frame();
        }
    }
}
