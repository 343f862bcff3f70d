using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays the example's game scene, its flock left out unless asked for, on the stand-in's frame loop.
public class GameTests
{
    /// <summary>
    /// xUnit makes one instance per test, so each test starts from Engine.Reset with its own scene.
    /// </summary>
    GameScene game = new GameScene();

    public GameTests()
    {
        // No flock, so only the particles a test spawns itself exist.
        game.boids.flockSize = 0;
    }

    Particle Spawn(string name, float x, float y)
    {
        GameObject go = Object.Instantiate(name == "Matter" ? game.boids.matter : game.boids.antimatter, new Vector3(x, y), Quaternion.identity) as GameObject;
        // Copies otherwise carry a (Clone) suffix, as the explosion check shows.
        go.name = name;
        return go.GetComponent<Particle>();
    }

    static string[] Texts() => Object.FindObjectsOfType(typeof(TextMesh)).Select(t => ((TextMesh)t).text).ToArray();

    static void Near(float x, float y, Transform transform) => Assert.True(Vector3.Distance(new Vector3(x, y), transform.position) < 0.001f, transform.position.ToString());

    [Fact]
    public void StartPutsThePlayerAtTheOriginWithControlsOnAndLoopsTheBackground()
    {
        game.player.transform.position = new Vector3(40f, 40f);
        GameScene.Run(1);
        Near(0f, 0f, game.player.transform);
        Assert.True(game.player.controlsActive);
        AudioSource source = game.audio.gameObject.GetComponent<AudioSource>();
        Assert.True(source.isPlaying && source.loop && source.clip.name == "Background");
    }

    [Fact]
    public void MissingSingletonAndUnknownClipAreLogged()
    {
        StringWriter log = new StringWriter();
        Console.SetError(log);
        // Debug.LogError writes to the redirected Console.Error with the Error: prefix.
        game.audio.Play("Thunder", 1, 1, false);
        Engine.Reset();
        Assert.Null(Singleton<Main>.Instance);
        Assert.Contains("Error: There is no audio clip named Thunder", log.ToString());
        Assert.Contains("Error: An instance of Main is needed", log.ToString());
    }

    [Fact]
    public void PlayerMovesWhileControlsAreOnAndPushesOrPullsParticles()
    {
        GameScene.Run(1);
        // One unit per axis per frame: (1,1), then (2,2), two frames back to (0,0), two more to
        // (-2,-2); D with controls off leaves it there.
        GameScene.Run(1, "D", "UpArrow");
        Near(1f, 1f, game.player.transform);
        GameScene.Run(1, "RightArrow", "W");
        Near(2f, 2f, game.player.transform);
        GameScene.Run(2, "A", "DownArrow");
        GameScene.Run(2, "LeftArrow", "S");
        game.player.controlsActive = false;
        GameScene.Run(1, "D");
        Near(-2f, -2f, game.player.transform);

        game.player.controlsActive = true;
        Transform pulsar = game.player.pulsar.transform;
        // Each key is held two frames, then a keyless frame must keep its mode: the pulsar grows
        // when pushing and shrinks when pulling.
        foreach (var (key, outward) in new[] { ("Alpha2", false), ("Alpha1", true), ("Fire2", false), ("Fire1", true) })
        {
            GameScene.Run(2, key);
            float scale = pulsar.localScale.x;
            GameScene.Run(1);
            Assert.Equal(outward, pulsar.localScale.x > scale);
        }
        game.player.transform.position = new Vector3(300f, 0f);
        // Fire1, the last key held, left push mode on, so a particle 15 units to the right moves
        // away.
        Particle pushed = Spawn("Matter", 315f, 0f);
        GameScene.Run(2);
        Assert.True(pushed.rigidbody.velocity.x > 0f);
        // Pull mode from Fire2 persists after release and draws a particle 30 units to the right
        // back in.
        GameScene.Run(2, "Fire2");
        Particle pulled = Spawn("Matter", 330f, 0f);
        GameScene.Run(2);
        Assert.True(pulled.rigidbody.velocity.x < 0f);
    }

    [Fact]
    public void AttractorMovesWithWasdAndDrawsInOrPushesAwayParticles()
    {
        GameObject go = new GameObject("Attractor");
        go.transform.position = new Vector3(-300f, 0f);
        Collider trigger = go.AddComponent<Collider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(300f, 300f, 300f);
        go.AddComponent<Attractor>();
        // 0.2 per axis per frame: one frame of D and W gives (-299.8, 0.2), and two of A and S
        // give (-300.2, -0.2).
        GameScene.Run(1, "D", "W");
        Near(-299.8f, 0.2f, go.transform);
        GameScene.Run(2, "A", "S");
        Near(-300.2f, -0.2f, go.transform);
        GameScene.Run(1, "Alpha1");
        // Alpha1 draws a particle on its left in, and Alpha2 pushes one on its right away, both
        // toward positive x.
        Particle drawn = Spawn("Matter", -350f, 0f);
        GameScene.Run(2);
        Assert.True(drawn.rigidbody.velocity.x > 0f);
        GameScene.Run(1, "Alpha2");
        Particle pushed = Spawn("Matter", -250f, 0f);
        GameScene.Run(2);
        Assert.True(pushed.rigidbody.velocity.x > 0f);
    }

