// The host's part: the seven scenes in build order, built as the Unity scenes would hold them, with
// every public field that the scripts use set as the editor would. Textures and clips are blank
// placeholders, and the prefabs are kept out of the scene with Host.Asset.
using UnityEngine;

/// <summary>
/// Clears the list, then adds the seven scenes in build order, so each registration's place is its
/// build index. The tests open Title with Play.Start(0), the stage with 3 and Gameover with 6, so
/// moving a line here changes the scene every such call loads.
/// </summary>
public static class Scenes
{
	public static void Register()
	{
		Host.ClearScenes();
		Host.Register("Title", TitleScene);
		Host.Register("Opening", OpeningScene);
		// The manual screen needs only the Manual script on the camera and its texture, so it is
		// built inline.
		Host.Register("Manual", () => MainCamera(0, 0, 0).AddComponent<Manual>().manual = Texture("manual"));
		Host.Register("GameMain", GameMainScene);
		Host.Register("Ending", EndingScene);
		Host.Register("Gameclear", GameclearScene);
		Host.Register("Gameover", GameoverScene);
	}

	static void TitleScene()
	{
		Title title = MainCamera(0, 0, 0).AddComponent<Title>();
		title.title = Texture("title");
		title.se = Clip("title_se");
	}

	/// <summary>The demo monster "enemya" stands at the far end of the city and faces the camera's
	/// shots; its plasma passes over the map objects on its way down.</summary>
	static void OpeningScene()
	{
		// The camera starts on the same point as scene1, 50 units in front of the monster placed
		// at z 1750.
		op_camera camera = MainCamera(1000, 1, 1700).AddComponent<op_camera>();
		camera.fadeOutTexture = Texture("fade");
		camera.scene = Place("scene", 0, 0, 0).AddComponent<scene>();
		camera.scene.summary1 = Place("summary1", 0, 0, 0).AddComponent<GUITexture>();
		camera.scene.summary2 = Place("summary2", 0, 0, 0).AddComponent<GUITexture>();
		camera.scene.summary3 = Place("summary3", 0, 0, 0).AddComponent<GUITexture>();
		Place("scene1", 1000, 1, 1700);
		Ground();
		GameObject demo = Place("enemya", 1000, 0, 1750);
		// Turned 180 degrees about y, so the monster looks along -z, back toward the camera and
		// the houses at smaller z, and scaled 20 times.
		demo.transform.localRotation = Quaternion.Euler(0, 180, 0);
		demo.transform.localScale = new Vector3(20, 20, 20);
		demo.AddComponent<Animator>();
		demo.AddComponent<op_enemy>().plasma = Plasma();
		Place("enemy", 0, 0, 0, demo.transform);
		// player9 gets no script at all, so the message the opening sends to it finds no receiver,
		// and the opening test expects that error line.
		Place("player9", 900, 78, 810);
		// z runs 800, 900, 1000, 1100: four houses on the line x = 1000. Each is a 20-unit box
		// with MapObjectDestroy, and the opening test counts them before and after the plasma
		// falls.
		for (int z = 800; z <= 1100; z += 100)
		{
			GameObject house = Place("house", 1000, 10, z);
			house.AddComponent<BoxCollider>().size = new Vector3(20, 20, 20);
			house.AddComponent<MapObjectDestroy>();
		}
	}

