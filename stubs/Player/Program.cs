// The host's console program: plays what the Unity player does (loads a scene's root scripts,
// runs the frame loop) and takes typed commands from stdin, one a line.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Player
{
	public static class Program
	{
		const string Usage = "usage: dotnet run --project stubs/Player [-- --data DIR] [--scene NAME] [--gallery DIR]";

		public static int Main(string[] args)
		{
			string data = null;
			string scene = null;
			for (int i = 0; i < args.Length; i++)
			{
				string a = args[i];
				if (a == "--")
				{
					continue;
				}
				if ((a == "--data" || a == "--scene") && i + 1 < args.Length)
				{
					if (a == "--data")
					{
						data = args[++i];
					}
					else
					{
						scene = args[++i];
					}
				}
				else if (a == "--gallery" && i + 1 < args.Length)
				{
					// The folder that plays the phone's image gallery (OpenGalleryPlugin).
					OpenGalleryPlugin.pastaGaleria = Path.GetFullPath(args[++i]);
				}
				else if (a.StartsWith("--data="))
				{
					data = a.Substring("--data=".Length);
				}
				else if (a.StartsWith("--scene="))
				{
					scene = a.Substring("--scene=".Length);
				}
				else if (a == "-h" || a == "--help")
				{
					Console.WriteLine(Usage);
					Console.WriteLine(Commands.Help);
					return 0;
				}
				else
				{
					Console.Error.WriteLine(Usage);
					return 2;
				}
			}
			if (string.IsNullOrEmpty(data))
			{
				data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".cyvevia-player");
			}
			data = Path.GetFullPath(data);

			Host.Reset(data);
			Scenes.Install();
			TrafficScene.Install();
			Console.WriteLine("Player: data folder " + data);

			int index;
			if (scene == null)
			{
				SceneManager.LoadScene(0);
			}
			else if (int.TryParse(scene, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
			{
				SceneManager.LoadScene(index);
			}
			else
			{
				SceneManager.LoadScene(scene);
			}
			Host.Frame();
			Console.WriteLine(Commands.Run("scene"));
			if (Host.QuitCalled)
			{
				return 0;
			}

			// Commands are echoed only when stdin is redirected, so output from a piped command
			// file shows each command above its result; typed input is already on the screen.
			bool echo = Console.IsInputRedirected;
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				string cmd = line.Trim();
				if (cmd.Length == 0 || cmd.StartsWith("#"))
				{
					continue;
				}
				if (echo)
				{
					Console.WriteLine("> " + cmd);
				}
				string result = Commands.Run(cmd);
				if (result.Length > 0)
				{
					Console.WriteLine(result);
				}
				if (Commands.QuitRequested)
				{
					return 0;
				}
				if (Host.QuitCalled)
				{
					Console.WriteLine("Player: the game quit (Application.Quit)");
					return 0;
				}
			}
			Console.WriteLine(Commands.Run("quit"));
			return 0;
		}
	}
}
