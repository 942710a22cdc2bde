// The start: plays the Unity player's part. Builds a scene (company_logo unless another is named),
// then reads one command a line from standard input and prints the engine's log as it goes.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Host.OnLog = Console.WriteLine;
		// A named scene is loaded after the boot scene, as if reached through the game.
		Host.Load("company_logo");
		if (args.Length > 0 && args[0] != "company_logo") Host.Load(args[0]);
		string line;
		while (!Host.Quit && (line = Console.ReadLine()) != null)
			Run(line.Trim());
		PlayerPrefs.Save();
	}

	static void Run(string line)
	{
		string[] word = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		string rest = line.Substring(word[0].Length).Trim().Trim('"');
		switch (word[0])
		{
			case "frames": Host.Frames(int.Parse(word[1])); break;
			case "key": Host.Key((KeyCode)Enum.Parse(typeof(KeyCode), word[1], true)); Host.Frames(1); break;
			case "axis": Host.Axis(word[1], float.Parse(word[2], CultureInfo.InvariantCulture)); break;
			case "tilt": Host.Tilt(float.Parse(word[1], CultureInfo.InvariantCulture)); break;
			case "call": Host.Call(word[1], word[2], word.Length > 3 ? string.Join(" ", word, 3, word.Length - 3) : null); break;
			case "gui": Host.Gui(rest); Host.Frames(1); break;
			case "type": Host.Type(rest); break;
			case "focus": Host.Focus(bool.Parse(word[1])); break;
			case "screen": foreach (string s in Host.Screen()) Console.WriteLine(s); break;
			case "quit": Application.Quit(); break;
			default: Console.WriteLine("commands: frames N | key NAME | axis NAME VALUE | tilt X | call OBJECT METHOD [ARG] | gui LABEL | type TEXT | focus false|true | screen | quit"); break;
		}
	}
}