	/// <summary>The player faces +z with the camera behind; the monster walks across in front of it
	/// toward its goal at smaller x, through a lone building and one made of two pieces.</summary>
	static void GameMainScene()
	{
		Ground();
		MainCamera(0, 2, -15);
		GameObject player = Place("Player", 0, 0, 0);
		player.tag = "Player";
		player.AddComponent<CharacterController>().center = new Vector3(0, 1, 0);
		player.AddComponent<Animator>();
		player.AddComponent<PlayerControl2>();
		BulletShot shot = player.AddComponent<BulletShot>();
		// Normal shots carry a BulletDestroy with their burst. The charge shot is a plain tagged
		// bullet that is given a ChargeBullet script on the prefab before any copy is made.
		shot.NormalBulletPrefab = PlayerBullet();
		shot.ChargeBulletPrefab = Bullet("ChargeBullet");
		shot.ChargeBulletPrefab.AddComponent<ChargeBullet>();
		player.AddComponent<PlayerStatus>();
		EnergyGaugeUI gauge = player.AddComponent<EnergyGaugeUI>();
		gauge.gaugeImage = Texture("gauge");
		gauge.energyGaugeImage = Texture("energyGauge");
		gauge.energyImage = Texture("energy");
		gauge.emptyGaugeImage = Texture("emptyGauge");
		gauge.r4Image = Texture("r4");
		gauge.reImage = Texture("reticle");
		gauge.mySkin = new GUISkin();
		// The two boost flames sit either side of the player's back at local x ±0.3. The two sound
		// children are switched active and inactive while the player acts, as the tests check
		// through activeSelf.
		Place("BoostFlame_R", 0.3f, 1, -0.5f, player.transform).AddComponent<ParticleSystem>();
		Place("BoostFlame_L", -0.3f, 1, -0.5f, player.transform).AddComponent<ParticleSystem>();
		Place("EvadeSound", 0, 1, 0, player.transform).AddComponent<AudioSource>();
		Place("GunSound", 0, 1, 0, player.transform).AddComponent<AudioSource>();

		GameMain game = Place("GameMain", 0, 0, 0).AddComponent<GameMain>();
		// GameMain is handed the PlayerCollider on the player object itself, the same one the
		// tests reach through the name Player, and the monster built by Monster.
		game.player = player.AddComponent<PlayerCollider>();
		game.enemy = Monster();

		// A 200 × 700 × 200 box centred 350 up, so it stands from y 0 to 700 and spans x -900 to
		// -700 on the monster's line z = 250. The monster starts at x 250 and walks toward x
		// -12000, so it meets this building first.
		GameObject building = Place("building", -800, 350, 250);
		building.tag = "building";
		building.AddComponent<BoxCollider>().size = new Vector3(200, 700, 200);
		// The tower's parent has no collider of its own. Its two 400-high pieces sit at local y
		// 200 and 600, so they stack from 0 to 800 at x -1500, beyond the lone building.
		GameObject tower = Place("tower", -1500, 0, 250);
		tower.tag = "building";
		for (int piece = 0; piece < 2; piece++)
			Place("piece", 0, 200 + 400 * piece, 0, tower.transform).AddComponent<BoxCollider>().size = new Vector3(200, 400, 200);
	}

