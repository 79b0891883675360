using System;

/// <summary>
/// The start: `dotnet run --project host [--seed N]` (or env JEWELS_SEED). Builds the scene, then
/// reads commands on stdin, one a line (see Commands.Help), until stdin ends, `quit` or
/// Application.Quit().
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		string seedText = Environment.GetEnvironmentVariable("JEWELS_SEED");
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--seed" && i + 1 < args.Length) seedText = args[++i];
			else if (args[i] == "--help" || args[i] == "-h") { Console.WriteLine(Commands.Help); return 0; }
			else { Console.Error.WriteLine("usage: dotnet run --project host [--seed N]"); return 2; }
		}
		int seed;
		if (string.IsNullOrEmpty(seedText)) seed = Environment.TickCount & 0xFFFF;
		else if (!int.TryParse(seedText, out seed)) { Console.Error.WriteLine("seed must be a number: " + seedText); return 2; }
		Console.WriteLine("seed: " + seed);

		Console.Write(Commands.Start(seed));
		string line;
		while (!Commands.Finished && (line = Console.ReadLine()) != null)
		{
			Console.Write(Commands.Run(line));
		}
		return 0;
	}
}