    [Fact]
    public void BoidControllerSpawnsTheFlockAndSteeringKeepsSpeedsWithinBounds()
    {
        game.boids.flockSize = 30;
        game.boids.minVelocity = 30f;
        game.boids.maxVelocity = 40f;
        // 2000 units off, clear of a flock within 501 of the origin, while speeds are checked.
        game.blackhole.transform.position = new Vector3(2000f, 0f);
        GameScene.Run(2);
        Object[] flock = Object.FindObjectsOfType(typeof(Particle));
        Assert.Equal(30, flock.Length);
        foreach (Particle p in flock)
        {
            Assert.Contains(p.gameObject.name, new[] { "Matter", "Antimatter" });
            Assert.Same(game.boids.transform, p.transform.parent);
            Assert.InRange(p.transform.position.magnitude, 150f, 501f);
            Assert.InRange(p.rigidbody.velocity.magnitude, 29.99f, 40.01f);
        }
    }

    [Fact]
    public void BlackholeDrawsParticlesInAndPushesThemOutWhenCloserThan12()
    {
        GameScene.Run(2);
        Assert.Equal(Vector3.zero, game.player.rigidbody.velocity);
        game.player.transform.position = new Vector3(400f, 0f);
        Particle far = Spawn("Matter", -50f, 0f);
        Particle near = Spawn("Matter", 0f, 11f);
        GameScene.Run(2);
        Assert.True(far.rigidbody.velocity.x > 0f);
        // A particle 11 units out, inside the 12 of the test's name, is pushed out along y; one 50
        // out is drawn in along x.
        Assert.True(near.rigidbody.velocity.y > 0f);
    }

    [Fact]
    public void EatingTheRightPolarityHealsAndScoresTheWrongOneHurtsExplodesAndShakes()
    {
        GameScene.Run(1);
        // Stopping the drain leaves eating as health's only change.
        game.blackhole.healthDepletionSpeed = 0f;
        game.blackhole.currentHP = 98f;
        Particle right = Spawn("Antimatter", 0f, 0f);
        // Antimatter scores 10 and lifts health from 98 to 100; the particle lasts four frames but
        // not three more.
        GameScene.Run(4);
        Assert.Equal(10f, game.main.highscore);
        Assert.Equal(100f, game.blackhole.currentHP);
        Assert.True(right.gameObject);
        GameScene.Run(3);
        Assert.False(right.gameObject);

        Vector3 view = game.camera.transform.position;
        // Matter is now the wrong kind: score 10 to 8, health 100 to 95, a shake, and an explosion
        // in matter's 0.9 grey.
        Spawn("Matter", 0f, 0f);
        GameScene.Run(1);
        Assert.Equal(8f, game.main.highscore);
        Assert.Equal(95f, game.blackhole.currentHP);
        Assert.NotEqual(view, game.camera.transform.position);
        Renderer explosion = Object.FindObjectsOfType(typeof(Renderer)).Cast<Renderer>().Single(r => r.gameObject.name == "Explosion(Clone)");
        Assert.Equal(0.9f, explosion.material.color.r);
        // Sixty frames, 1.2 seconds, restore the camera and remove the explosion.
        GameScene.Run(60);
        Assert.Equal(view, game.camera.transform.position);
        Assert.False(explosion.gameObject);

        // At x 5000 a hit still costs 5 health, but the camera stays put and the player survives.
        game.camera.transform.position = view = new Vector3(5000f, 0f, -10f);
        Spawn("Matter", 0f, 0f);
        GameScene.Run(1);
        Assert.Equal(90f, game.blackhole.currentHP);
        Assert.Equal(view, game.camera.transform.position);
        Assert.True(game.player.gameObject);
    }

