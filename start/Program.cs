// The start: loads the game's scene, runs the player loop and reads typed commands from standard
// input (see README.md); end of input quits.
using System;
using UnityEngine;

namespace Start
{
	public static class Program
	{
		public static int Main()
		{
			Scene.Load();
			string line;
			while (!PlayerLoop.QuitRequested && (line = Console.ReadLine()) != null)
			{
				string output = Commands.Execute(line);
				if (output != null) Console.WriteLine(output);
			}
			Commands.Quit();
			return 0;
		}
	}
}
