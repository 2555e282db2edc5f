using System;

/// <summary>
/// The start: launches the game and reads typed commands, one a line, from standard input.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            if (!Host.Execute(line))
                break;
        }
    }
}
