// Test helper: boots the game once (scene Start, the server stand-in, data in fresh folders) and runs
// console commands, returning what the game printed meanwhile.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static readonly object gate = new object();
    static GameConsole console;
    /// <summary>What the game printed while it booted.</summary>
    public static string BootLog { get; private set; }

    static string Capture(Action run)
    {
        var old = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { run(); }
        finally { Console.SetOut(old); }
        return output.ToString();
    }

    static void Boot()
    {
        if (console != null) return;
        var data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
        Environment.SetEnvironmentVariable("GAME_SERVER_DATA", Path.Combine(data, "server"));
        BootLog = Capture(() => console = GameConsole.Start());
    }

    public static string Run(params string[] commands)
    {
        lock (gate)
        {
            Boot();
            return Capture(() => { foreach (var c in commands) console.Execute(c); });
        }
    }
}
