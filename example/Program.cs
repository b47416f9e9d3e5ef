/*
 * Registers the scene builders, loads the main menu, then runs one typed command per input line
 * until quit or end of input.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Example {
	public static class Program {
		public static void Main () {
			GameScenes.Register();
			SceneManager.LoadScene(Scenes.MainMenu);
			string line;
			while (!Host.QuitRequested && (line = Console.ReadLine()) != null) {
				Commands.Run(line);
			}
		}
	}
}
