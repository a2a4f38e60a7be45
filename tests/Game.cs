// Test helper: boots the game once (scene Start, data in a fresh folder) and runs console commands,
// returning what the game printed meanwhile.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    static readonly object gate = new object();
    static GameConsole console;

    public static string Run(params string[] commands)
    {
        lock (gate)
        {
            var old = Console.Out;
            var output = new StringWriter();
            Console.SetOut(output);
            try
            {
                if (console == null)
                {
                    var data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
                    Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
                    Environment.SetEnvironmentVariable("GAME_SERVER_DATA", Path.Combine(data, "server"));
                    console = GameConsole.Start();
                }
                foreach (var c in commands) console.Execute(c);
            }
            finally { Console.SetOut(old); }
            return output.ToString();
        }
    }
}
