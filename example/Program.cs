/*
 * Plays the engine's part: loads level 0, or the scene the argument names, and runs the frames on
 * the commands read from standard input, one a line. At the end of the input the application
 * quits, which saves.
 */
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Application.persistentDataPath = Path.Combine(Environment.CurrentDirectory, "save");
		Scenes.Register();
		if (args.Length > 0)
			Host.Load(args[0]);
		else
			Host.Load(0);
		string line;
		while (!Host.Quitting && (line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "")
				continue;
			Console.WriteLine("> " + line);
			Console.Write(Commands.Run(line));
		}
		if (!Host.Quitting)
			Application.Quit();
	}
}
