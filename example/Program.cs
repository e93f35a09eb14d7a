// Starts the game as Unity would (scene 0, frames of 1/50 s) and reads one command a line from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		// Saved values outlive the program, as on a device.
		PlayerPrefs.UseFile("playerprefs.txt");
		Host.Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			Host.Execute(line);
		}
	}
}
