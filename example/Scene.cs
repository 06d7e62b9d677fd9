// The start: does the engine's part for the level scene, and takes typed lines as button presses.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scene
{
    public static GameManager manager;
    public static Save_score saves;

    public static void Load()
    {
        // Save_score and an AudioSource share one GameObject, so its audio property finds that
        // source; the manager gets saves linked before any of its own code runs.
        var holder = new GameObject();
        holder.AddComponent<AudioSource>();
        saves = holder.AddComponent<Save_score>();
        manager = new GameObject().AddComponent<GameManager>();
        manager.saves = saves;
        // Every public GameObject field of GameManager gets its own new object, and objects start
        // active, so all panels show until the scripts hide some.
        foreach (var panel in Panels())
            panel.SetValue(manager, new GameObject());
        Application.loadedLevelName = "level";
        // Awake runs on both scripts before Start runs on either, with saves ahead of manager each
        // time; only non-public instance methods are found, and a missing one is skipped.
        foreach (var name in new[] { "Awake", "Start" })
            foreach (MonoBehaviour script in new MonoBehaviour[] { saves, manager })
                script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(script, null);
    }

    /// <summary>
    /// A number such as "1.75" passes that many seconds of frames; "current_lvl=15" sets a public
    /// field, converted to its type; a bare name such as "next_fun" calls a public parameterless
    /// method. saves is searched before manager, and a line matching nothing does nothing.
    /// </summary>
    public static void Send(string line)
    {
        if (float.TryParse(line, CultureInfo.InvariantCulture, out var seconds))
        {
            MonoBehaviour.PassFrames(seconds);
            return;
        }
        var parts = line.Split('=');
        foreach (MonoBehaviour script in new MonoBehaviour[] { saves, manager })
        {
            var field = script.GetType().GetField(parts[0]);
            if (parts.Length == 2 && field != null)
            {
                field.SetValue(script, Convert.ChangeType(parts[1], field.FieldType));
                return;
            }
            var method = script.GetType().GetMethod(line, Type.EmptyTypes);
            if (method != null)
            {
                method.Invoke(script, null);
                return;
            }
        }
    }

    static FieldInfo[] Panels()
    {
        return typeof(GameManager).GetFields().Where(field => field.FieldType == typeof(GameObject)).ToArray();
    }

    public static string Shown()
    {
        // Names of the active panels, space separated; empty when none is shown.
        return string.Join(" ", Panels().Where(panel => ((GameObject)panel.GetValue(manager)).activeSelf).Select(panel => panel.Name));
    }

    public static void Main()
    {
        Load();
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Send(line);
            Console.WriteLine($"shown: {Shown()}; scene: {Application.loadedLevelName}; current_lvl {saves.current_lvl}, "
                + $"lvl_num {saves.lvl_num}, stars {saves.stars}, mute {saves.mute}");
        }
    }
}
