/*
 * Drive the player on the stage with keys and axes held through Play, and check movement speeds,
 * evade, jump, weapon switching, the firing rhythm, the charge shot, the energy pool with its
 * gauge, and death. The player is found by name each time it is needed. Energy is read and set
 * through the PlayerStatus class itself rather than an instance.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	static GameObject Player => GameObject.Find("Player");

	[Fact]
	public void Walks_trots_after_three_seconds_and_dashes_for_energy()
	{
		Play.Start(3);
		PlayerControl2 control = Player.GetComponent<PlayerControl2>();
		// Holding forward for 60 frames gives speed 2. After 180 more, 240 in all, the speed rises
		// to 4, and with LeftShift to 6.
		Play.Axis(60, "Vertical", 1);
		Assert.True(Player.transform.position.z > 1);
		Assert.Equal(2, control.GetSpeed(), 2);
		Assert.Equal(1, Player.GetComponent<Animator>().GetFloat("moveVertical"));
		Assert.True(Play.Named("BoostFlame_R").activeSelf);
		Play.Axis(180, "Vertical", 1);
		Assert.Equal(4, control.GetSpeed(), 2);
		Play.Axis(60, "Vertical", 1, "LeftShift");
		Assert.Equal(6, control.GetSpeed(), 2);
		Assert.True(Player.GetComponent<Animator>().GetBool("dash"));
		// 60 dash frames take 90 from the full 1000.
		Assert.Equal(1000 - 60 * 1.5f, PlayerStatus.playerEnergy);
		Play.Frames(1);
		Assert.False(Play.Named("BoostFlame_L").activeSelf);
	}

	[Fact]
	public void Evade_costs_the_whole_pool_and_throws_the_player_aside()
	{
		Play.Start(3);
		// One frame of sideways input with Fire2 spends the whole pool. A second try only prints
		// EMPTY, so Evade appears once.
		Play.Axis(1, "Horizontal", 1, "Fire2");
		Assert.True(PlayerStatus.IsEnergyEmpty());
		Assert.True(Player.GetComponent<Animator>().GetBool("esc"));
		Assert.True(Play.Named("EvadeSound").activeSelf);
		Assert.True(Player.transform.position.x > 100);
		Play.Axis(1, "Horizontal", 1, "Fire2");
		Assert.Contains("EMPTY", Play.Output);
		Assert.Equal(1, Play.Count("Evade"));
	}

	[Fact]
	public void Jump_rises_falls_back_under_gravity_and_lands()
	{
		Play.Start(3);
		Play.Frames(2);
		Play.Frames(1, "Jump");
		Animator animator = Player.GetComponent<Animator>();
		Assert.True(animator.GetBool("jump"));
		Play.Frames(10);
		Assert.True(Player.transform.position.y > 0.5f);
		Assert.False(Player.GetComponent<PlayerControl2>().IsGrounded());
		Play.Frames(20);
		Assert.Equal(0, Player.transform.position.y, 3);
		Assert.True(Player.GetComponent<PlayerControl2>().IsGrounded());
	}

	[Fact]
	public void Scroll_wheel_cycles_the_weapon()
	{
		Play.Start(3);
		PlayerControl2 control = Player.GetComponent<PlayerControl2>();
		// Each scroll step is fed for one frame, and the state is read right after it.
		int[] states = new[] { 1, -1, -1, 1, 1, 1 }.Select(step =>
		{
			Play.Axis(1, "Mouse ScrollWheel", step);
			return control.weaponState;
		}).ToArray();
		Assert.Equal(new[] { 1, 0, 1, 2, 0, 1 }, states);
		Assert.Equal(1, Player.GetComponent<Animator>().GetInteger("FireType"));
	}

	[Fact]
	public void Holding_fire_shoots_after_41_frames_then_every_7_and_shots_burst_on_contact()
	{
		Play.Start(3);
		// 41 held frames fire nothing, and the 42nd fires the first shot.
		Play.Frames(41, "Fire1");
		Assert.Null(Play.Named("bullet(Clone)"));
		Play.Frames(1, "Fire1");
		GameObject shot = Play.Named("bullet(Clone)");
		Assert.NotNull(shot);
		Assert.Equal(1, Play.Count("Gan"));
		Assert.True(Play.Named("GunSound").activeSelf);
		// GunSound stays active while shooting and is inactive on the frame after the button is
		// let go.
		Play.Frames(15, "Fire1");
		Assert.Equal(4, Play.Count("Gan"));
		Play.Frames(1);
		Assert.False(Play.Named("GunSound").activeSelf);
		// Within 90 frames the shot has met something and left its Ex burst, which is gone 60
		// frames later.
		Play.Frames(90);
		Assert.True(shot == null);
		Assert.NotNull(Play.Named("Ex(Clone)"));
		Play.Frames(60);
		Assert.Null(Play.Named("Ex(Clone)"));
	}

	[Fact]
	public void Held_frames_toward_the_first_shot_add_up_across_releases()
	{
		Play.Start(3);
		// 30 held frames, one released and 11 more make 41 with no shot. The next held frame is
		// the 42nd and fires, so letting go does not reset the count.
		Play.Frames(30, "Fire1");
		Play.Frames(1);
		Play.Frames(11, "Fire1");
		Assert.Equal(0, Play.Count("Gan"));
		Play.Frames(1, "Fire1");
		Assert.Equal(1, Play.Count("Gan"));
	}

	[Fact]
	public void Charge_weapon_charges_while_fire_is_held_and_sends_the_shot_on_release()
	{
		Play.Start(3);
		Play.Axis(1, "Mouse ScrollWheel", 1);
		Play.Frames(30, "Fire1");
		Play.Frames(1);
		GameObject shot = Play.Named("ChargeBullet(Clone)");
		Assert.Single(Host.Objects, o => o.name == "ChargeBullet(Clone)");
		Assert.Null(Play.Named("bullet(Clone)"));
		// The speed is 6 = 2 × 3.0, aimed away from the camera, with one ChargeShot line per held
		// frame.
		Assert.Equal(2 * 3.0f, shot.rigidbody.velocity.magnitude, 3);
		Assert.True(Vector3.Dot(shot.rigidbody.velocity, shot.transform.position - Camera.main.transform.position) > 0);
		Assert.Equal(30, Play.Count("ChargeShot"));
	}

	[Fact]
	public void Energy_regenerates_latches_empty_until_full_and_the_gauge_follows()
	{
		Play.Start(3);
		EnergyGaugeUI gauge = Player.GetComponent<EnergyGaugeUI>();
		PlayerStatus.playerEnergy = 500;
		// Regeneration adds 0.5 in a frame, giving 500.5. The gauge shows 0.4 of it, 200.2, which
		// is also the one label drawn.
		Play.Frames(1);
		Assert.Equal(500.5f, PlayerStatus.GetPlayerEnergy());
		Assert.Equal(200.2f, gauge.UIEnergy, 3);
		Assert.Equal(gauge.UIEnergy + "", Host.Labels.Single());
		// Energy below zero latches empty. The first frame leaves 2, and each later frame adds 2
		// whatever is held, with no shot fired: 2 + 60 × 2 = 122, and 439 more frames reach 1000.
		// The latch clears one frame after that.
		PlayerStatus.playerEnergy = -5;
		Play.Frames(1);
		Assert.True(PlayerStatus.IsEnergyEmpty());
		Assert.Equal(2, PlayerStatus.playerEnergy);
		Play.Axis(60, "Vertical", 1, "Fire1", "LeftShift");
		Assert.Equal(122, PlayerStatus.playerEnergy);
		Assert.Null(Play.Named("bullet(Clone)"));
		Play.Frames(439);
		Assert.True(PlayerStatus.IsEnergyEmpty());
		Play.Frames(1);
		Assert.False(PlayerStatus.IsEnergyEmpty());
		Assert.Equal(1000, PlayerStatus.playerEnergy);
	}

	[Fact]
	public void Damage_takes_life_and_death_stops_control()
	{
		Play.Start(3);
		// GameMain is disabled so the death below does not load Gameover, which MonsterTests shows
		// happening one frame after death.
		GameObject.Find("GameMain").GetComponent<GameMain>().enabled = false;
		PlayerCollider life = Player.GetComponent<PlayerCollider>();
		life.ductioinHP(999);
		Assert.False(life.isDead());
		life.ductioinHP(1);
		Assert.True(life.isDead());
		Play.Axis(60, "Vertical", 1, "Fire1");
		// The dead player ignores 60 frames of forward and fire: it stays at the origin and shoots
		// nothing.
		Assert.Equal(Vector3.zero, Player.transform.position);
		Assert.Null(Play.Named("bullet(Clone)"));
	}
}
