// Builds in code the scene that Unity would load from the game's scene file: the objects, components and field values the
// scripts expect, with blank placeholders for the art (textures, materials, sounds) and clips that only have a length.
using System.Reflection;
using UnityEngine;

/// <summary>
/// Creates the whole playable scene in code, all of it from Build, with no scene file. The helpers
/// below it each make one kind of object and return it, so a result can be stored in a script field
/// and chained straight away. Each placeholder material is named after its object, which keeps them
/// apart.
/// </summary>
public static class GameScene
{
	// Prefabs are assets, not scene objects: kept out of the scene, far away
	static readonly Vector3 Far = new Vector3(-1000, -1000, 0);

	// terrainList: each piece's width (terrainSize[0]); 0, 2, 3, 5 are gaps over a TerrainDeath floor, 8 ends ground before a gap
	static readonly float[] pieceWidth = { 5, 5, 5, 5, 5, 5, 5, 15, 5, 10, 10 };

	/// <summary>
	/// Steps run in dependency order: each object is created before anything reads it. The health
	/// icons exist before their animator copies icon 0's position, the shared desert material
	/// exists before the terrain uses it, and the heads and pickup exist before the objects
	/// controller stores them.
	/// </summary>
	public static void Build()
	{
		Engine.Reset();
		// the project's gravity: strong enough that a held jump goes higher and further than a tap ("Hold to jump further")
		Physics.gravity = V(0, -50, 0);

		// game state, sounds and music
		var music = Obj("music", V(0, 0, 0));
		// The music object gets its own AudioSource and clip and is then handed to the main script
		// as musicObj.
		music.AddComponent<AudioSource>().clip = Clip("music_desert");
		var main = Obj("MainScript", V(0, 0, 0));
		main.AddComponent<AudioSource>();
		var mainScript = main.AddComponent<MainScript_SS>();
		mainScript.musicObj = music;
		// A name's place in this list is the index its clip gets in soundClips, so the order
		// matters. SoundNames (14-19) and AudioManager.audioIndex (27-47) match these places. For
		// example, click_noise_1 is the fifteenth name, index 14, which is SoundNames.ClickNoise1.
		// serious_bomb_hit_player is index 27, SERIOUS_BOMB_HIT_PLAYER.
		string[] sounds = ("pickup click head_chosen dehead frog_croak obstacle_smash sound_06 squibs kamikaze objective "
			+ "explosion rock_kick sound_12 coin click_noise_1 click_noise_2 click_noise_3 click_noise_challenge new_high_score "
			+ "player_got_hit sound_20 sound_21 sound_22 sound_23 sound_24 sound_25 end_of_level serious_bomb_hit_player "
			+ "serious_bomb_attacked sam_shocked sam_launch_missile sam_equip_bomb sam_uh_oh death_sam sam_explode sam_eaten "
			+ "sam_start_game_a sam_start_game_b sam_start_game_c sam_start_game_d sam_death_a sam_death_b sam_death_c "
			+ "sam_death_d sam_taunt_a sam_taunt_b sam_taunt_c sam_taunt_d").Split(' ');
		// Sized to the name count, 48, so soundClips[47] is sam_taunt_d, matching SAM_TAUNT_D.
		mainScript.soundClips = new AudioClip[sounds.Length];
		for (int i = 0; i < sounds.Length; i++)
			mainScript.soundClips[i] = Clip(sounds[i]);

		// HUD: styles, art, and its 3D objects seen by the title and HUD cameras
		var hud = Obj("HUD", V(0, 0, 0)).AddComponent<HUDScript_SS>();
		// Style changes the GUIStyle object already held in the HUD field rather than replacing
		// it. Because it returns that same object, the alignment can be set on the result, as the
		// button styles do below.
		Style(hud.SmallTextStyle, 18);
		Style(hud.MediumTextStyle, 22);
		Style(hud.LargeTextStyle, 30);
		Style(hud.HugeBoinkTextStyle, 44);
		Style(hud.RegularButtonTextStyle, 26).alignment = TextAnchor.MiddleCenter;
		Style(hud.ButtonStyle_A, 20).alignment = TextAnchor.MiddleCenter;
		Style(hud.blankStyle, 20);
		// One Material object is shared by this HUD field and every terrain piece, because Terrain
		// passes it into Mesh instead of letting Mesh make a new placeholder per piece.
		Material desertTerrain = Mat("desertTerrain_Mat");
		hud.desertTerrain_Mat = desertTerrain;
		hud.desertBackground_Mat = Mat("desertBackground_Mat");
		// Runs after the two materials above are assigned, so it only fills fields that are still
		// null and leaves those two objects in place.
		BlankArt(hud);

		// title screen, seen by the title camera (32 px a unit): Play/Stats markers left of centre, Quit low on the right
		var titleCam = Obj("TitleCamera", V(0, 100, -10));
		titleCam.AddComponent<Camera>();
		// WithAnim reuses the object's Animation component if it has one. The next call therefore
		// adds the 0.5 s show and hide clips to the same component that already holds the 1 s
		// intro clip.
		hud.titleContainer = WithAnim(Mesh("title_logo", V(0, 106, 2)), 1f, "title_intro");
		WithAnim(hud.titleContainer, 0.5f, "title_show", "title_hide");
		hud.bombLogo = WithAnim(Mesh("bomb_logo", V(0, 99, 3)), 1f, "bomb_logo_intro");
		WithAnim(hud.bombLogo, 0.5f, "bomb_logo_show", "bomb_logo_hide");
		// Depths put the kamikaze logo (z 1) in front of the title (z 2) and the bomb logo (z 3),
		// as seen from the title camera at z -10.
		hud.bombLogoKamikaze = WithAnim(Mesh("bomb_logo_kamikaze", V(0, 98.5f, 1)), 0.5f, "kamikaze_logo_show", "kamikaze_logo_hide");
		WithAnim(hud.bombLogoKamikaze, 1f, "kamikaze_logo_explode");
		// Parented to the kamikaze logo, so the marker stays 1.8 above it wherever the logo moves.
		hud.marker_head_hudSquibs = Obj("marker_head_hudSquibs", V(0, 1.8f, 0), hud.bombLogoKamikaze);
		// At 32 px a unit, relative to the camera at (0, 100): x -4.6875 is 150 px left, and y
		// 97.8125 is 70 px below centre. Stats sits at 150 px below, and the Quit marker is 320 px
		// right and 250 px below.
		hud.playButtonMarker = Obj("playButtonMarker", V(-4.6875f, 97.8125f, 0));
		hud.statsButtonMarker = Obj("statsButtonMarker", V(-4.6875f, 95.3125f, 0));
		hud.moreGamesButtonMarker = Obj("moreGamesButtonMarker", V(10, 92.1875f, 0));
		// An effect prefab parked at Far with 10 added to z. It carries its own AudioSource, so
		// the sound belongs to that one object.
		hud.fireworkObj = EffectPrefab("firework", Far + V(0, 0, 10));
		hud.fireworkObj.AddComponent<AudioSource>().clip = Clip("firework");

		// in-game HUD, seen by the HUD camera: health top left, rage meter and objective counter at the bottom
		var hudCam = Obj("HUDCamera", V(0, -100, -10));
		hudCam.AddComponent<Camera>();
		hud.health_icons = new GameObject[5];
		for (int i = 0; i < hud.health_icons.Length; i++)
			hud.health_icons[i] = Mesh("health_icon_" + (i + 1), V((40 + 45 * i - 480) / 32f, -91.25f, 0));
		// Placed at icon 1's world position, so the health_icons loop must run first.
		hud.health_icon_animator = WithAnim(Obj("health_icon_animator", hud.health_icons[0].transform.position), 0.5f, "health_icon_damaged", "health_icon_1up");
		// The flash starts hidden and sits 0.1 toward the camera so it covers the icon.
		Mesh("health_icon_flash", V(0, 0, -0.1f), hud.health_icon_animator).renderer.enabled = false;
		hud.rageMeter = WithAnim(Mesh("rage_meter", V(0, -108.4f, 0)), 0.5f, "rage_meter_bounce");
		hud.explosion_meter = Mesh("explosion_meter", V(0, 0, -0.1f), hud.rageMeter);
		// Starts with zero x and y scale, so the meter draws nothing until its scale is changed.
		hud.explosion_meter.transform.localScale = V(0, 0, 1);
		hud.objectiveMarker = Obj("objectiveMarker", V(5, -107.2f, 0));
		hud.objectiveObj_animator = WithAnim(Obj("objectiveObj_animator", V(3.75f, -107.2f, 0)), 0.5f, "objective_counter_bounce");
		// All six objective meshes hang under one animator and start hidden. Each uses its own
		// name_Mat placeholder.
		hud.objectiveObj_cactus = ObjectiveMesh("objectiveObj_cactus", hud.objectiveObj_animator);
		hud.objectiveObj_jungleLog = ObjectiveMesh("objectiveObj_jungleLog", hud.objectiveObj_animator);
		hud.objectiveObj_missile = ObjectiveMesh("objectiveObj_missile", hud.objectiveObj_animator);
		hud.objectiveObj_bomb = ObjectiveMesh("objectiveObj_bomb", hud.objectiveObj_animator);
		hud.objectiveObj_puntable = ObjectiveMesh("objectiveObj_puntable", hud.objectiveObj_animator);
		hud.objectiveObj_sam = ObjectiveMesh("objectiveObj_sam", hud.objectiveObj_animator);

		// cameras, achievements, leaderboard
		var cameras = Obj("Cameras", V(0, 0, 0)).AddComponent<CameraScript_SS>();
		// Tagged MainCamera, the tag Unity's Camera.main looks for. Its start position equals the
		// player's start plus CameraScript_SS.playerOffset: (2, 1, 0) + (8, 3, -20) = (10, 4,
		// -20).
		cameras.camGameObj = Obj("Main Camera", V(10, 4, -20), null, "MainCamera");
		cameras.camGameObj.AddComponent<Camera>();
		cameras.titleCamGameObj = titleCam;
		cameras.hudCamGameObj = hudCam;
		// The achievements and leaderboard objects only need to exist: no field is set on either.
		Obj("Achievements", V(0, 0, 0)).AddComponent<AchievementScript_SS>();
		Obj("Leaderboard", V(0, 0, 0)).AddComponent<LeaderboardScript_SS>();

		// the heads the kamikaze can wear
		var heads = Obj("heads", V(-40, 15, 0));
		heads.AddComponent<Rigidbody>().isKinematic = true;
		// A constant downward force of 5 on the kinematic heads holder, which parents every
		// wearable head built below.
		heads.AddComponent<ConstantForce>().force = V(0, -5, 0);
		var headsScript = heads.AddComponent<HeadsScript_SS>();
		headsScript.parkerHead = Head("head_parker", heads);
		headsScript.knightHead = Head("head_knight", heads);
		headsScript.zombieSamHead = Head("head_zombieSam", heads);
		headsScript.kleerHead = Head("head_kleer", heads);
		headsScript.pumpkinHead = Head("head_pumpkin", heads);
		headsScript.werebullHead = Head("head_werebull", heads);

		// the player: a solid 1x2 body on the ground, its touch trigger, attack trigger, animated mesh and effects
		var player = Box("kamikaze", V(2, 1, 0), V(1, 2, 1), "Player");
		player.AddComponent<Rigidbody>();
		player.AddComponent<AudioSource>();
		var playerScript = player.AddComponent<PlayerScript_SS>();
		// The touch trigger is 0.1 larger on each side than the solid body, so trigger contacts
		// come before the body collides.
		Box("playerCollision", V(0, 0, 0), V(1.2f, 2.2f, 1.2f), "PlayerCollision", player, true);
		playerScript.attackCollisionObj = Box("attackCollision", V(0.5f, 0, 0), V(3.5f, 3, 2), "PlayerCollision", player, true);
		// Centred 0.5 ahead and 3.5 wide, the attack trigger reaches from -1.25 to 2.25 along x.
		// It starts inactive.
		playerScript.attackCollisionObj.active = false;
		// The clips only have a length. Run and attack loop, and the jump, ending, reborn and
		// hidden clips use the default wrap mode.
		playerScript.playerAnimObj = WithAnim(Obj("kamikaze_anim", V(0, 0, 0), player), 0.8f, WrapMode.Loop, "kamikaze_run");
		WithAnim(playerScript.playerAnimObj, 0.5f, WrapMode.Loop, "kamikaze_attack");
		WithAnim(playerScript.playerAnimObj, 0.6f, "kamikaze_jump", "kamikaze_doublejump");
		WithAnim(playerScript.playerAnimObj, 1.5f, "kamikaze_happy_ending", "kamikaze_happy_endingB", "kamikaze_happy_endingC", "kamikaze_happy_endingD");
		WithAnim(playerScript.playerAnimObj, 1f, "kamikaze_reborn");
		WithAnim(playerScript.playerAnimObj, 0.5f, "kamikaze_hidden");
		playerScript.renderMeshObj = Mesh("kamikaze_body", V(0, 0, 0), playerScript.playerAnimObj);
		playerScript.marker_headsPos = Obj("marker_headsPos", V(0, 1.2f, 0), player);
		playerScript.rageFXMarkerA = Obj("marker_rageFX_handA", V(0.5f, 0.3f, 0), player);
		playerScript.rageFXMarkerB = Obj("marker_rageFX_handB", V(-0.4f, 0.3f, 0), player);
		playerScript.fireEmitterObj = Emitter("fire_emitter", V(-0.5f, -0.8f, 0), player);
		playerScript.dustEmitterObj = Emitter("dust_emitter", V(-0.5f, -1, 0), player);
		playerScript.explodeEmitterObj = Emitter("explode_emitter", V(0, 0, 0), player);
		playerScript.boostAttackEmitterObj = Emitter("boost_attack_emitter", V(0.5f, 0, 0), player);
		playerScript.boostAttackEmitterObj.AddComponent<AudioSource>().clip = Clip("attack_loop");
		playerScript.rageFXEmitterObjA = Emitter("rageFX_emitterA", V(0.5f, 0.3f, 0), player);
		playerScript.rageFXEmitterObjB = Emitter("rageFX_emitterB", V(-0.4f, 0.3f, 0), player);
		playerScript.boostTrailEmitterObj = Obj("boost_trail", V(0, 0, 0), player);
		playerScript.boostTrailEmitterObj.AddComponent<TrailRenderer>().material = Mat("boost_trail_Mat");
		// The squib object is placed well away from the play area, at (-100, -30), rather than
		// under the player.
		playerScript.playerSquibsObj = WithAnim(Obj("kamikaze_squibs", V(-100, -30, 0)), 1f, WrapMode.Loop, "kamikaze_squibber_idle");
		WithAnim(playerScript.playerSquibsObj, 1.5f, "kamikaze_squibber_explode_slow", "kamikaze_squibber_explode_slowB", "kamikaze_squibber_explode_slowC");
		WithAnim(playerScript.playerSquibsObj, 0.8f, "kamikaze_squibber_explode_fast", "kamikaze_squibber_explode_fastB");
		Mesh("kamikaze_squibs_mesh", V(0, 0, 0), playerScript.playerSquibsObj);
		// Both death effects are self-removing prefabs parked at Far.
		playerScript.deathGenericFX = EffectPrefab("death_generic_fx", Far);
		playerScript.deathTerrainFX = EffectPrefab("death_terrain_fx", Far);
		playerScript.jumpAudioClip = Clip("jump");

		// Sam, the boss, with the clips whose events throw his bomb and fire his grenade launcher; wide enough that the
		// player's touch reaches him where he is held, 1.25 ahead, once the player has caught up
		var sam = Box("Sam", V(20, 1, 0), V(1.4f, 2, 1), "Sam");
		sam.AddComponent<Rigidbody>();
		WithAnim(sam, 0.8f, WrapMode.Loop, "sam_run_right", "sam_run_right_damaged", "sam_run_left", "sam_run_left_damaged");
		WithAnim(sam, 0.6f, "sam_jump");
		WithAnim(sam, 0.5f, "sam_damaged");
		WithAnim(sam, 1f, "sam_holding_weapon_in_left_hand", "sam_fire_weapon", "sam_throw_bomb");
		WithAnim(sam, 0.3f, "sam_set_running_left", "sam_set_running_right");
		// The event times lie inside the 1 s clips made above: 0.5 s into sam_fire_weapon and 0.6
		// s into sam_throw_bomb.
		sam.animation.AddEvent("sam_fire_weapon", 0.5f, "LaunchMissileFromSam");
		sam.animation.AddEvent("sam_throw_bomb", 0.6f, "BombThrowRelease");
		var samScript = sam.AddComponent<SamBossScript_SS>();
		Mesh("sam_body", V(0, 0, 0), sam);
		samScript.headObj = Mesh("sam_head", V(0, 1.3f, 0), sam);
		samScript.bombMarker = Obj("sam_bombMarker", V(-0.6f, 1.2f, 0), sam);
		samScript.missileMarker = Obj("sam_missileMarker", V(0.7f, 0.6f, 0), sam);
		samScript.missileLauncherObj = Mesh("sam_missileLauncher", V(0.6f, 0.5f, 0), sam);
		// Sam's squib object is separate from Sam, at (-150, -20), with its star emitters as
		// children.
		samScript.samSquibsObj = WithAnim(Obj("sam_squibs", V(-150, -20, 0)), 1.5f, "sam_explode");
		Mesh("sam_squibs_mesh", V(0, 0, 0), samScript.samSquibsObj);
		samScript.starFX = Emitter("sam_starFX", V(0, 0, 0), samScript.samSquibsObj);
		samScript.starSmallFX = Emitter("sam_starSmallFX", V(0, 0, 0), samScript.samSquibsObj);

		// level generator: terrain prefabs, the ground under the start (to x = 65), pooled caps and its trigger volume
		var generator = Obj("RandomLevelGenerator", V(0, 0, 0)).AddComponent<RandomLevelGeneratorScript_SS>();
		// An untagged trigger 1 wide, 100 high and 20 deep at x 35. It is tall and deep enough
		// that the player crosses it at any height.
		generator.triggerObj = Box("TriggerVolume_GenerateLevelSection", V(35, 0, 0), V(1, 100, 20), null, null, true);
		generator.triggerObj.AddComponent<TriggerVolumeScript_SS>();
		generator.terrainList = new Object[pieceWidth.Length];
		for (int i = 0; i < pieceWidth.Length; i++)
			generator.terrainList[i] = Prefab(Terrain(i, "terrain_" + i, Far, desertTerrain));
		generator.castleList = new Object[] { Prefab(Mesh("castle", Far)) };
		foreach (string castleScene in new[] { "LC_castle_inflated", "LC_castle_cardboard", "LC_castle_propped" })
			Engine.AdditiveLevels[castleScene] = (GameObject)generator.castleList[0];
		// Each piece's collider is centred at half its width, so its position is its left edge.
		// Kind 7 is 15 wide, placed at -40, -25, -10, 5, 20 and 35, which covers -40 to 50.
		// terrain_start then covers 50 to 65.
		for (int i = 0; i < 6; i++)
			Terrain(7, "terrain_intro_" + i, V(-40 + 15 * i, 0, 0), desertTerrain);
		generator.startingTerrainObj = Terrain(7, "terrain_start", V(50, 0, 0), desertTerrain);
		// The caps are ordinary kind 6 and kind 8 pieces placed at negative x, away from the start
		// ground. The right caps therefore carry kind 8's gap_death child.
		Terrain(6, "capLeftA", V(-50, 0, 0), desertTerrain);
		Terrain(6, "capLeftB", V(-60, 0, 0), desertTerrain);
		Terrain(6, "capLeftC", V(-65, 0, 0), desertTerrain);
		Terrain(8, "capRightA", V(-70, 0, 0), desertTerrain);
		Terrain(8, "capRightB", V(-80, 0, 0), desertTerrain);
		Terrain(8, "capRightC", V(-85, 0, 0), desertTerrain);

		// pooled obstacles, pickup and scenery
		Obstacle("spiketrapA", V(-50, 0, 0), false);
		Obstacle("spiketrapB", V(-60, 0, 0), false);
		Obstacle("rockA", V(-125, 0, 0), true);
		Obstacle("rockB", V(-130, 0, 0), true);
		// A trigger tagged Pickup, worth 1 point, with four coloured spark meshes as children.
		var pickup = Box("pickupA", V(-340, -30, 0), V(1.5f, 1.5f, 1.5f), "Pickup", null, true);
		var pickupScript = pickup.AddComponent<PickupScript_SS>();
		pickupScript.myPointVal = 1;
		pickupScript.sparkObjRed = Mesh("spark_red", V(0, 0, 0), pickup);
		pickupScript.sparkObjGreen = Mesh("spark_green", V(0, 0, 0), pickup);
		pickupScript.sparkObjBlue = Mesh("spark_blue", V(0, 0, 0), pickup);
		pickupScript.sparkObjYellow = Mesh("spark_yellow", V(0, 0, 0), pickup);
		Mesh("bush1", V(-30, 0, 1), null, "Environment");
		Mesh("bush2", V(-25, 0, -1), null, "Environment");
		Mesh("grass1", V(-22, 0, 1), null, "Environment");

		// backgrounds of the two themes
		Mesh("skybox", V(0, 10, 80), null, "Skybox_bg", hud.desertBackground_Mat);
		// Both theme parents sit at z 60. Every jungle child renderer starts disabled, so only the
		// desert backdrop shows at first.
		var desert = Obj("desert_background", V(0, 0, 60), null, "Desert");
		Mesh("desert_hills", V(0, 0, 0), desert);
		Mesh("desert_cacti", V(0, 0, -10), desert);
		var jungle = Obj("jungle_background", V(0, 0, 60), null, "Jungle");
		Mesh("jungle_trees", V(0, 0, 0), jungle).renderer.enabled = false;
		Mesh("jungle_vines", V(0, 0, -10), jungle).renderer.enabled = false;

		// objects controller with its missile, bomb and frog prefabs
		var controller = Obj("ObjectsController", V(0, 0, 0)).AddComponent<ObjectsController_SS>();
		controller.missilePrefab = Missile();
		controller.bombPrefab = Bomb();
		controller.puntablePrefab = Frog();
		// The controller receives the scene's pickup and heads holder created earlier, not copies.
		controller.pickupA = pickup;
		controller.playerHeads = heads;
	}

