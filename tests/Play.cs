using System;
using System.IO;
using System.Threading;

/// <summary>
/// Runs the player's commands as a person types them and returns what the player printed.
/// </summary>
internal static class Play
{
	/// <summary>Starts the player with its saves in folder (a new temporary one if null).</summary>
	internal static string Start(int seed = 1, string folder = null)
	{
		string output = Capture(() => Fresh.StartPlayer(seed, folder));
		// The saved scores load on a worker thread, as in the game.
		Thread.Sleep(100);
		return output;
	}

	internal static string Run(params string[] commands)
	{
		return Capture(() =>
		{
			foreach (string command in commands)
				Commands.Execute(command);
		});
	}

	static string Capture(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter writer = new StringWriter();
		Console.SetOut(writer);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(old);
		}
		return writer.ToString();
	}
}
