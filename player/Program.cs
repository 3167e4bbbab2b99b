// The start: the player program. Commands come from standard input, or from the file named as
// the argument, one a line; after each, what a person would see and hear is printed.
using System;
using System.IO;

public static class Program
{
	public static int Main(string[] args)
	{
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		Game game = new Game(true, Environment.TickCount);
		Console.Write(game.Report());
		string line;
		while ((line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line == "" || line.StartsWith("#")) continue;
			string error = game.Run(line);
			Console.WriteLine(error == null ? "> " + line : "? " + error);
			if (error == null) Console.Write(game.Report());
		}
		return 0;
	}
}
