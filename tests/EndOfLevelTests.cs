/*
 * Checks the end of level 3 and what follows it: the tally, the campaign's later levels, the end
 * screen's buttons, best scores, achievements, the leaderboard and analytics lines. Each test
 * builds a Game, seeds Random, passes the main menu and presses Play, then calls the player script
 * directly to credit kicks and end the level. Finish and Printed collect the text the game prints,
 * and the tests search that text. Finish gathers output across frames, while Printed captures only
 * what runs outside a frame.
 */
using UnityEngine;
using Xunit;

// The end of a level: the game ends it as when Sam is caught (the player's StartLevelEnd), then the HUD's tally runs.
public class EndOfLevelTests
{
	/// <summary>
	/// Read on every access rather than cached, so after game.Restart rebuilds the scene it refers
	/// to the new player script.
	/// </summary>
	static PlayerScript_SS Player { get { return BaseObjectScript.thePlayerScript; } }

	static Game Level3()
	{
		Game game = new Game();
		// A fixed seed makes the level's random choices repeat from run to run, so expected scores
		// and labels stay stable.
		UnityEngine.Random.seed = 7;
		game.MainMenu();
		// The one-second wait lets the level start before the tests touch Player.
		game.Do("click Play", "wait 1");
		return game;
	}

	// Kicked missiles score as the missile scores them; 8 of them meet level 3's bonus objective.
	static void KickMissiles(int count)
	{
		// A count of 0 credits nothing; each pass adds 25 points and one to the objective counter.
		for (int i = 0; i < count; i++)
		{
			Player.AddMissilePoints(25, Player.transform.position);
			Player.IncrementObjectiveCounter();
		}
	}

	// Ends the level and returns what was printed until the tally's buttons show.
	static string Finish(Game game)
	{
		// Output from every wait is accumulated, because callers search all of it and not only the
		// last screen.
		Player.StartLevelEnd(0f);
		string printed = game.Do("wait 1");
		// Polls at most 20 times, half a second apart, so the wait is at most 1 + 20 × 0.5 = 11 s
		// of game time. On a timeout it returns what was printed with no final screen, and the
		// caller's Contains checks then fail.
		for (int i = 0; i < 20; i++)
		{
			string screen = game.Do("screen");
			// Replay marks the normal end screen, and Cool marks the campaign-total screen after
			// level 15.
			if (screen.Contains("\"Replay\"") || screen.Contains("\"Cool\""))
				return printed + screen;
			printed += game.Do("wait 0.5");
		}
		return printed;
	}

	// What the game prints while its code runs outside a frame.
	static string Printed(System.Action action)
	{
		// Swaps the logger for one that appends to a local string, then restores the saved one
		// after the action.
		System.Action<string> log = Engine.Log;
		string printed = "";
		Engine.Log = line => printed += line + "\n";
		// No frame is stepped here, so only output produced synchronously by the action is
		// captured.
		action();
		Engine.Log = log;
		return printed;
	}

	[Fact]
	public void TallyCountsAwardsAndScorePlusBonusThenShowsItsButtons()
	{
		using (Game game = Level3())
		{
			KickMissiles(8);
			Player.StartLevelEnd(0f);
			// At 4.5 s the tally is expected to be mid-count: the "Final Score: " label is
			// showing, but the final figure and the Replay button are not yet there.
			string counting = game.Do("wait 4.5", "screen");
			string end = Finish(game);
			// Built from the player's own figures, with "(8/8)" for the eight kicks credited
			// above.
			string finalScore = "Final Score: " + Player.GetScorePlusBonus() + " / Bonus: " + Player.GetBonusScore() + " (8/8)";
			Assert.Contains("Level Complete", counting);
			Assert.Contains("Final Score: ", counting);
			Assert.DoesNotContain(finalScore, counting);
			Assert.DoesNotContain("\"Replay\"", counting);
			Assert.Contains("No Rage Deaths /   No Damage Taken /   No Complete Fails /   Perfect Bonus!", end);
			Assert.Contains(finalScore, end);
			Assert.Contains("Flurry: LogoExploded", end);
			Assert.Null(GameObject.Find("firework(Clone)"));
			foreach (string button in new[] { "Main / Menu", "\"Stats\"", "\"Replay\"", "Next / Level" })
				Assert.Contains(button, end);
		}
	}

	[Fact]
	public void CampaignGoesOnTo7And9And15WhichShowsItsTotalAndHasNoNextLevel()
	{
		using (Game game = Level3())
		{
			int total = 0;
			// Each pass finishes the current level, then Next starts the listed one, so the scores
			// summed are those of levels 3, 7 and 9.
			foreach (int level in new[] { 7, 9, 15 })
			{
				KickMissiles(2);
				Finish(game);
				total += Player.GetScore();
				Assert.Contains("Flurry: StartNewGame level=" + level, game.Do("click Next", "wait 1"));
			}
			KickMissiles(2);
			string unlock = Finish(game);
			// The last level, 15, adds its score plus bonus. The expected total is therefore
			// score3 + score7 + score9 + scorePlusBonus15.
			total += Player.GetScorePlusBonus();
			Assert.Contains("Your total score for the FREE campaign is: " + total, unlock);
			// After Cool, the campaign message is expected to go and the end screen to show Replay
			// without Next Level.
			string end = game.Do("click Cool", "wait 4", "screen");
			Assert.DoesNotContain("FREE campaign", end);
			Assert.Contains("\"Replay\"", end);
			Assert.DoesNotContain("Next / Level", end);
		}
	}

