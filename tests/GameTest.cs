// Starts the game as the start does, with PlayerPrefs in a new temporary file and the state that
// the engine keeps between scenes set back.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        Time.timeScale = 1;
        ClickBT.on = false;
        Runtime.quit = false;
        Commands.Begin();
        Runtime.played.Clear();
    }

    public void Dispose() => File.Delete(prefs);

    // Runs the commands in order and gives what the last one answered.
    protected static string Run(params string[] lines) => lines.Select(Commands.Run).ToList().Last();

    // BearGame after a Restart, which resets the static state of an earlier game.
    protected static void Play() => Run("press MenuUI.StartBear", "press GameUI.Restart");

    protected static void Passes(int count)
    {
        for (int i = 0; i < count; i++) Run("pass");
    }

    protected static GameObject Find(string name) => Runtime.objects.First(o => o.name == name);
    protected static string TextOf(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;
    protected static Bird Lead => Runtime.Live<Bird>().FirstOrDefault();
    protected static GameControl Game => GameControl.instance;
}
