using System;
using UnityEngine;

/// <summary>
/// The start: plays the engine's part. It builds the requested scene in code (MainMenu unless a scene is named on
/// the command line), runs the loop, reads a player's input lines from stdin and prints what changed.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Install();
        var player = new Player();
        var input = Console.ReadLine();
        // The pref lines that come before any other line are settings already saved on the device: they apply
        // before the first scene opens.
        for (; input != null && input.TrimStart().StartsWith("pref "); input = Console.ReadLine()) Play(player, input);
        Engine.OpenScene(args.Length > 0 ? args[0] : "MainMenu");
        Engine.Step();
        foreach (var line in player.Changes()) Console.WriteLine(line);
        for (; input != null; input = Console.ReadLine()) Play(player, input);
    }

    static void Play(Player player, string input)
    {
        Console.WriteLine("> " + input);
        try
        {
            foreach (var line in player.Do(input)) Console.WriteLine("  " + line);
        }
        catch (ArgumentException e)
        {
            Console.WriteLine("  ! " + e.Message);
        }
    }
}
