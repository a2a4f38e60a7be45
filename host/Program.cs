// The start program: applies the settings, loads scene Start, then runs frames and reads console commands,
// one a line, until `quit` or the end of input.
using System;

public static class Program
{
    public static int Main(string[] args)
    {
        var console = GameConsole.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!console.Execute(line)) break;
        }
        console.Quit();
        return 0;
    }
}
