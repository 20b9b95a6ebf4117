// The start of Dwarfheim (Unity's player, not the engine): opens the first scene and plays the commands read from
// standard input or from a file: click, hover, leave, type, key, wait, screen, quit.
using System;
using System.IO;

public static class Program
{
    public static void Main(string[] args)
    {
        int scene = 0;
        TextReader input = Console.In;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--scene") scene = int.Parse(args[++i]);
            else input = File.OpenText(args[i]);
        }

        Player player = new Player(Console.Out);
        Game.Start(scene);
        // The player takes a moment before the first command (the battle announces its start only after 0.5 s).
        player.Run("wait 1");
        string line;
        while (!player.quit && (line = input.ReadLine()) != null)
        {
            player.Run(line);
        }
    }
}
