// The start command: `dotnet run --project host` starts scene 0 and reads one typed command a line
// from standard input, echoing each, until the input ends or the game quits.
using System;

static class Program
{
	static void Main()
	{
		var host = new GameHost(Console.Out);
		host.Start();
		string line;
		while (!host.Quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			host.Execute(line);
		}
	}
}
