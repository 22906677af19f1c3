// The example host: does Unity's part. Builds the game's scene, runs its frames, and delivers a player's input read from
// standard input, one command a line:
//   wait S · click TEXT · click X Y · hold KEY · release KEY · press KEY · screen · quit
// Usage: dotnet run --project example -- [--prefs PATH]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	static readonly Dictionary<string, KeyCode> keyNames = new Dictionary<string, KeyCode>
	{
		{ "z", KeyCode.Z }, { "x", KeyCode.X }, { "space", KeyCode.Space }, { "up", KeyCode.UpArrow }, { "down", KeyCode.DownArrow },
		{ "left", KeyCode.LeftArrow }, { "right", KeyCode.RightArrow }, { "enter", KeyCode.Return }, { "escape", KeyCode.Escape },
	};

	public static void Main(string[] args)
	{
		for (int i = 0; i < args.Length; i++)
			if (args[i] == "--prefs" && i + 1 < args.Length)
				PlayerPrefs.path = args[++i];
		Run(Console.In, Console.Out);
	}

	// Builds the scene and runs its first frame, then the commands until the end of input, "quit" or the game quitting.
	public static void Run(TextReader input, TextWriter output)
	{
		GameScene.Build();
		Engine.Frame();
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
			if (!Command(line, output))
				break;
	}

	// Runs one command; false for "quit".
	public static bool Command(string line, TextWriter output)
	{
		line = line.Trim();
		string verb = line.Split(' ')[0], arg = line.Substring(verb.Length).Trim();
		string[] args = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float seconds, x, y;
		KeyCode key;
		if (line.Length == 0)
			return true;
		if (verb == "quit")
			return false;
		if (verb == "wait" && args.Length == 1 && Number(args[0], out seconds))
			Engine.Run(seconds);
		else if (verb == "click" && args.Length == 2 && Number(args[0], out x) && Number(args[1], out y))
			Click(x, y);
		else if (verb == "click" && arg.Length > 0)
			ClickText(arg, output);
		else if ((verb == "hold" || verb == "release" || verb == "press") && TryKey(arg, out key))
		{
			Engine.SetKey(key, verb != "release");
			Engine.Frame();
			if (verb == "press")
			{
				Engine.SetKey(key, false);
				Engine.Frame();
			}
		}
		else if (verb == "screen" && arg.Length == 0)
			PrintScreen(output);
		else
			output.WriteLine("unknown command: " + line);
		return true;
	}

	static void Click(float x, float y)
	{
		Engine.Click(x, y);
		Engine.Frame();
	}

	// Clicks the centre of the first label or button of the last frame whose text (or text on one line) contains text.
	static void ClickText(string text, TextWriter output)
	{
		foreach (GuiItem item in Engine.Drawn)
			if ((item.kind == "Label" || item.kind == "Button") && (item.text.Contains(text) || OneLine(item.text, " ").Contains(text)))
			{
				Click(item.rect.x + item.rect.width / 2, item.rect.y + item.rect.height / 2);
				return;
			}
		output.WriteLine("no such label: " + text);
	}

	// The last frame's labels (with text), buttons, boxes and textures, one a line: Label "Play" (201,380 90x53).
	static void PrintScreen(TextWriter output)
	{
		foreach (GuiItem item in Engine.Drawn)
		{
			bool shown = item.kind == "Button" || item.kind == "Box" || item.kind == "DrawTexture" || (item.kind == "Label" && item.text.Length > 0);
			if (!shown)
				continue;
			string text = item.text.Length > 0 ? " \"" + OneLine(item.text, " / ") + "\"" : "";
			output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0}{1} ({2},{3} {4}x{5})", item.kind, text,
				Math.Round(item.rect.x), Math.Round(item.rect.y), Math.Round(item.rect.width), Math.Round(item.rect.height)));
		}
	}

	static string OneLine(string text, string separator)
	{
		return text.Replace("\r\n", "\n").Replace("\n", separator);
	}

	static bool Number(string text, out float value)
	{
		return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	// z, x, space, arrows (up, down, left, right), enter, escape, or any KeyCode name, in any case.
	static bool TryKey(string name, out KeyCode key)
	{
		if (keyNames.TryGetValue(name.ToLowerInvariant(), out key))
			return true;
		return Enum.TryParse(name, true, out key) && Enum.IsDefined(typeof(KeyCode), key) && !char.IsDigit(name[0]) && name[0] != '-';
	}
}