	/// <summary>
	/// Builds one piece whose left edge is at pos. Kinds 0, 2, 3 and 5 are only a death floor: 4
	/// high, centred at y -8, spanning -10 to -6, with no mesh. Other kinds are solid ground 10
	/// high whose top is at y 0. Kind 8 also gets a 20-wide death floor starting at its right edge.
	/// For example, w = 10 gives ground 0-10 and death 10-30.
	/// </summary>
	static GameObject Terrain(int kind, string name, Vector3 pos, Material material)
	{
		float w = pieceWidth[kind];
		if (kind == 0 || kind == 2 || kind == 3 || kind == 5)
			return Box(name, pos, V(w, 4, 10), "TerrainDeath", null, false, V(w / 2, -8, 0));
		// Kind 8 is tagged TerrainPreGap instead of Terrain.
		var piece = Box(name, pos, V(w, 10, 10), kind == 8 ? "TerrainPreGap" : "Terrain", null, false, V(w / 2, -5, 0));
		Mesh("mesh", V(0, 0, 0), piece, null, material);
		if (kind == 8)
			Box("gap_death", V(w, 0, 0), V(20, 4, 10), "TerrainDeath", piece, false, V(10, -8, 0));
		return piece;
	}

	/// <summary>
	/// Obstacles are triggers tagged ObstacleDamage, with the collider centred at half height so
	/// the bottom sits at pos.y. Rocks are 1.5 x 1.5 and worth 10 points; spike traps are 2 x 1 and
	/// worth 5. Both deal 1 damage. Only rocks get desert and jungle meshes and materials, with the
	/// jungle mesh hidden.
	/// </summary>
	static void Obstacle(string name, Vector3 pos, bool isRock)
	{
		Vector3 size = isRock ? V(1.5f, 1.5f, 2) : V(2, 1, 2);
		var obstacle = Box(name, pos, size, "ObstacleDamage", null, true, V(0, size.y / 2, 0));
		obstacle.AddComponent<MeshRenderer>().material = Mat(name + "_Mat");
		var script = obstacle.AddComponent<ObstacleScript_SS>();
		script.isRock = isRock;
		script.damage = 1;
		script.myPointVal = isRock ? 10 : 5;
		if (isRock)
		{
			script.desertMesh = Mesh(name + "_desert", V(0, 0, 0), obstacle);
			script.jungleMesh = Mesh(name + "_jungle", V(0, 0, 0), obstacle);
			script.jungleMesh.renderer.enabled = false;
			script.desertMat = Mat("rock_desert_Mat");
			script.jungleMat = Mat("rock_jungle_Mat");
		}
	}

