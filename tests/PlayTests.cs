/*
 * Tests level 3 as Play starts it from the main menu: the HUD, the run, jumping, attack and rage,
 * falling into gaps, the pause menu, restarting and quitting. Play() passes the controls screen
 * with a fixed seed, so the player is already running when a test begins. Height samples the
 * player's rise, and Distance reads the metres label from a screen dump. Tests mostly read the
 * static scripts, timeScale and gameState, where gameState 1 is play, 6 is pause and 0 is the main
 * menu.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Play on the main menu: the free level 3, run, jump, attack and rage, gaps, pause.
public class PlayTests
{
	// A new game on level 3 past its controls screen (Next, Next, Exit): the player runs.
	static Game Play()
	{
		Game game = new Game();
		game.MainMenu();
		// The seed is set after the menu and before Play, so the level's random layout repeats.
		UnityEngine.Random.seed = 5;
		game.Do("click Play", "wait 3.5", "click Next", "wait 0.1", "click Next", "wait 0.1", "click Exit", "wait 0.5");
		return game;
	}

	static PlayerScript_SS Player { get { return BaseObjectScript.thePlayerScript; } }

	// How high the player gets in the 1.5 s after the commands.
	static float Height(Game game, params string[] commands)
	{
		// Takes 45 samples 0.03 s apart, the first right after the commands, and keeps the highest
		// y reached above the starting y.
		float ground = Player.transform.position.y, top = ground;
		game.Do(commands);
		for (int i = 0; i < 45; i++, game.Do("wait 0.03"))
			top = System.Math.Max(top, Player.transform.position.y);
		return top - ground;
	}

	static int Distance(string screen)
	{
		// Takes the first label made of digits followed by "m". With no match the group is empty
		// and int.Parse throws.
		return int.Parse(Regex.Match(screen, "Label \"(\\d+)m\"").Groups[1].Value);
	}

	[Fact]
	public void PlayStartsLevel3WithItsHudThenItsControlsScreenLeadsBackToPlay()
	{
		using (Game game = new Game())
		{
			game.MainMenu();
			string screen = game.Do("click Play", "wait 1", "screen");
			Assert.Contains("Flurry: StartNewGame level=3", screen);
			Assert.Contains("RestartGame", screen);
			Assert.Contains("Bonus Objective: Kick missiles 8 times", screen);
			// The countdown to Sam starts between 600 and 650 metres.
			Assert.InRange(Distance(screen), 600, 650);
			Assert.Matches("Label \"\\d+\" \\(\\d+,1 ", screen);
			Assert.Equal(4, System.Array.FindAll(BaseObjectScript.theHudScript.health_icons, icon => icon.renderer.enabled).Length);
			Assert.Equal(1, BaseObjectScript.mainScript.gameState);
			Assert.InRange(Player.transform.position.x, 2, 20);

			Assert.Contains("YOU are a Headless Kamikaze", game.Do("wait 2.5", "screen"));
			// The help screen appears after a few seconds and freezes time until Exit.
			Assert.Equal(0, Time.timeScale);
			Assert.Contains("RAGE METER", game.Do("click Next", "wait 0.1", "click Next", "wait 0.1", "screen"));
			game.Do("click Exit", "wait 0.5");
			Assert.Equal(1, BaseObjectScript.mainScript.gameState);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void TheRunGrowsTheLevelAheadCountsDownToSamAndScoresWithTheCameraFollowing()
	{
		using (Game game = Play())
		{
			int distance = Distance(game.Do("screen"));
			float x = Player.transform.position.x;
			bool generated = false;
			// Waits up to 30 × 0.5 = 15 s until the generator has moved all five pieces past the
			// starting ground.
			for (int i = 0; i < 30 && !generated; i++)
			{
				game.Do("wait 0.5");
				generated = Ahead("spiketrapA") && Ahead("rockA") && Ahead("bush1") && Ahead("capRightA") && Ahead("gap_death");
			}
			Assert.True(generated);
			Assert.True(Player.transform.position.x > x + 60);
			Assert.True(Distance(game.Do("screen")) < distance - 60);
			Assert.True(Player.GetScore() > 10);
			// The camera is expected to stay 7 to 8 units ahead of the player.
			Assert.InRange(BaseObjectScript.theCameraScript.camGameObj.transform.position.x - Player.transform.position.x, 7, 8);
		}
	}

	// Moved by the level generator past the ground the scene starts with (to x = 65)
	static bool Ahead(string name)
	{
		// Find returns null if no active object has the name, and this line would then throw.
		return GameObject.Find(name).transform.position.x > 65;
	}

	[Fact]
	public void ZOrAClickJumpsOnceMoreInTheAirNotThriceHoldingGoesHigherAndLandingGivesBothBack()
	{
		using (Game game = Play())
		{
			Assert.True(Player.isOnGround > 0);
			float tap = Height(game, "press z");
			float held = Height(game, "hold z", "wait 0.6", "release z");
			// Holding z for 0.6 s must gain more than one unit over a tap.
			Assert.True(held > tap + 1, "tap " + tap + ", held " + held);

			game.Do("click 480 400", "wait 0.1");
			// A click also jumps, using one jump without pausing the game (gameState stays 1).
			Assert.Equal(1, Player.numJumpsLeft);
			Assert.Equal(1, BaseObjectScript.mainScript.gameState);
			game.Do("press z", "wait 0.1");
			Assert.Equal(0, Player.numJumpsLeft);
			float rising = Player.rigidbody.velocity.y;
			game.Do("press z");
			// The third jump does nothing: upward velocity keeps falling instead of being reset.
			Assert.True(Player.rigidbody.velocity.y < rising);
			game.Do("wait 1.5");
			// After landing, both jumps are available again.
			Assert.Equal(2, Player.numJumpsLeft);
			Assert.True(Player.isOnGround > 0);
		}
	}

	[Fact]
	public void HoldingXFillsTheRageThatSlowsTimeUntilTheKamikazeBlowsUpMissilesAndALife()
	{
		using (Game game = Play())
		{
			game.Do("hold x", "wait 1");
			float rage = Player.GetRagePercent();
			Assert.True(Player.GetBoostTime() > 0 && rage > 0.3f);
			game.Do("release x", "wait 1");
			Assert.True(Player.GetRagePercent() < rage);

			int health = Player.GetHealth();
			game.Do("hold x");
			// Waits up to 90 × 0.03 = 2.7 s of holding x for the overload.
			for (int i = 0; i < 90 && !Player.RageOverloadActive(); i++)
				game.Do("wait 0.03");
			Assert.Contains("Rage Overload!", game.Do("wait 0.1", "screen"));
			Assert.True(Time.timeScale < 1);
			// a missile ahead, the only one out (a pooled missile's first launch only runs its Start, which parks it: launch again)
			for (GameObject parked; (parked = GameObject.Find("missile(Clone)")) != null; )
				parked.active = false;
			BaseObjectScript.theObjectsControllerScript.LaunchMissile();
			game.Do("wait 0.03");
			BaseObjectScript.theObjectsControllerScript.LaunchMissile();
			GameObject missile = GameObject.Find("missile(Clone)");
			Assert.True(missile.transform.position.x > Player.transform.position.x);
			// With the overload on, the missile ahead must cost one health and end inactive,
			// within 2.7 s.
			for (int i = 0; i < 90 && Player.GetHealth() == health; i++)
				game.Do("wait 0.03");
			Assert.Equal(health - 1, Player.GetHealth());
			Assert.False(missile.active);
		}
	}

	[Fact]
	public void FallingIntoAGapHurtsAndThrowsThePlayerBackUp()
	{
		using (Game game = Play())
		{
			int health = Player.GetHealth();
			// between the parked caps capLeftB (-60..-55) and capLeftA (-50..-45), over capRightA's death floor
			Player.SetForwardSpeedMin(0);
			Player.transform.position = new Vector3(-54, 1, 0);
			float lowest = 1, highest = -100;
			for (int i = 0; i < 40; i++, game.Do("wait 0.03"))
			{
				lowest = System.Math.Min(lowest, Player.transform.position.y);
				// The highest point is tracked only once he has dropped below -4, so it measures
				// the throw back up.
				highest = lowest < -4 ? System.Math.Max(highest, Player.transform.position.y) : highest;
			}
			Assert.Equal(health - 1, Player.GetHealth());
			Assert.True(highest > lowest + 2, "lowest " + lowest + ", highest " + highest);
		}
	}

	[Fact]
	public void TheTopLeftCornerPausesWithTheLevelItsHighScoreObjectiveAudioAndHowToPlayThenResumes()
	{
		using (Game game = Play())
		{
			string screen = game.Do("click 20 20", "wait 0.5", "screen");
			float x = Player.transform.position.x;
			// Pausing sets gameState to 6 and freezes time.
			Assert.Equal(6, BaseObjectScript.mainScript.gameState);
			Assert.Equal(0, Time.timeScale);
			foreach (string text in new[] { "Level: 3", "High Score: 0", "Objective: Kick Missiles", "How To", "Restart", "Resume", "Quit", "musicOn_tex", "soundOn_tex" })
				Assert.Contains(text, screen);

			// These two corner clicks switch music and sound off.
			screen = game.Do("click 58 592", "wait 0.1", "click 188 592", "wait 0.1", "screen");
			Assert.Contains("musicOff_tex", screen);
			Assert.Contains("soundOff_tex", screen);
			Assert.False(BaseObjectScript.mainScript.GetMusicEnabled() || BaseObjectScript.mainScript.GetSoundEnabled());

			Assert.Contains("YOU are a Headless Kamikaze", game.Do("click How To", "wait 0.5", "screen"));
			Assert.Contains("Resume", game.Do("click Exit", "wait 0.5", "screen"));
			// While paused the player does not move; after Resume he covers more than 3 units in
			// half a second.
			Assert.Equal(x, Player.transform.position.x);
			game.Do("click Resume", "wait 0.5");
			Assert.Equal(1, BaseObjectScript.mainScript.gameState);
			Assert.True(Player.transform.position.x > x + 3);
		}
	}

	[Fact]
	public void RestartFromThePauseStartsTheLevelAgainAndQuitGoesToTheMainMenu()
	{
		using (Game game = Play())
		{
			game.Do("wait 2", "click 20 20", "wait 0.5", "click Restart", "wait 1");
			Assert.Equal(1, BaseObjectScript.mainScript.gameState);
			// Restart puts the player back at the start with a score of 0.
			Assert.InRange(Player.transform.position.x, 2, 20);
			Assert.Equal(0, Player.GetScore());

			string screen = game.Do("click 20 20", "wait 0.5", "click Quit", "wait 1", "screen");
			Assert.Contains("Flurry: QuitLevel level=3", screen);
			Assert.Contains("\"Play\"", screen);
			Assert.Equal(0, BaseObjectScript.mainScript.gameState);
		}
	}

	[Fact]
	public void AQuitLevelStopsBehindTheMainMenu()
	{
		using (Game game = Play())
		{
			game.Do("wait 1", "click 20 20", "wait 0.5", "click Quit", "wait 1", "click Stats", "wait 1");
			string stats = game.Do("screen");
			Assert.Contains("Kamikazes Splattered: 0", stats);
			// After 60 s on the main menu nothing is printed and the stats are unchanged, so the
			// quit level no longer runs.
			string menu = game.Do("click Back", "wait 60", "click Stats", "wait 1");
			Assert.DoesNotContain("Flurry:", menu);
			Assert.DoesNotContain("Sam fell", menu);
			Assert.Equal(stats, game.Do("screen"));
		}
	}
}
