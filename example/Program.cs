// Plays the game on the stand-in engine (stubs/): builds the game scene, then reads lines "FRAMES KEY..." from
// standard input, holds those keys down for FRAMES frames, and prints a line of what the screen would show.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

GameScene game = new GameScene();
string line;
while (!Application.quitRequested && Application.loadedLevelName == null && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int frames = 0;
    if (words.Length > 0 && !int.TryParse(words[0], out frames))
    {
        Console.Error.WriteLine("Not a line FRAMES KEY...: " + line);
        continue;
    }
    GameScene.Run(frames, words.Skip(1).Where(IsKey).ToArray());
    string texts = string.Join(" ", Object.FindObjectsOfType(typeof(TextMesh)).Select(t => "\"" + ((TextMesh)t).text + "\""));
    Console.WriteLine($"frame {Time.frameCount} survived {game.main.timePlayedThisLevel:F2}s player {game.player.transform.position}"
        + $" blackhole hp {game.blackhole.currentHP:F1} scale {game.blackhole.transform.localScale.x:F1} highscore {game.main.highscore}"
        + $" matter {Count("Matter")} antimatter {Count("Antimatter")} camera {game.camera.transform.position}"
        + $" overlay {game.overlay.intensity} texts {texts}");
}
if (Application.quitRequested) Console.WriteLine("Application.Quit");
if (Application.loadedLevelName != null) Console.WriteLine("Loaded level " + Application.loadedLevelName + " (no such scene here)");

static bool IsKey(string key)
{
    if (Enum.IsDefined(typeof(KeyCode), key) || key == "Fire1" || key == "Fire2") return true;
    Console.Error.WriteLine("Not a key: " + key);
    return false;
}

static int Count(string name)
{
    return Object.FindObjectsOfType(typeof(Particle)).Count(p => ((Particle)p).gameObject.name == name);
}
