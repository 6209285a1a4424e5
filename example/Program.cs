using System;
using System.Reflection;

/// <summary>
/// Starts the game: loads the scene, then reads one command a line from standard input and prints
/// a status line after each. End of input ends the program.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Host host = new Host();
		Console.WriteLine(host.Status());
		string line;
		while ((line = Console.ReadLine()) != null) {
			try {
				Console.WriteLine(host.Run(line));
			} catch (Exception e) {
				if (e is TargetInvocationException) e = e.InnerException;
				Console.WriteLine("error: " + e.Message);
			}
		}
	}
}
