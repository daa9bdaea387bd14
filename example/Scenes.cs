/*
 * Install gives the engine the scene list and Compose as its builder. Compose maps Loading and
 * MainMenu to their menu builders, builds LevelSelection as the main menu too, and builds any
 * other name as a level.
 */
using UnityEngine;

/// <summary>
/// The build's scene list, and which builder composes each scene.
/// </summary>
public static class Scenes
{
    public static readonly string[] BuildList = { "Loading", "MainMenu", "LevelSelection", "1", "2", "3", "4" };

    public static void Install()
    {
        Engine.BuildScenes = BuildList;
        Engine.SceneBuilder = Compose;
    }

    static void Compose(string name)
    {
        switch (name)
        {
            case "Loading": MenuScene.Loading(); break;
            case "MainMenu": MenuScene.MainMenu(); break;
            case "LevelSelection": MenuScene.MainMenu(); break;
            default: LevelScene.Build(name); break;
        }
    }
}