	/// <summary>
	/// A trigger with no tag and a kinematic body that ignores gravity. Its smoke emitters sit at
	/// ±0.8, the two ends of its 1.6 length.
	/// </summary>
	static GameObject Missile()
	{
		var missile = Prefab(Box("missile", Far, V(1.6f, 0.6f, 1), null, null, true));
		var body = missile.AddComponent<Rigidbody>();
		body.isKinematic = true;
		body.useGravity = false;
		WithAnim(missile, 1f, WrapMode.Loop, "missile_idle", "missile_idle_tiny");
		WithAnim(missile, 0.5f, "missile_kicked");
		var script = missile.AddComponent<MissileScript_SS>();
		script.meshA_red = Mesh("missile_red", V(0, 0, 0), missile);
		script.meshB_greenL = Mesh("missile_greenL", V(0, 0, 0), missile);
		script.meshC_greenR = Mesh("missile_greenR", V(0, 0, 0), missile);
		script.smokeFXObj_left = Emitter("missile_smoke_left", V(-0.8f, 0, 0), missile);
		script.smokeFXObj_right = Emitter("missile_smoke_right", V(0.8f, 0, 0), missile);
		script.explosionFXObj = Emitter("missile_explosion", V(0, 0, 0), missile);
		return missile;
	}

