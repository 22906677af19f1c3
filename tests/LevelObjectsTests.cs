/*
 * Tests the objects a level throws at the player by placing them next to him and stepping frames.
 * Each test then checks health, score, broken state, the objective counter and the labels on
 * screen. Level(n) reaches the chosen level: level 3 goes through the menu and its help screens,
 * and other levels are started by calling the HUD's non-public StartNewGame through reflection.
 * The positioning helpers read the static script references on every access, so they follow
 * whichever scene is current. Positions are given relative to the player's x (Dx) or to Sam.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// What a level throws at the player (obstacles, pickups, missiles, frogs, bombs, Sam), damage and death.
public class LevelObjectsTests
{
	/// <summary>
	/// These getters are not cached, so they always return the scripts of the scene currently
	/// built.
	/// </summary>
	static PlayerScript_SS P { get { return BaseObjectScript.thePlayerScript; } }
	static SamBossScript_SS Sam { get { return BaseObjectScript.theSamScript; } }
	static HUDScript_SS Hud { get { return BaseObjectScript.theHudScript; } }
	static float X { get { return P.transform.position.x; } }
	// How far ahead of the player a thing is.
	static float Dx(Component thing) { return thing.transform.position.x - X; }
	// Just ahead of the player, at his middle.
	static Vector3 Front { get { return P.transform.position + new Vector3(1.5f, 0, 0); } }

	// Level 3 from the main menu's Play, past its help screens; the others as the end screen's Next Level starts them.
	static Game Level(int level)
	{
		Game game = new Game();
		// The level number doubles as the seed, so each level's random content repeats between
		// runs.
		UnityEngine.Random.seed = level;
		game.MainMenu();
		if (level == 3)
			game.Do("click Play", "wait 4", "click Next", "wait 1", "click Next", "wait 1", "click Exit", "wait 0.5");
		else
		{
			// Reflection reaches a non-public instance method. If its name or signature differed,
			// GetMethod would return null and Invoke would throw.
			typeof(HUDScript_SS).GetMethod("StartNewGame", BindingFlags.NonPublic | BindingFlags.Instance)
				.Invoke(Hud, new object[] { level, true, false });
			// 1.5 s lets the new level start before objects are placed.
			game.Do("wait 1.5");
		}
		return game;
	}

	// Puts a thing just ahead of the player, on the ground unless a height (from his middle) is given.
	static T Ahead<T>(T thing, float dx = 2, float dy = -1) where T : Component
	{
		// With the defaults, a player at (100, 3) puts the thing at (102, 2).
		thing.transform.position = P.transform.position + new Vector3(dx, dy, 0);
		return thing;
	}

	// The first copy of a prefab that the level sends in, well ahead of the player.
	static T Incoming<T>(Game game, string prefab) where T : Component
	{
		GameObject thing;
		// Polls up to 150 times at 0.1 s, that is 15 s of game time. If no clone appears, thing
		// stays null and the next line throws.
		for (int i = 0; (thing = GameObject.Find(prefab + "(Clone)")) == null && i < 150; i++)
			game.Do("wait 0.1");
		// More than 10 units ahead shows the object was freshly sent in and not yet in reach.
		Assert.True(Dx(thing.transform) > 10);
		return thing.GetComponent<T>();
	}

	static ObstacleScript_SS Obstacle(string name)
	{
		ObstacleScript_SS obstacle = GameObject.Find(name).GetComponent<ObstacleScript_SS>();
		// Reset first so an obstacle broken by an earlier hit is whole again before it is placed.
		obstacle.ResetObject();
		return Ahead(obstacle);
	}

	// A kicked missile or grenade arriving just behind Sam.
	static void ToSam(Game game, Component thing)
	{
		// 1.5 units to Sam's left; the 0.3 s wait lets the hit register.
		thing.transform.position = Sam.transform.position - new Vector3(1.5f, 0, 0);
		game.Do("wait 0.3");
	}

	// Half a second of running on, jumping what is in the way.
	static void RunOn(Game game)
	{
		game.Do("hold z", "wait 0.5", "release z");
	}

	static void KickIntoSam(Game game, MissileScript_SS missile)
	{
		// Launched just in front of the player and kicked with a 0.1 s tap of x, then moved behind
		// Sam so the kick lands.
		missile.SetNextMissileType(1);
		missile.Launch(Front);
		game.Do("hold x", "wait 0.1", "release x");
		ToSam(game, missile);
	}

	[Fact]
	public void RocksBreakForPointsWhileBoostingAndHurtOtherwise()
	{
		using (Game game = Level(3))
		{
			int score = P.GetScore();
			// Holding x keeps the player boosting through all five rocks.
			string screen = game.Do("hold x");
			for (int i = 0; i < 5; i++)
			{
				ObstacleScript_SS rock = Obstacle("rockA");
				screen += game.Do("wait 0.2", "screen");
				Assert.True(rock.GetIsBroken());
			}
			// Five broken rocks raise the score by 50 to 60. The screen is expected to show a "10"
			// label and the "x2" combo, with no health lost.
			Assert.InRange(P.GetScore(), score + 50, score + 60);
			Assert.Contains("Label \"10\"", screen);
			Assert.Contains("Label \"x2\"", screen);
			Assert.Equal(4, P.GetHealth());
			game.Do("release x", "wait 0.5");
			// Once x is released and the boost has worn off for 0.5 s, a rock still breaks but
			// costs one health, from 4 to 3.
			ObstacleScript_SS unboosted = Obstacle("rockB");
			game.Do("wait 0.3");
			Assert.True(unboosted.GetIsBroken() && P.GetHealth() == 3);
		}
	}

	[Fact]
	public void ASpikeTrapPlacedAgainIsWhole()
	{
		using (Game game = Level(7))
		{
			ObstacleScript_SS spikes = Obstacle("spiketrapA");
			game.Do("wait 0.3");
			Assert.True(spikes.GetIsBroken());
			// Runs on until the trap is placed somewhere else (its x changes) or the player dies.
			// The exact float comparison works because the trap does not move between placements.
			for (float x = spikes.transform.position.x; spikes.transform.position.x == x && P.GetHealth() > 0; )
				RunOn(game);
			Assert.True(Dx(spikes) > 0 && !spikes.GetIsBroken());
		}
	}

	[Fact]
	public void PickupsSpawnAheadAndGiveTheirEffectWithTheirText()
	{
		using (Game game = Level(9))
		{
			Transform pickup = GameObject.Find("pickupA").transform;
			// The spike hit costs a health and the half-second of x fills some rage. The type 0
			// check needs health below 4 and the type 3 check needs rage above 0.
			Obstacle("spiketrapA");
			game.Do("wait 1.8", "hold x", "wait 0.5", "release x");
			string[] texts = { "1-Up", "Combo Up!", "Combo Up!", "Rageless", "Slow" };
			foreach (int type in new[] { 0, 1, 2, 3, 4 })
			{
				// Parked far behind before each spawn, so the Dx check proves SpawnPickup itself
				// moved it ahead.
				pickup.position = new Vector3(-340, -30, 0);
				Assert.True(BaseObjectScript.theRandomGeneratorScript.SpawnPickup(type, 3.5f, 9f));
				Assert.True(Dx(pickup) > 5);
				float speed = P.GetForwardSpeedMin(), rage = P.GetRagePercent();
				pickup.position = P.transform.position;
				string screen = game.Do("wait 0.1", "screen");
				Assert.Contains("Label \"" + texts[type] + "\"", screen);
				// Combo pickups show the new multiplier: type 1 gives "x2" and type 2 gives "x3".
				Assert.True(type == 0 || type > 2 || screen.Contains("Label \"x" + (type + 1) + "\""));
				Assert.True(type != 3 || rage > 0 && P.GetRagePercent() == 0 && Hud.explosion_meter.transform.localScale.x == 0);
				Assert.True(type != 4 || P.GetForwardSpeedMin() < speed * 0.6f);
				game.Do("wait 0.5");
				// The 1-Up must bring health back to 4 and show the fourth icon, index 3.
				Assert.True(type != 0 || P.GetHealth() == 4 && Hud.health_icons[3].renderer.enabled);
			}
		}
	}

	[Fact]
	public void MissilesAreKickedBackWhileBoostingOrHurt()
	{
		using (Game game = Level(3))
		{
			MissileScript_SS missile = Incoming<MissileScript_SS>(game, "missile");
			game.Do("hold x");
			missile.transform.position = Front;
			string screen = game.Do("wait 0.1", "screen");
			// A boosted kick of the missile shows a "25" label.
			Assert.Contains("Label \"25\"", screen);
			game.Do("wait 0.2");
			Assert.True(missile.gameObject.active && Dx(missile) > 2);
			// The rock is placed 6 units beyond the kicked missile, which must break it and be
			// deactivated.
			ObstacleScript_SS rock = Ahead(Obstacle("rockA"), Dx(missile) + 6);
			game.Do("wait 0.3");
			Assert.True(rock.GetIsBroken() && !missile.gameObject.active);
			missile.SetNextMissileType(0);
			missile.Launch(Front);
			game.Do("wait 0.1");
			// A type 0 missile launched while boosting is absorbed, and the objective counter is
			// expected to read 3.
			Assert.True(P.GetObjectiveCounter() == 3 && !missile.gameObject.active);
			game.Do("release x", "wait 0.6");
			missile.SetNextMissileType(1);
			missile.Launch(Front);
			game.Do("wait 0.2");
			// Without the boost, a type 1 missile costs a health, from 4 to 3.
			Assert.True(P.GetHealth() == 3 && !missile.gameObject.active);
			// one launched inside a gap's death floor rises out of it and no further
			Transform gap = GameObject.Find("capRightA").transform;
			// The gap is moved 5 ahead and 20 below the player. The missile starts 8 below the gap
			// and must end 5 to 6 below it after a second.
			gap.position = P.transform.position + new Vector3(5, -20, 0);
			missile.Launch(gap.position + new Vector3(15, -8, 0));
			game.Do("wait 1");
			Assert.True(missile.gameObject.active);
			Assert.InRange(missile.transform.position.y - gap.position.y, -6, -5);
		}
	}

	[Fact]
	public void FrogsArePuntedForPointsAndTheObjective()
	{
		using (Game game = Level(7))
		{
			// After one second no frog has appeared yet, so Incoming waits for the first one sent
			// in.
			game.Do("wait 1");
			Assert.Null(GameObject.Find("frog(Clone)"));
			PuntableScript_SS frog = Ahead(Incoming<PuntableScript_SS>(game, "frog"), 2, -0.6f);
			string screen = game.Do("wait 0.2", "screen");
			Assert.Contains("Label \"6\"", screen);
			Assert.Contains("Label \"34\"", screen);
			// A single punt counts one touch and sends the frog faster than the player.
			Assert.True(frog.GetNumPlayerTouches() == 1 && frog.rigidbody.velocity.x > P.rigidbody.velocity.x);
		}
	}

	[Fact]
	public void BombsAreBootedWhileBoostingOrExplode()
	{
		using (Game game = Level(9))
		{
			SeriousBombScript_SS bomb = Incoming<SeriousBombScript_SS>(game, "seriousBomb");
			game.Do("hold x");
			bomb.transform.position = Front;
			string screen = game.Do("wait 0.2", "screen");
			Assert.True(bomb.GetIsKickedByPlayer());
			Assert.Contains("Label \"10\"", screen);
			Assert.Contains("Label \"22\"", screen);
			game.Do("release x", "wait 1");
			bomb.Launch(Front);
			// Zeroing its velocity keeps the bomb in front of the player. Without the boost it
			// explodes, costing a health and deactivating the bomb.
			bomb.rigidbody.velocity = new Vector3();
			game.Do("wait 0.3");
			Assert.True(P.GetHealth() == 3 && !bomb.gameObject.active);
		}
	}

	[Fact]
	public void KickedMissilesAndGrenadesWearSamDownThenCatchingHimWins()
	{
		using (Game game = Level(15))
		{
			Assert.True(Sam.gameObject.active && Dx(Sam) > 10);
			MissileScript_SS missile = Incoming<MissileScript_SS>(game, "missile");
			// Three kicked missiles leave Sam at 3 health, which is also shown as a "3" label. The
			// boosted grenade brings him to 2, and two more missiles bring him to 0.
			for (int hit = 0; hit < 3; hit++)
				KickIntoSam(game, missile);
			Assert.Equal(3, Sam.GetHealth());
			Assert.Contains("Label \"3\"", game.Do("screen"));
			SeriousBombScript_SS grenade = Incoming<SeriousBombScript_SS>(game, "seriousBomb");
			grenade.SetBombType(3);
			game.Do("hold x");
			grenade.transform.position = Front;
			game.Do("wait 0.1", "release x");
			Assert.True(grenade.GetIsKickedByPlayer());
			ToSam(game, grenade);
			Assert.Equal(2, Sam.GetHealth());
			KickIntoSam(game, missile);
			KickIntoSam(game, missile);
			// At 0 health the castle is expected to be loaded. RunOn then repeats up to 40 times
			// until the player reaches it.
			Assert.True(Sam.GetHealth() == 0 && BaseObjectScript.theRandomGeneratorScript.GetIsCastleLoaded());
			for (int i = 0; i < 40 && !P.IsCastleHit(); i++)
				RunOn(game);
			// Catching Sam starts the happy ending in slow motion, with Time.timeScale below 1.
			Assert.True(P.IsHappyEndingSlowMoActive() && Time.timeScale < 1);
			Assert.Matches("Label \"(You Totally Just|Sam Deserved|Totally / Radical|You Actually|Sam Go)", game.Do("screen"));
			Assert.Contains("Level Complete", game.Do("wait 10", "screen"));
		}
	}

	[Fact]
	public void AtTheCastleDistanceSamAppearsAndCatchingHimWins()
	{
		using (Game game = Level(3))
		{
			RandomLevelGeneratorScript_SS level = BaseObjectScript.theRandomGeneratorScript;
			// Level 3's castle sits at 650. It is moved to 150 past the player so that Sam and the
			// castle appear within the test's waits.
			Assert.Equal(650, level.GetCastleDistance());
			level.SetCastleDistance((int)X + 150);
			for (int i = 0; i < 40 && !Sam.gameObject.active; i++)
				game.Do("wait 0.5");
			Assert.True(level.GetIsCastleLoaded());
			// Sam, and later the castle, are expected between 60 before and 20 after the castle
			// distance.
			Assert.InRange(Sam.transform.position.x, level.GetCastleDistance() - 60, level.GetCastleDistance() + 20);
			for (int i = 0; i < 40 && !P.IsCastleHit(); i++)
				game.Do("wait 0.5");
			Assert.InRange(GameObject.Find("castle").transform.position.x, level.GetCastleDistance() - 60, level.GetCastleDistance() + 20);
			Assert.Matches("Label \"(Victory|Winning|You / Totally|Mission|You / Rule)", game.Do("screen"));
			Assert.Contains("Level Complete", game.Do("wait 10", "screen"));
		}
	}

	[Fact]
	public void EachSpikeTrapHitTakesAHealthIconAndAtNoneTheLevelRestarts()
	{
		using (Game game = Level(7))
		{
			// Health counts down from 3 to 0. Each hit must hide the icon at the new health's
			// index, so the icons go 3, 2, 1, 0 in turn.
			for (int health = 3; health >= 0; health--)
			{
				Obstacle("spiketrapA");
				string hit = game.Do("wait 0.2", "screen");
				Assert.True(P.GetHealth() == health && !Hud.health_icons[health].renderer.enabled);
				Assert.Contains("DrawTexture \"blackSquare_tex\" (0,0 960x640)", hit);
				Assert.InRange(Dx(P.playerSquibsObj.transform), -8, 0);
				// The head comes off on every hit except the last, when health reaches 0.
				Assert.Equal(health > 0, hit.Contains("CloneAndDetachHead"));
				game.Do("wait 1.5");
			}
			Assert.True(P.isDead);
			Assert.Matches("Label \"[^\"]+\" \\(0,0 960x640\\)", game.Do("screen"));
			// The restart is expected after more than 0.7 s and within 1.2 s of the death; health
			// then returns to 4.
			Assert.DoesNotContain("RestartGame", game.Do("wait 0.7"));
			Assert.Contains("RestartGame", game.Do("wait 0.5"));
			Assert.Equal(4, P.GetHealth());
		}
	}
}
