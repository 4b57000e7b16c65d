using System;

/// <summary>
/// Loads scene 0, then takes one action a line from standard input, running a frame after each.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Runner runner = new Runner(args.Length > 0 ? args[0] : null, "save");
		string line;
		while ((line = Console.ReadLine()) != null) runner.Run(line);
	}
}
