using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// The engine's state is shared, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene of the example afresh and drives it with the example's own commands.
/// </summary>
static class Play
{
    public static StringWriter Output;

    public static void Start(string scene, bool firstRun = false, params (string key, int value)[] saved)
    {
        Engine.Reset();
        if (!firstRun) PlayerPrefs.SetInt("FirtsPlay", 1);
        foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
        Output = new StringWriter();
        Console.SetOut(Output);
        Program.Load(scene);
    }

    public static void Do(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    // A timed bomb on each enemy, one at a time, kills them all.
    public static void KillAll()
    {
        foreach (GameObject enemy in Tagged("Enemy"))
            Do(FormattableString.Invariant($"spawn Bomb {enemy.transform.position.x} {enemy.transform.position.y}"));
    }

    public static bool Shown(string name) { return GameObject.Find(name) != null; }
    public static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }
    public static GameObject[] Tagged(string tag) { return GameObject.FindGameObjectsWithTag(tag); }
    public static int Health(GameObject target) { return target.GetComponent<BaseHealth>().CurrentHealth; }
    public static float Alpha(string name) { return GameObject.Find(name).GetComponent<Image>().color.a; }
}