	/// <summary>
	/// Unlike the missile, the bomb's collider is solid and tagged SeriousBomb. It has a Rigidbody
	/// and a ConstantForce, and its script has a downForce of -15.
	/// </summary>
	static GameObject Bomb()
	{
		var bomb = Prefab(Box("seriousBomb", Far, V(1, 1, 1), "SeriousBomb"));
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<ConstantForce>();
		WithAnim(bomb, 0.5f, "serious_bomb_grow");
		var script = bomb.AddComponent<SeriousBombScript_SS>();
		script.downForce = -15;
		script.redMeshObj = Mesh("bomb_red", V(0, 0, 0), bomb);
		script.whiteMeshObj = Mesh("bomb_white", V(0, 0, 0), bomb);
		script.redGrenadeMeshObj = Mesh("grenade_red", V(0, 0, 0), bomb);
		script.greenGrenadeMeshObj = Mesh("grenade_green", V(0, 0, 0), bomb);
		script.fuseFXObj = Emitter("bomb_fuse", V(0, 0.6f, 0), bomb);
		script.explosionFXObj = Emitter("bomb_explosion", V(0, 0, 0), bomb);
		return bomb;
	}

	/// <summary>
	/// A solid collider tagged Puntable with a downForce of -10. Each kicked mesh carries its own
	/// particle emitter, which starts with emission off.
	/// </summary>
	static GameObject Frog()
	{
		var frog = Prefab(Box("frog", Far, V(0.8f, 0.8f, 0.8f), "Puntable"));
		frog.AddComponent<Rigidbody>();
		frog.AddComponent<ConstantForce>();
		var script = frog.AddComponent<PuntableScript_SS>();
		script.downForce = -10;
		script.animalObjA_idle = Mesh("frogA_idle", V(0, 0, 0), frog);
		script.animalObjB_idle = Mesh("frogB_idle", V(0, 0, 0), frog);
		script.animalObjA_kicked = Mesh("frogA_kicked", V(0, 0, 0), frog);
		script.animalObjA_kicked.AddComponent<ParticleEmitter>().emit = false;
		script.animalObjB_kicked = Mesh("frogB_kicked", V(0, 0, 0), frog);
		script.animalObjB_kicked.AddComponent<ParticleEmitter>().emit = false;
		return frog;
	}