	[Fact]
	public void EndScreenButtonsOpenStatsAndBackReplayAndGoToTheMainMenu()
	{
		using (Game game = Level3())
		{
			Finish(game);
			Assert.Contains("Levels Completed", game.Do("click Stats", "wait 1", "screen"));
			Assert.Contains("\"Replay\"", game.Do("click Back", "wait 1", "screen"));
			Assert.Contains("Flurry: StartNewGame level=3", game.Do("click Replay", "wait 1"));
			Finish(game);
			Assert.Contains("\"Play\"", game.Do("click Main", "wait 2", "screen"));
		}
	}

	[Fact]
	public void BestScoreIsKeptAcrossRunsAndShownOnPauseAndEndScreens()
	{
		using (Game game = Level3())
		{
			KickMissiles(2);
			Finish(game);
			// Best is taken after the first run. Restart keeps the same prefs file, so the pause
			// screen (top-left corner) must still show it.
			int best = Player.GetScore();
			game.Restart();
			game.MainMenu();
			Assert.Contains("High Score: " + best, game.Do("click Play", "wait 1", "click 20 20", "wait 0.5", "screen"));
			game.Do("click Resume", "wait 0.5");
			// One kick scores below the saved best, so the old high score stays; three kicks after
			// Replay beat it and must be stored under "HighScore3".
			KickMissiles(1);
			Assert.Contains("High Score: " + best, Finish(game));
			game.Do("click Replay", "wait 1");
			KickMissiles(3);
			Assert.Contains("New High Score!", Finish(game));
			Assert.Equal(Player.GetScore(), PlayerPrefs.GetInt("HighScore3"));
		}
	}

	// Four missiles kicked in one jump, as the missile counts each kick.
	static string KickMissilesInTheAir(Game game)
	{
		// Holding z for 0.2 s puts the player in the air, and the isOnGround check confirms the
		// kicks count as airborne.
		game.Do("hold z", "wait 0.2");
		Assert.Equal(0, Player.isOnGround);
		string printed = Printed(() =>
		{
			for (int i = 0; i < 4; i++)
				Player.IncrementMissilesKickedInAir();
		});
		game.Do("release z");
		return printed;
	}

	[Fact]
	public void AchievementsAreAwardedOnceAndKeptAcrossRuns()
	{
		using (Game game = Level3())
		{
			Assert.Contains("Achievement unlocked: 12", KickMissilesInTheAir(game));
			// Written into the saved data before the restart. The test then expects finishing the
			// next level to unlock achievement 14 once, and 12 not to repeat.
			PlayerPrefs.SetInt("totalDamageTaken", 20);
			game.Restart();
			game.MainMenu();
			game.Do("click Play", "wait 1");
			// Achievement 12 was saved on the first run, so the same four airborne kicks print
			// nothing this time.
			Assert.DoesNotContain("Achievement", KickMissilesInTheAir(game));
			Assert.Contains("Achievement unlocked: 14", Finish(game));
			game.Do("click Replay", "wait 1");
			Assert.DoesNotContain("Achievement", Finish(game));
		}
	}

	[Fact]
	public void LeaderboardGetsTheCampaignTotal()
	{
		using (Game game = Level3())
		{
			KickMissiles(2);
			int level3 = Player.GetScore();
			Assert.Contains("Leaderboard level 3: " + level3, Finish(game));
			game.Do("click Next", "wait 1");
			KickMissiles(1);
			int level7 = Player.GetScore();
			// The leaderboard receives the running campaign total: level 3's score, then level 3's
			// plus level 7's.
			Assert.Contains("Leaderboard level 7: " + (level3 + level7), Finish(game));
		}
	}

	[Fact]
	public void AnalyticsLogTheGamesEventsWithTheirLevel()
	{
		using (Game game = Level3())
		{
			string printed = Printed(() =>
			{
				// Called directly inside Printed, so the damage and death lines are caught before
				// any frame runs.
				Player.DamagePlayer(1, (int)EnumScript.PlayerDamageType.GENERIC, false);
				Player.KillPlayer((int)EnumScript.PlayerDamageType.GENERIC);
			});
			Assert.Contains("Flurry: PlayerDamaged level=3\n", printed);
			Assert.Contains("Flurry: PlayerDeathRestart level=3\n", printed);
			// Waits past the start, then Next, Next and Exit dismiss the help screens.
			game.Do("wait 3", "click Next", "wait 1", "click Next", "wait 1", "click Exit", "wait 0.5");
			// Rage is set to 40% of the meter's maximum time before the happy ending starts. Under
			// that setup, SamTeaBagged is expected.
			Player.SetRageTime(0.4f * BaseObjectScript.theHudScript.ComputeMaxRageMeterTime());
			// StartCoroutine runs the coroutine up to its first yield at once, so that part's
			// output lands inside Printed.
			Assert.Contains("Flurry: SamTeaBagged level=3\n", Printed(() => Player.StartCoroutine(Player.StartHappyEnding())));
			Assert.Contains("Flurry: LevelFinished level=3\n", Finish(game));
			Assert.Contains("Flurry: StartNewGame level=3\n", game.Do("click Replay", "wait 1"));
			// The click at 20 20 opens the pause menu, where Quit is found.
			Assert.Contains("Flurry: QuitLevel level=3\n", game.Do("click 20 20", "wait 0.5", "click Quit", "wait 1"));
			Assert.Contains("Flurry: HeadShopOpened\n", game.Do("click Heads", "wait 1"));
		}
	}
}
