using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game the way a player does: the example's scene, its frame loop and its commands.
public class Game : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly string prefsPath = Path.GetTempFileName();

	public Game()
	{
		// PlayerPrefs and Engine.Log are static, so each Game points them at its own file and
		// buffer. For the same reason, tests are not run in parallel.
		PlayerPrefs.path = prefsPath;
		Engine.Log = output.WriteLine;
		Engine.ThrowExceptions = true;
		GameScene.Build();
		Engine.Frame();
	}

	// Runs the commands and returns what the game printed meanwhile.
	public string Do(params string[] commands)
	{
		// The buffer is cleared first so Do returns only this call's output.
		output.GetStringBuilder().Clear();
		foreach (string command in commands)
			Program.Command(command, output);
		return output.ToString();
	}

	// Starts again on the same saved data, as a second run of the program.
	public void Restart()
	{
		GameScene.Build();
		// The path is set after the rebuild, so the new run reads the file the last one saved.
		PlayerPrefs.path = prefsPath;
		Engine.Frame();
	}

	public string MainMenu()
	{
		// The title ignores keys during its intro; a key at 1 s does nothing. The 6 s wait lets
		// the press open the menu.
		return Do("wait 6", "press z", "wait 1", "screen");
	}

	public void Dispose()
	{
		// The log goes back to the console, and the temporary prefs file is removed.
		Engine.Log = Console.WriteLine;
		File.Delete(prefsPath);
	}
}

public class StartTests
{
	[Fact]
	public void TitleShowsItsPromptAndAnyKeyOpensTheMainMenu()
	{
		using (Game game = new Game())
		{
			Assert.Contains("Touch My Big Muscles!!!", game.Do("wait 6", "screen"));
			string menu = game.Do("press z", "wait 1", "screen");
			foreach (string button in new[] { "\"Play\"", "\"Stats\"", "\"Info\"", "\"Heads\"", "\"Quit\"" })
				Assert.Contains(button, menu);
			Assert.DoesNotContain("Touch My Big Muscles", menu);
		}
	}

	[Fact]
	public void TitleWaitsForItsIntroBeforeAKeyCounts()
	{
		using (Game game = new Game())
		{
			string screen = game.Do("wait 1", "press z", "wait 0.5", "screen");
			Assert.Contains("companyLogos_tex", screen);
			Assert.DoesNotContain("\"Play\"", screen);
			Assert.DoesNotContain("Touch My Big Muscles", screen);
		}
	}
}