	/// <summary>
	/// Each head is a mesh 0.4 above the holder's origin with a solid 0.8 cube collider.
	/// </summary>
	static GameObject Head(string name, GameObject heads)
	{
		var head = Mesh(name, V(0, 0.4f, 0), heads);
		head.AddComponent<BoxCollider>().size = V(0.8f, 0.8f, 0.8f);
		return head;
	}

	static GameObject ObjectiveMesh(string name, GameObject animator)
	{
		var mesh = Mesh(name, V(0, 0, 0), animator);
		mesh.renderer.enabled = false;
		return mesh;
	}

	/// <summary>
	/// The tag is set only when one is given. The parent is set before localPosition, so the
	/// position is relative to the parent; without a parent it is a world position.
	/// </summary>
	static GameObject Obj(string name, Vector3 localPos, GameObject parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (tag != null)
			go.tag = tag;
		if (parent != null)
			go.transform.parent = parent.transform;
		go.transform.localPosition = localPos;
		return go;
	}

	/// <summary>
	/// By default the collider is solid (trigger false) and centred on the object (center is a zero
	/// vector).
	/// </summary>
	static GameObject Box(string name, Vector3 localPos, Vector3 size, string tag = null, GameObject parent = null, bool trigger = false, Vector3 center = default(Vector3))
	{
		var go = Obj(name, localPos, parent, tag);
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = center;
		box.isTrigger = trigger;
		return go;
	}

