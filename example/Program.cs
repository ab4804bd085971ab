// Starts the game as the engine would, then reads the example's commands, one a line, from
// standard input, stepping frames at 30 a second.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(Array.IndexOf(args, "test") >= 0);
        Console.WriteLine("Commands: click NAME or PARENT/NAME, wait SECONDS, stick NAME X Y, release NAME, touch NAME, hit LAYER, offline, online, screen, quit");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Host.Execute(line.Trim())) break;
            }
            catch (Exception e)
            {
                Console.WriteLine("Error: " + e.Message);
            }
        }
    }
}
