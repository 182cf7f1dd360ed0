// Start program: boots the game on the start screen, then plays each stdin line as a command; end of input quits.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        var game = Game.Boot(args.Length > 0 ? args[0] : "save.json");
        Console.Write("Start screen up. Commands: click press release drag slide pick key wait show world quit\n" + game.Run(""));
        string line;
        while (!game.Quit && (line = Console.ReadLine()) != null) Console.Write(game.Run(line));
        if (!game.Quit) Console.Write(game.Run("quit"));
    }
}
