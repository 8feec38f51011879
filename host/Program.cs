// Starts the game the way Unity would: the boot scene, then one command a line from standard input until it ends.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        HostGame game = new HostGame();
        game.realTime = true;
        game.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                game.Execute(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }
}
