using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene the way the start does, from a clean engine and with the game's static fields as they were when
/// the program began.
/// </summary>
public static class Play
{
    static readonly List<(FieldInfo field, object value)> statics = typeof(StateManager).Assembly.GetTypes()
        .Where(t => !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToList();

    public static Player Open(string scene, params (string key, int value)[] prefs)
    {
        Engine.Reset();
        foreach (var (field, value) in statics) field.SetValue(null, value);
        Scenes.Install();
        foreach (var (key, value) in prefs) PlayerPrefs.SetInt(key, value);
        Engine.OpenScene(scene);
        Engine.Step();
        var player = new Player();
        player.Changes();
        return player;
    }

    /// <summary>
    /// Starts level 1-16 as the menu would leave it (level, weapon picks, difficulty saved; the "Aim" setting at 1),
    /// in the scene the stage button names for it. The scene is built and awake; its first frame has not run yet.
    /// </summary>
    public static Player Level(int level, int primary = 1, int secondary = 1)
    {
        string scene = level == 16 ? "1" : ((level - 1) % 4 + 1).ToString();
        var player = Open("MainMenu");
        PlayerPrefs.SetInt("LevelSelected", level);
        PlayerPrefs.SetInt("WeaponSelectedIndex", primary);
        PlayerPrefs.SetInt("SWeaponSelectedIndex", secondary);
        PlayerPrefs.SetFloat("Aim", 1f);
        Engine.OpenScene(scene);
        player.Changes();
        return player;
    }

    /// <summary>Waits out the loading screen and presses Next through every cutscene line.</summary>
    public static void SkipCutscene(Player player)
    {
        player.Do("wait 3.5");
        while (Play.Shown("DialoguePanel"))
        {
            while (!Play.Shown("NextButton")) player.Do("wait 0.5");
            player.Do("press DialogueHandling.NextButton");
        }
        player.Do("wait 0.5");
    }

    public static GameObject Find(string name) => Engine.Objects.First(g => g != null && g.name == name);

    public static string Text(string name) => Find(name).GetComponent<Text>().text;

    public static bool Shown(string name) => Find(name).activeInHierarchy;
}