	static GameObject Mesh(string name, Vector3 localPos, GameObject parent = null, string tag = null, Material material = null)
	{
		var go = Obj(name, localPos, parent, tag);
		// When no material is passed, each call makes a new placeholder named name_Mat. Passing
		// one shares that exact object.
		go.AddComponent<MeshRenderer>().material = material ?? Mat(name + "_Mat");
		return go;
	}

	static GameObject Emitter(string name, Vector3 localPos, GameObject parent = null)
	{
		var go = Obj(name, localPos, parent);
		// Emitters start with emission off. The particle material is a placeholder named name_Mat.
		go.AddComponent<ParticleEmitter>().emit = false;
		go.AddComponent<ParticleAnimator>();
		go.AddComponent<ParticleRenderer>().material = Mat(name + "_Mat");
		return go;
	}

	// A one-shot particle effect: its copies remove themselves once their particles are gone
	static GameObject EffectPrefab(string name, Vector3 pos)
	{
		var effect = Prefab(Emitter(name, pos));
		// autodestruct is set on the ParticleAnimator, the component that, per the comment above,
		// ends a copy once its particles are gone.
		effect.GetComponent<ParticleAnimator>().autodestruct = true;
		return effect;
	}

	static GameObject WithAnim(GameObject go, float length, params string[] clips)
	{
		return WithAnim(go, length, WrapMode.Default, clips);
	}

