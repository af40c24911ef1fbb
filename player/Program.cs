using System;

namespace Player
{
    /// <summary>
    /// Starts the player: `dotnet run --project player [-- --prefs FILE] [--seed N]`, then one command
    /// a line on standard input.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefs = "player.prefs.json";
            int seed = 1;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--prefs") prefs = args[i + 1];
                if (args[i] == "--seed") seed = int.Parse(args[i + 1]);
            }
            var player = new GamePlayer(Console.Out, prefs, seed);
            player.Boot();
            string line;
            while (!player.IsQuit && (line = Console.ReadLine()) != null)
            {
                player.Run(line);
            }
            player.Exit();
        }
    }
}
