using System;

/// <summary>Reads one command a line from standard input (see PlayCommands) until "quit" or the end.</summary>
static class Program
{
	public static void Main()
	{
		PlayCommands play = new PlayCommands(Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				if (!play.Run(line)) break;
			}
			catch (Exception e)
			{
				Console.WriteLine(e.Message);
			}
		}
	}
}