	/// <summary>
	/// Every clip in one call gets the same length and wrap mode. Different lengths take separate
	/// calls on the same object.
	/// </summary>
	static GameObject WithAnim(GameObject go, float length, WrapMode mode, params string[] clips)
	{
		Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string clip in clips)
			animation.AddClip(clip, length, mode);
		return go;
	}

	static GameObject Prefab(GameObject go)
	{
		// The object is only flagged. It still exists where it was built, which is why prefabs are
		// placed at Far.
		go.isPrefab = true;
		return go;
	}

	static GUIStyle Style(GUIStyle style, int fontSize)
	{
		style.fontSize = fontSize;
		return style;
	}

	// Every art field still empty gets a blank placeholder named after the field.
	static void BlankArt(Component script)
	{
		// Only public instance fields of type Texture2D, Material or AudioClip are filled. Fields
		// already holding a value, and every other type, are left unchanged. Textures are 2 x 2.
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (field.GetValue(script) == null)
			{
				if (field.FieldType == typeof(Texture2D))
					field.SetValue(script, new Texture2D(2, 2) { name = field.Name });
				else if (field.FieldType == typeof(Material))
					field.SetValue(script, Mat(field.Name));
				else if (field.FieldType == typeof(AudioClip))
					field.SetValue(script, Clip(field.Name));
			}
	}

	static Material Mat(string name)
	{
		// Each call returns a new object, so two calls with the same name give two distinct
		// materials.
		return new Material { name = name };
	}

	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name };
	}

	static Vector3 V(float x, float y, float z)
	{
		return new Vector3(x, y, z);
	}
}
