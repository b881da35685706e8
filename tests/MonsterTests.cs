/*
 * Drive the stage scene through Play, frame by frame, and check the monster: walking and breaking
 * buildings, taking hits and turning hostile, choosing targets, the plasma, homing and punch
 * attacks, and the scene that loads when either side dies or the monster reaches its goal. Each
 * test starts the stage with Play.Start(3) and lets frames pass. Some set EnemyMain's fields
 * directly to skip the build-up. The tests then read positions, counts of output lines and scene
 * names through Play and Host.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests
{
	static EnemyMain Monster() => Play.Find<EnemyMain>("enemy");

	/// <summary>The stage after its first frame, and its monster.</summary>
	static EnemyMain StartStage()
	{
		// Build index 3 is GameMain in Scenes.Register.
		Play.Start(3);
		Play.Frames(1);
		return Monster();
	}

	/// <summary>The stage with the player that many monster sizes ahead of it, and the monster hostile
	/// with its attack cool-down over.</summary>
	static EnemyMain ReadyToAttack(float playerAhead)
	{
		EnemyMain enemy = StartStage();
		// TransformPoint applies the monster's scale of 130, so 1.5 places the player 195 ahead
		// and 6 places it 780 ahead.
		GameObject.Find("Player").transform.position = enemy.transform.TransformPoint(0, 0, playerAhead);
		// 2000 equals ten hits at the 200 per hit that the bullet test checks.
		enemy.hostile_conter = 2000;
		enemy.attacking_time = -20;
		return enemy;
	}

	[Fact]
	public void Monster_walks_to_its_goal_stepping_and_breaking_the_buildings_in_its_way()
	{
		EnemyMain enemy = StartStage();
		Assert.Equal(1, Play.Count("sound: step"));
		Play.Frames(60);
		// 61 frames have run so far, counting StartStage's. At 100 units per 60 frames that gives
		// x = 250 - 101.7 ≈ 148.3, checked to one decimal.
		Assert.Equal(250 - 61 * 100 / 60f, enemy.transform.position.x, 1);
		GameObject building = GameObject.Find("building"), tower = GameObject.Find("tower");
		Play.Frames(480);
		Assert.True(building == null);
		Assert.Equal(1, Play.Count("sound: break"));
		Assert.True(tower != null);
		Play.Frames(420);
		Assert.True(tower == null);
		// Both of the tower's pieces touch in the same step: one effect each.
		Assert.Equal(3, Play.Count("sound: break"));
		Assert.Equal(4, Play.Count("sound: step"));
	}

	[Fact]
	public void Bullet_hits_cost_hp_and_six_make_the_monster_hostile()
	{
		Play.Start(3);
		Play.Frames(240, "Fire1");
		EnemyMain enemy = Monster();
		// Each hit takes 200 from the starting 100000 hp and adds the same 200 to hostile_conter.
		int hits = (100000 - enemy.hp) / 200;
		Assert.True(hits >= 6);
		Assert.Equal(hits * 200, enemy.hostile_conter);
		Assert.True(enemy.hostility());
	}

	[Fact]
	public void Hostile_monster_without_the_player_in_sight_targets_what_its_sweeping_ray_hits()
	{
		EnemyMain enemy = StartStage();
		// Put 5000 behind the origin, so the player is out of the monster's sight.
		GameObject.Find("Player").transform.position = new Vector3(0, 0, -5000);
		enemy.hostile_conter = 2000;
		Play.Frames(1);
		Assert.Equal("building", enemy.target.name);
	}

	[Fact]
	public void Hostile_monster_with_nothing_in_reach_of_its_sweep_targets_its_goal()
	{
		EnemyMain enemy = StartStage();
		GameObject.Find("Player").transform.position = new Vector3(0, 0, -5000);
		// Moved to x 25000, which is 25800 from the nearest building.
		enemy.transform.position = new Vector3(25000, 0, 250);
		enemy.hostile_conter = 2000;
		Play.Frames(1);
		Assert.Equal(enemy.goalPosition, enemy.target);
	}

	[Fact]
	public void Far_target_draws_a_plasma_attack()
	{
		EnemyMain enemy = StartStage();
		GameObject.Find("Player").transform.position = new Vector3(0, 0, -5000);
		enemy.hostile_conter = 2000;
		enemy.attacking_time = -20;
		Play.Frames(200);
		Assert.True(enemy.animator.GetBool("plasma"));
		Assert.Contains("plasma", Play.Output);
		Assert.Contains("sound: charge", Play.Output);
		Assert.NotNull(Play.Named("plasma(Clone)"));
	}

	[Fact]
	public void Player_in_sight_at_mid_range_draws_homing_volleys_from_the_four_cylinders()
	{
		EnemyMain enemy = ReadyToAttack(6);
		Play.Frames(600);
		Assert.Equal(enemy.player, enemy.target);
		Assert.Equal(20, Host.Objects.Count(o => o.name == "horming(Clone)"));
		Assert.Equal(20, Play.Count("sound: homing"));
	}

	[Fact]
	public void Punch_hurts_the_player_standing_in_front_once_the_swing_lands()
	{
		EnemyMain enemy = ReadyToAttack(1.5f);
		PlayerCollider life = Play.Find<PlayerCollider>("Player");
		Play.Frames(300);
		Assert.True(enemy.punchiParticle.isPlaying);
		Assert.False(life.isDead());
		Play.Frames(120);
		Assert.Contains("sound: punch", Play.Output);
		Assert.True(life.isDead());
	}

	[Fact]
	public void Walking_monster_throws_one_punch_at_a_time()
	{
		EnemyMain enemy = ReadyToAttack(1.5f);
		PlayerCollider life = Play.Find<PlayerCollider>("Player");
		Play.Frames(200);
		// The player steps out of reach before the swing lands.
		life.transform.position = enemy.transform.TransformPoint(0, 0, 3);
		Play.Frames(300);
		Assert.False(life.isDead());
		Assert.Equal(1, Play.Count("sound: punch"));
	}

	[Fact]
	public void Plasma_charges_on_the_muzzle_flies_bursts_grows_and_hurts_the_player_it_touches()
	{
		EnemyMain enemy = StartStage();
		// The attack is started by hand, without making the monster hostile, so that one plasma
		// can be followed alone.
		enemy.StartCoroutine(enemy.plasmaAttack());
		Play.Frames(121);
		enemy_bullet plasma = Play.Named("plasma(Clone)").GetComponent<enemy_bullet>();
		Assert.Equal(enemy.transform.TransformPoint(0, 5, 13), plasma.transform.position);
		Assert.False(plasma.init);
		Play.Frames(241);
		Assert.True(plasma.init);
		Play.Frames(160);
		Assert.True(plasma.isExplosion);
		Assert.True(plasma.transform.position.y < 615);
		PlayerCollider life = Play.Find<PlayerCollider>("Player");
		life.transform.position = plasma.transform.position;
		Play.Frames(3);
		// One touch takes 200 of the player's 1000 life.
		Assert.Equal(800, life.life);
		Play.Frames(400);
		Assert.True(plasma == null);
	}

	[Fact]
	public void Plasma_touching_a_lone_building_removes_it_with_the_break_effect()
	{
		EnemyMain enemy = StartStage();
		enemy.StartCoroutine(enemy.plasmaAttack());
		Play.Frames(121);
		GameObject building = GameObject.Find("building");
		building.transform.position = Play.Named("plasma(Clone)").transform.position;
		Play.Frames(2);
		Assert.True(building == null);
		Assert.NotNull(Play.Named("breakEffect(Clone)"));
		Assert.Contains("sound: break", Play.Output);
		Assert.DoesNotContain(Play.Output, line => line.StartsWith("error"));
		Play.Frames(3);
		Assert.NotNull(Play.Named("breakEffect(Clone)"));
		Play.Frames(1);
		Assert.Null(Play.Named("breakEffect(Clone)"));
	}

	[Fact]
	public void Dead_monster_plays_its_death_and_the_ending_loads()
	{
		EnemyMain enemy = StartStage();
		// 200 hp is exactly one hit, so the first shot to land kills the monster.
		enemy.hp = 200;
		ParticleSystem death = enemy.deathParticle;
		Play.Frames(120, "Fire1");
		Assert.True(death.isPlaying);
		Assert.Equal("Ending", Host.SceneName);
	}

	[Fact]
	public void Dead_player_loads_the_game_over()
	{
		Play.Start(3);
		Play.Frames(1);
		// 1000 is the player's whole life, as PlayerTests shows with 999 and then 1.
		Play.Find<PlayerCollider>("Player").ductioinHP(1000);
		Play.Frames(1);
		Assert.Equal("Gameover", Host.SceneName);
	}

	[Fact]
	public void Monster_at_its_goal_loads_the_game_over()
	{
		EnemyMain enemy = StartStage();
		// At 100 units per 60 frames the 50 units take 30 frames. After 30 frames in all the stage
		// still runs, and two more load Gameover.
		enemy.goalPosition.position = enemy.transform.position - new Vector3(50, 0, 0);
		Play.Frames(29);
		Assert.Equal("GameMain", Host.SceneName);
		Play.Frames(2);
		Assert.Equal("Gameover", Host.SceneName);
	}
}
