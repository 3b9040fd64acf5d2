using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the host, as a player types, on fresh saved settings; each call gives
/// back what the host printed.
/// </summary>
public abstract class Play : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefs);
    }

    protected string Start()
    {
        Program.Start(prefs);
        return Take();
    }

    protected string Do(string command)
    {
        Program.Do(command);
        return Take();
    }

    /// <summary>Starts and opens the first level.</summary>
    protected string Game()
    {
        Start();
        return Do("tap Level(Clone)");
    }

    protected string Restart()
    {
        Do("quit");
        return Start();
    }

    string Take()
    {
        string text = output.ToString();
        output.GetStringBuilder().Clear();
        return text;
    }

    /// <summary>What the last screen shows of that object, or null when it isn't shown.</summary>
    protected static string Shown(string screen, string name)
    {
        string last = screen.Substring(screen.LastIndexOf("----"));
        return last.Split('\n').Where(l => l.StartsWith(name + ": ")).Select(l => l.Substring(name.Length + 2)).FirstOrDefault();
    }

    /// <summary>The names of the visible tiles that are right (or wrong) for the level.</summary>
    protected static List<string> Tiles(bool right)
    {
        return SceneManager.All().Select(g => g.GetComponent<ColorAnswer>())
            .Where(a => a != null && a.isCorrect == right && a.image.enabled).Select(a => a.gameObject.name).ToList();
    }

    /// <summary>Taps every right tile, which ends the level.</summary>
    protected string Solve()
    {
        string screen = "";
        foreach (string tile in Tiles(true))
            screen = Do("tap " + tile);
        return screen;
    }
}
