using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: loads MainMenu, then runs one command a line from standard input
/// (call, drag, spawn, wait, show) until the input ends or the game quits.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Load("MainMenu");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Load(string scene)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        // The first frame builds the scene at its end, the second starts it; no game time passes.
        Engine.Frame(0);
        Engine.Frame(0);
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        Console.WriteLine("> " + string.Join(" ", words));
        try
        {
            switch (words[0])
            {
                case "call": Call(words[1], words[2], words.Skip(3).Select(w => (object)int.Parse(w)).ToArray()); break;
                case "drag": Drag(words[1], new Vector3(Number(words[2]), Number(words[3]))); break;
                case "spawn": Spawn(words[1], new Vector3(Number(words[2]), Number(words[3])), words.Length > 4 ? Number(words[4]) : 0); break;
                case "wait": Engine.Run(Number(words[1])); break;
                case "show": Show(); break;
                default: Console.WriteLine("unknown command: " + words[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
        {
            Console.WriteLine("cannot read: " + line.Trim());
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine("Exception: " + e.InnerException);
        }
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    static void Call(string name, string methodName, object[] args)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("no object named " + name);
            return;
        }
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.Instance);
            if (method != null && method.GetParameters().Length == args.Length)
            {
                method.Invoke(script, args);
                Engine.Frame();
                return;
            }
        }
        Console.WriteLine("no method " + methodName + " with " + args.Length + " number(s) on " + name);
    }

    // Drags the slot to the point in ten moves, a frame each, then drops it there.
    static void Drag(string name, Vector3 to)
    {
        GameObject slot = GameObject.Find(name);
        if (slot == null || slot.GetComponent<IDragHandler>() == null)
        {
            Console.WriteLine("nothing to drag named " + name);
            return;
        }
        var pointer = new PointerEventData();
        Vector3 from = slot.transform.position;
        Input.mousePosition = from;
        slot.GetComponent<IBeginDragHandler>().OnBeginDrag(pointer);
        for (int move = 1; move <= 10; move++)
        {
            Input.mousePosition = from + (to - from) * (move / 10f);
            slot.GetComponent<IDragHandler>().OnDrag(pointer);
            Engine.Frame();
        }
        var lit = GameObject.FindGameObjectsWithTag("LightWay").Where(lane => lane.GetComponent<SpriteRenderer>().color.a > 0);
        Console.WriteLine("lane lit under the pointer: " + string.Join(", ", lit.Select(lane => lane.name).DefaultIfEmpty("none")));
        slot.GetComponent<IEndDragHandler>().OnEndDrag(pointer);
        Engine.Frame();
    }

    static void Spawn(string prefabName, Vector3 at, float angle)
    {
        if (!Scenes.Prefabs.TryGetValue(prefabName, out GameObject prefab) || Scenes.Current != "GamePlay")
        {
            Console.WriteLine("no prefab named " + prefabName);
            return;
        }
        UnityEngine.Object.Instantiate(prefab, at, Quaternion.Euler(0, 0, angle));
        Engine.Frame();
    }

    static void Show()
    {
        var shown = UnityEngine.Object.FindObjectsOfType<Image>().Select(image => image.name
            + (image.color.a < 1 ? " (alpha " + image.color.a.ToString("0.##", CultureInfo.InvariantCulture) + ")" : "")
            + (image.GetComponent<Button>() != null && !image.GetComponent<Button>().enabled ? " (locked)" : ""));
        Console.WriteLine("scene " + Scenes.Current + ", time scale " + Time.timeScale);
        Console.WriteLine("  shown: " + string.Join(", ", shown));
        Console.WriteLine("  texts: " + string.Join(", ", UnityEngine.Object.FindObjectsOfType<Text>().Select(text => text.name + " " + text.text)));
        foreach (Slider slider in UnityEngine.Object.FindObjectsOfType<Slider>())
            Console.WriteLine("  " + slider.name + " " + slider.value.ToString("0.##", CultureInfo.InvariantCulture));
        foreach (GameObject character in GameObject.FindGameObjectsWithTag("Pirates"))
            Console.WriteLine("  character " + character.name + " at " + character.transform.position);
        foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy"))
            Console.WriteLine("  enemy " + enemy.name + " health " + enemy.GetComponent<BaseHealth>().CurrentHealth + " at " + enemy.transform.position);
        foreach (Rotation item in UnityEngine.Object.FindObjectsOfType<Rotation>())
            Console.WriteLine("  " + item.name + " turned to " + item.transform.rotation.eulerAngles.z.ToString("0.#", CultureInfo.InvariantCulture) + " degrees");
        AudioSource source = AudioManager.Instance.AudioSource;
        Console.WriteLine("  music: " + (source.isPlaying ? source.clip.name : "none") + (source.mute ? ", sound muted" : ", sound on"));
    }
}