	/// <summary>"enemy", 130 times its model's size: a body 650 high, the muzzle 650 up and 1690 ahead.</summary>
	static EnemyMain Monster()
	{
		// Placed on the line z = 250 at x 250 and scaled by 130, so the collider's local 2 × 5 × 2
		// box centred 2.5 up becomes 260 × 650 × 260 centred 325 up. FreezeAll keeps the Rigidbody
		// from moving or turning it.
		GameObject body = Place("enemy", 250, 0, 250);
		body.transform.localScale = new Vector3(130, 130, 130);
		BoxCollider box = body.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 2.5f, 0);
		box.size = new Vector3(2, 5, 2);
		body.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		body.AddComponent<Animator>();
		body.AddComponent<AudioSource>();
		EnemyMain enemy = body.AddComponent<EnemyMain>();
		enemy.death_sound = Clip("death");
		enemy.charge_sound = Clip("charge");
		enemy.punchi_sound = Clip("punch");
		enemy.plasma_sound = Clip("plasma");
		enemy.horming_Sound = Clip("homing");
		// The step sound lives on its own child with its own script. The stage test hears it once
		// at the start and four times by the tower's fall.
		enemy.step = Place("stepAudio", 0, 0, 0, body.transform).AddComponent<stepAudio>();
		enemy.step.stepSE = Clip("step");
		enemy.breakEffect = BreakEffect();
		enemy.breakSound = Clip("break");
		// Both eyes sit 4 up and 0.9 ahead in model space, which is 520 and 117 in the world. eye2
		// is pitched by +15 degrees about x, which turns its forward to (0, -sin 15°, cos 15°),
		// downward.
		enemy.eye = Place("eye", 0, 4, 0.9f, body.transform).transform;
		enemy.eye2 = Place("eye2", 0, 4, 0.9f, body.transform).transform;
		enemy.eye2.localRotation = Quaternion.Euler(15, 0, 0);
		enemy.plasma = Plasma();
		// One homing prefab: a bullet script that draws with its own LineRenderer, kept as an
		// asset and shared by EnemyMain and all four cylinders.
		GameObject homing = Place("horming", 0, 0, 0);
		homing.AddComponent<bullet>().line = homing.AddComponent<LineRenderer>();
		enemy.horming = Host.Asset(homing);
		enemy.deathParticle = Place("deathParticle", 0, 2, 0, body.transform).AddComponent<ParticleSystem>();
		enemy.punchiParticle = Place("punchiParticle", 0, 1, 1, body.transform).AddComponent<ParticleSystem>();
		// The four launchers sit at x ±0.5 and heights 3 and 4, all firing the same homing prefab.
		// The mid-range test counts 20 homing shots over 600 frames.
		enemy.cylinder_dr = Cylinder("cylinder_dr", 0.5f, 3, enemy.horming, body.transform);
		enemy.cylinder_dl = Cylinder("cylinder_dl", -0.5f, 3, enemy.horming, body.transform);
		enemy.cylinder_ur = Cylinder("cylinder_ur", 0.5f, 4, enemy.horming, body.transform);
		enemy.cylinder_ul = Cylinder("cylinder_ul", -0.5f, 4, enemy.horming, body.transform);
		enemy.mesh = Place("mesh", 0, 0, 0, body.transform).AddComponent<SkinnedMeshRenderer>();
		enemy.Cylinder = Place("cylinders", 0, 0, 0, body.transform).AddComponent<SkinnedMeshRenderer>();
		// The goal is a free-standing object, not a child, so it stays at world x -12000 while the
		// monster moves. The game-over test moves it 50 units ahead along the walk.
		enemy.goalPosition = Place("goal", -12000, 0, 250).transform;
		// In world units the run sphere has radius 195 around a point 130 up. The punch sphere has
		// radius 130 around a point 65 up and 195 ahead, the distance at which ReadyToAttack(1.5f)
		// places the player.
		enemy.run_collider = Place("run_collider", 0, 1, 0, body.transform).AddComponent<SphereCollider>();
		enemy.run_collider.radius = 1.5f;
		enemy.punchi_collider = Place("punchi_collider", 0, 0.5f, 1.5f, body.transform).AddComponent<SphereCollider>();
		enemy.punchi_collider.radius = 1;
		return enemy;
	}

	static cylinder Cylinder(string name, float x, float y, GameObject homing, Transform body)
	{
		// Each launcher is a child of the body at local z -0.5, so the monster's scale of 130
		// places it 65 behind the body's centre.
		cylinder launcher = Place(name, x, y, -0.5f, body).AddComponent<cylinder>();
		launcher.horming = homing;
		return launcher;
	}

	static void EndingScene()
	{
		end_camera camera = MainCamera(1151, 2, 820).AddComponent<end_camera>();
		camera.fadeOutTexture = Texture("fade");
		Place("scene1", 1155, 0, 819);
		Place("player_last", 1155, 0, 819).AddComponent<Animator>();
		GameObject monster = Place("enemy_last", 1150, 0, 740);
		monster.AddComponent<Animator>();
		monster.AddComponent<ParticleSystem>();
		// The camera is handed both renderers of the final monster, the same mesh and cylinders
		// pair the stage monster has. The ending test sees the mesh disabled after the last
		// animations.
		camera.e_m = new[]
		{
			Place("mesh", 0, 0, 0, monster.transform).AddComponent<SkinnedMeshRenderer>(),
			Place("cylinders", 0, 0, 0, monster.transform).AddComponent<SkinnedMeshRenderer>(),
		};
	}

	static void GameclearScene()
	{
		Gameclear clear = MainCamera(0, 0, 0).AddComponent<Gameclear>();
		clear.title = Texture("gameclear");
		clear.se = Clip("clear_se");
		// staff is a separate GUITexture, and the game-clear test finds it widened to the screen
		// after the first press.
		clear.staff = Place("staff", 0, 0, 0).AddComponent<GUITexture>();
		clear.fadeOutTexture = Texture("fade");
	}

	static void GameoverScene()
	{
		Gameover over = MainCamera(0, 0, 0).AddComponent<Gameover>();
		over.title = Texture("gameover");
		over.se = Clip("gameover_se");
	}

	static GameObject Place(string name, float x, float y, float z, Transform parent = null)
	{
		// The parent is set before the local values, so the numbers given are relative to it.
		// Without a parent, local position is world position. Rotation and scale are reset in both
		// cases.
		var o = new GameObject(name);
		if (parent != null)
			o.transform.parent = parent;
		o.transform.localPosition = new Vector3(x, y, z);
		o.transform.localRotation = Quaternion.identity;
		o.transform.localScale = Vector3.one;
		return o;
	}

	/// <summary>The camera tagged MainCamera, with the AudioSource that the scene scripts fade.</summary>
	static GameObject MainCamera(float x, float y, float z)
	{
		GameObject camera = Place("Main Camera", x, y, z);
		// The MainCamera tag is what Camera.main looks for, and the tests read the fades through
		// Camera.main.audio.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		return camera;
	}

	static void Ground()
	{
		// A slab 40000 wide and 10 thick, centred at y -5, so its top face is y 0, where the jump
		// test expects the player to land again.
		GameObject ground = Place("terrain", 0, -5, 0);
		ground.tag = "terrain";
		ground.AddComponent<BoxCollider>().size = new Vector3(40000, 10, 40000);
	}

	/// <summary>A shot of the player's: tagged "bullet", which the monster counts as a hit.</summary>
	static GameObject Bullet(string name)
	{
		// The Rigidbody and SphereCollider let the shot fly and touch things. The same maker
		// serves the charge shot.
		GameObject shot = Place(name, 0, 0, 0);
		shot.tag = "bullet";
		shot.AddComponent<Rigidbody>();
		shot.AddComponent<SphereCollider>();
		return Host.Asset(shot);
	}

	static GameObject PlayerBullet()
	{
		GameObject shot = Bullet("bullet");
		// The burst Ex is its own asset with FlamDelete, held by BulletDestroy. The fire test
		// finds a copy of Ex once the shot is gone and none 60 frames later.
		GameObject burst = Place("Ex", 0, 0, 0);
		burst.AddComponent<FlamDelete>();
		shot.AddComponent<BulletDestroy>().Ex = Host.Asset(burst);
		return shot;
	}

	/// <summary>The monster's plasma, with its spinning Sphere and its light.</summary>
	static GameObject Plasma()
	{
		// Each call builds a separate plasma asset with its own break effect, so the opening demo
		// and the stage monster never share one.
		GameObject plasma = Place("plasma", 0, 0, 0);
		plasma.tag = "enemy_bullet";
		plasma.AddComponent<Rigidbody>();
		plasma.AddComponent<SphereCollider>();
		enemy_bullet script = plasma.AddComponent<enemy_bullet>();
		script.Sphere = Place("Sphere", 0, 0, 0, plasma.transform).transform;
		script.pointLight = Place("pointLight", 0, 0, 0, plasma.transform).AddComponent<Light>();
		script.breakEffect = BreakEffect();
		script.breakSound = Clip("break");
		return Host.Asset(plasma);
	}

	static GameObject BreakEffect()
	{
		// The break effect carries BoostDelete. The plasma test sees its copy gone within six
		// frames of the building being hit.
		GameObject effect = Place("breakEffect", 0, 0, 0);
		effect.AddComponent<AudioSource>();
		effect.AddComponent<BoostDelete>();
		return Host.Asset(effect);
	}

	/// <summary>
	/// The textures are 1 × 1 and blank, so only their names tell them apart.
	/// </summary>
	static Texture2D Texture(string name) => new Texture2D(1, 1) { name = name };

	/// <summary>
	/// A clip carries only a name, and the tests read that name in output lines such as "sound:
	/// break".
	/// </summary>
	static AudioClip Clip(string name) => new AudioClip { name = name };
}
