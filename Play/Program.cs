// The start: plays the engine's part, reading one command a line from standard input.
using System;

public static class Program
{
    public static void Main()
    {
        Scene.Load();
        string line;
        while ((line = Console.ReadLine()) != null && Commands.Run(line, Console.Out)) { }
    }
}
