// Test helper: boots the game once (scene Start, the server stand-in, data in fresh folders) and runs
// console commands, returning what the game printed meanwhile.
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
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
        // its server holds a player after the tutorial (Journeys' alice) for the tests that play on the hub
        Environment.SetEnvironmentVariable("GAME_SERVER_DATA", Path.Combine(Journeys.AfterTheTutorial(), "server"));
        BootLog = Capture(() => console = GameConsole.Start());
    }

    /// <summary>Fresh data folders for a client and its server.</summary>
    public static string NewDataFolder() { return Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")); }

    /// <summary>Starts the game as its own program (the start program in host/), types the commands on its standard
    /// input and returns all it printed. The same data folder keeps the client's and the server's saves across starts.</summary>
    public static string Play(string data, params string[] commands) { return PlayWithServer(data, null, commands); }

    /// <summary>As Play, with the server stand-in's clock starting at serverTime.</summary>
    public static string PlayAt(string data, string serverTime, params string[] commands) { return PlayWithServer(data, null, commands, serverTime); }

    /// <summary>As Play, with the game's server at serverUrl instead of the stand-in.</summary>
    public static string PlayWithServer(string data, string serverUrl, string[] commands, string serverTime = null)
    {
        var host = Path.Combine(AppContext.BaseDirectory, "Host.dll");
        var info = new ProcessStartInfo("dotnet", "\"" + host + "\"") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
        info.Environment["UNITY_PERSISTENT_DATA_PATH"] = Path.Combine(data, "client");
        info.Environment["GAME_SERVER_DATA"] = Path.Combine(data, "server");
        info.Environment.Remove("GAME_SERVER_URL");
        if (serverUrl != null) info.Environment["GAME_SERVER_URL"] = serverUrl;
        if (serverTime != null) info.Environment["GAME_SERVER_TIME"] = serverTime;
        using (var p = Process.Start(info))
        {
            var output = p.StandardOutput.ReadToEndAsync();
            foreach (var c in commands) p.StandardInput.WriteLine(c);
            p.StandardInput.WriteLine("quit");
            p.StandardInput.Close();
            if (!p.WaitForExit(180000)) { p.Kill(true); throw new TimeoutException("the game did not quit"); }
            return Checked(output.Result);
        }
    }

    /// <summary>Scene Start anew, as the program's next start shows it (the Starters it kept go, one comes anew).</summary>
    public static void Restart()
    {
        lock (gate)
        {
            Boot();
            foreach (var s in UnityEngine.Object.FindObjectsOfType<Starter>()) UnityEngine.Object.DestroyImmediate(s.gameObject);
            UnityEngine.SceneManagement.SceneManager.LoadScene("Start");
            Run("frames " + GameConsole.FramesAfterCommand);
        }
    }

    public static string Run(params string[] commands)
    {
        lock (gate)
        {
            Boot();
            return Checked(Capture(() => { foreach (var c in commands) console.Execute(c); }));
        }
    }

    /// <summary>The output, unless the game printed an unhandled exception (the engine stand-in's "Exception: " lines).</summary>
    static string Checked(string output)
    {
        var exception = Regex.Match(output, @"(?m)^Exception: .*");
        if (exception.Success) throw new InvalidOperationException("the game threw: " + exception.Value);
        return output;
    }
}