    [Fact]
    public void BlackholeDrainsSwitchesPolarityScalesWithHealthAndEndsTheGame()
    {
        // 50 frames of 0.02 seconds are one second, draining health from 100 to 90.
        GameScene.Run(50);
        Assert.Equal(90f, game.blackhole.currentHP, 3);
        game.blackhole.healthDepletionSpeed = 0f;
        Material disk = game.blackhole.innerDisk.renderer.material;
        Assert.True(disk.color.r < 0.2f);
        int frames = 50;
        while (disk.color.r < 0.5f && frames++ < 1600) GameScene.Run(1);
        Assert.InRange(frames * Time.deltaTime, 10f, 31f);
        Spawn("Matter", 0f, 0f);
        GameScene.Run(1);
        Assert.Equal(10f, game.main.highscore);

        game.blackhole.currentHP = 50f;
        // Six seconds let the scale settle: half health gives about 15, and zero gives about 10
        // plus GAME OVER!.
        GameScene.Run(300);
        Assert.InRange(game.blackhole.transform.localScale.x, 15f, 15.1f);
        Assert.Empty(Texts());
        game.blackhole.currentHP = 0f;
        GameScene.Run(300);
        Assert.InRange(game.blackhole.transform.localScale.x, 10f, 10.1f);
        Assert.Contains("GAME OVER!", Texts());
    }

    [Fact]
    public void GameOverShowsItsTextsOnceStopsTheTimerEnterLoadsSplashAndEscapeQuits()
    {
        // Enter before game over loads nothing.
        GameScene.Run(1, "Return", "KeypadEnter");
        Assert.Null(Application.loadedLevelName);
        game.main.highscore = 42f;
        game.main.timePlayedThisLevel = 12.5f;
        game.blackhole.currentHP = 0f;
        // Each text appears once, and the timer gained only one frame, 12.5 plus 0.02; Survived
        // shows whole seconds.
        GameScene.Run(10);
        Assert.Equal(2f, game.overlay.intensity);
        Assert.Equal(new[] { "GAME OVER!", "Highscore: 42", "Survived: 12s" }, Texts());
        Assert.Equal(12.52f, game.main.timePlayedThisLevel, 3);
        GameScene.Run(1, "Return", "Escape");
        Assert.Equal("Splash", Application.loadedLevelName);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void CircleFollowsTheBlackholesHealth()
    {
        game.blackhole.healthDepletionSpeed = 0f;
        GameScene.Run(1);
        // Full health gives an angle near pi and the green end colour; half health gives angle 0
        // and red 0.5.
        Assert.Equal(3.14f, game.circleMaterial.GetFloat("_Angle"), 3);
        Assert.Equal(1f, game.circleMaterial.GetColor("_Color").g);
        game.blackhole.currentHP = 50f;
        GameScene.Run(1);
        Assert.Equal(0f, game.circleMaterial.GetFloat("_Angle"), 3);
        Assert.Equal(0.5f, game.circleMaterial.GetColor("_Color").r, 3);
    }

    class CountingInput : IP_Input
    {
        public int updates;

        protected override void InputUpdate()
        {
            updates++;
            OnAnyKey();
            OnAction1(true);
        }
    }

    [Fact]
    public void InputUpdatesEveryFrameUntilDisabledAndPassesEventsOnlyWithFocus()
    {
        CountingInput input = new GameObject("Input").AddComponent<CountingInput>();
        int anyKeys = 0, actions = 0;
        input.AnyKey += (sender, e) => anyKeys++;
        input.Action1 += pressed => actions++;
        // Two unfocused frames, one focused frame and two after Disable expect four updates and
        // four AnyKey events, but only the focused frame's Action1.
        input.Enable();
        GameScene.Run(2);
        input.Focus();
        GameScene.Run(1);
        input.Unfocus();
        input.Disable();
        GameScene.Run(2);
        Assert.Equal(4, input.updates);
        Assert.Equal(4, anyKeys);
        Assert.Equal(1, actions);
    }

    class StepScene : SceneBase
    {
        public List<string> steps = new List<string>();

        protected override IEnumerator EnterState_R() { steps.Add("enter"); yield return null; steps.Add("entered"); }
        protected override IEnumerator DoState_R() { steps.Add("do"); yield return new WaitForSeconds(0.1f); steps.Add("done"); }
        protected override IEnumerator ExitState_R() { steps.Add("exit"); yield return null; steps.Add("exited"); }
    }

    [Fact]
    public void SceneRunsEnterThenDoEachToItsEndAndExitRunsExit()
    {
        StepScene scene = new GameObject("Scene").AddComponent<StepScene>();
        // Runs to the first yield at once, logging enter; frame one logs entered and then reaches
        // the 0.1-second wait after do.
        scene.StartCoroutine(scene.Run());
        GameScene.Run(1);
        Assert.Equal(new[] { "enter", "entered", "do" }, scene.steps);
        // 0.1 seconds is five frames, so done is logged; Exit logs exit at once and exited in the
        // next frame.
        GameScene.Run(10);
        scene.StartCoroutine(scene.Exit());
        GameScene.Run(1);
        Assert.Equal(new[] { "enter", "entered", "do", "done", "exit", "exited" }, scene.steps);
    }
}
