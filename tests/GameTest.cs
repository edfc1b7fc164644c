using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, as Unity's is: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game from the host, as `dotnet run --project example` does, and plays commands.</summary>
public abstract class GameTest
{
    protected readonly StringWriter output = new StringWriter();
    protected readonly Host host;

    protected GameTest()
    {
        Console.SetOut(output);
        host = new Host();
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            host.Run(command);
        }
    }

    /// <summary>A throw up and to the right from the hoop the ball sits in, ending on the newest object with the tag.</summary>
    protected void Land(string tag)
    {
        Run("press 540 900", "move 440 600", "release", "hit " + tag);
    }

    /// <summary>Bonus hoops come at random: lands in plain hoops until one with the tag is spawned.</summary>
    protected void LandUntilAHoopShows(string tag)
    {
        for (int i = 0; i < 300 && Find(tag) == null; i++)
        {
            Land("Bowl");
        }
    }

    /// <summary>The newest active object of that name, or null when none shows.</summary>
    protected static GameObject Find(string name)
    {
        return Engine.Scene.LastOrDefault(o => o.name == name);
    }

    protected static bool Shown(params string[] names)
    {
        return names.All(name => Find(name) != null);
    }

    protected static string TextOf(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }
}
