using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host: builds scene 0, runs frames and turns typed commands into the user's input, until
/// quit or the end of the input.
/// </summary>
public static class Program {

	public static void Main() {
		Screen.SetResolution(800, 600, false);
		Host.RegisterScene(0, Scene.Build);
		SceneManager.LoadScene(0);
		Host.Step();
		Console.WriteLine(BuildInfo.GetBuildInfoString());
		Console.WriteLine(Commands.Usage);

		string line;
		bool running = true;
		while (running && (line = Console.ReadLine()) != null) {
			if (Console.IsInputRedirected) {
				Console.WriteLine("> " + line);
			}
			running = Commands.Run(line, Console.Out);
		}
	}
}
