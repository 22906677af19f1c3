/*
 * Tests the screens reached from the main menu: stats, help pages, the info screen with its
 * credits, links and audio toggles, the corner-tap cheat, the head shop and the quit prompt. Each
 * test builds its own Game and passes the title with MainMenu. It clicks buttons by label or by
 * screen coordinates and searches the text dumped by "screen". Saved values are written with
 * PlayerPrefs and then read again after game.Restart, which rebuilds the scene on the same prefs
 * file.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void StatsShowTheSavedLifetimeFiguresAndBackReturnsToTheMainMenu()
	{
		using (Game game = new Game())
		{
			// Written before the restart so the rebuilt scene reads these values when the stats
			// screen is built.
			PlayerPrefs.SetInt("level3", 4);
			PlayerPrefs.SetInt("missilesKicked", 7);
			PlayerPrefs.SetInt("totalDistanceRun", 120);
			game.Restart();
			game.MainMenu();
			string stats = game.Do("click Stats", "wait 1", "screen");
			// From these saved values the stats screen is expected to show one level completed,
			// one bonus and no perfect bonus.
			Assert.Contains("Levels Completed: 1 / Bonuses Achieved: 1 / Perfect Bonuses Achieved: 0", stats);
			Assert.Contains("Run Distance: 120", stats);
			Assert.Contains("Missiles Kicked: 7", stats);
			Assert.Contains("\"1.2x\"", stats);
			Assert.Contains("\"Play\"", game.Do("click Back", "wait 1", "screen"));
		}
	}

	[Fact]
	public void HelpPagesStepForwardAndBackAndExitToInfo()
	{
		using (Game game = new Game())
		{
			game.MainMenu();
			string page = game.Do("click Info", "wait 1", "click How To", "wait 1", "screen");
			Assert.Contains("YOU are a Headless Kamikaze", page);
			Assert.DoesNotContain("\"Prev\"", page);
			// The first page has no Prev. One Next shows the attack page, and five more reach the
			// last, seventh page, which has no Next.
			Assert.Contains("Hold the 'X' key to ATTACK", game.Do("click Next", "wait 0.2", "screen"));
			for (int i = 0; i < 5; i++)
				game.Do("click Next", "wait 0.2");
			page = game.Do("screen");
			Assert.Contains("Bonus Objectives:", page);
			Assert.DoesNotContain("\"Next\"", page);
			Assert.Contains("Mutant frogs", game.Do("click Prev", "wait 0.2", "screen"));
			Assert.Contains("Special Thanks:", game.Do("click Exit", "wait 1", "screen"));
		}
	}

	[Fact]
	public void InfoPlaysCreditsOpensLinksAndKeepsTheAudioSettings()
	{
		using (Game game = new Game())
		{
			game.MainMenu();
			game.Do("click Info", "wait 1", "click Jamie");
			AudioSource sounds = BaseObjectScript.mainScript.audio;
			// Clicking the credits name plays sound clip 4 at pitch 1.1.
			Assert.Equal(BaseObjectScript.mainScript.soundClips[4], sounds.lastPlayed);
			Assert.Equal(1.1f, sounds.pitch);
			Assert.Contains("ver: 1.1", game.Do("screen"));

			// The two coordinate clicks each open a link, and the game prints a notice as it does
			// so.
			string links = game.Do("click 110 160", "click 200 160", "wait 0.2", "screen");
			Assert.Contains("OpenURL: http://twitter.com/#!/TeldeTia_Ent", links);
			Assert.Contains("OpenURL: http://www.facebook.com/TeldeTiaEntertainment", links);
			Assert.Contains("Opening a semi-cool web page behind the game...", links);

			// These clicks switch off music and sound. After Restart both stay off, so they are
			// saved settings.
			Assert.Contains("musicOff_tex", game.Do("click 410 40", "click 530 40", "screen"));
			Assert.False(BaseObjectScript.mainScript.musicObj.audio.isPlaying);
			game.Restart();
			Assert.False(BaseObjectScript.mainScript.GetSoundEnabled());
			Assert.False(BaseObjectScript.mainScript.GetMusicEnabled());
		}
	}

	[Fact]
	public void CornerTapsUnlockAndLockTheLevels()
	{
		using (Game game = new Game())
		{
			game.MainMenu();
			game.Do("click Info", "wait 1");
			// Ten taps in the top-left corner unlock every level, including 20.
			string unlocked = game.Do(Enumerable.Repeat("click 10 10", 10).Concat(new[] { "screen" }).ToArray());
			Assert.Contains("Cheat Activated: Levels Unlocked", unlocked);
			Assert.Equal(1, PlayerPrefs.GetInt("level20"));
			string locked = game.Do(Enumerable.Repeat("click 950 10", 10).Concat(new[] { "screen" }).ToArray());
			Assert.Contains("Cheat Activated: Levels Locked", locked);
			Assert.Equal(0, PlayerPrefs.GetInt("level20"));
			// Ten taps in the top-right corner lock them again: level20 goes back to 0, while
			// level1 keeps the value 2.
			Assert.Equal(2, PlayerPrefs.GetInt("level1"));
		}
	}

	[Fact]
	public void HeadsAreWornOnTheMenuAndUnboughtOnesComeOffOnBack()
	{
		using (Game game = new Game())
		{
			game.MainMenu();
			string shop = game.Do("click Heads", "wait 1", "click Kleer", "wait 0.2", "screen");
			Assert.Contains("Flurry: HeadShopOpened", shop);
			Assert.Contains("Your rage meter cools faster", shop);
			// A worn head is parented to the HUD's marker, so it shows on the menu.
			Assert.Equal(BaseObjectScript.theHudScript.marker_head_hudSquibs.transform, BaseObjectScript.theHeadsScript.transform.parent);
			Assert.Contains("You can die once", game.Do("click Fork", "wait 0.2", "screen"));
			// Choosing no head removes the description, and the head type goes back to 0.
			Assert.DoesNotContain("While wearing this head", game.Do("click dehead", "wait 0.2", "screen"));
			Assert.Equal(0, BaseObjectScript.theHeadsScript.GetHeadType());

			string menu = game.Do("click Zombie", "wait 0.2", "click Back", "wait 1", "screen");
			// Leaving the shop in an unbought head shows the purchase note, and no head stays
			// active.
			Assert.Contains("To keep your head on you must purchase the head pack", menu);
			Assert.Contains("\"Play\"", menu);
			Assert.False(BaseObjectScript.theHeadsScript.IsAnyHeadActive());
		}
	}

	[Fact]
	public void QuitAsksFirstThenEndsTheGame()
	{
		using (Game game = new Game())
		{
			game.MainMenu();
			Assert.Contains("blow up Sam right now?", game.Do("click Quit", "wait 0.2", "screen"));
			Assert.DoesNotContain("blow up Sam", game.Do("click Return", "wait 0.2", "screen"));
			// The first Quit opens the prompt, and the second confirms it.
			game.Do("click Quit", "wait 0.2", "click Quit");
			Assert.True(Engine.QuitRequested);
		}
	}
}
