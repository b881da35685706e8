/*
 * Walk through the screens around the stage by build index (title, opening, manual, ending, game
 * clear and game over), pressing keys through Play and checking sounds, fades, timings and which
 * scene Host loads next.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	[Fact]
	public void Title_press_plays_the_sound_fades_and_loads_level_one()
	{
		Play.Start(0);
		// After the press, 50 frames halve the camera's volume, and the scene has changed by frame
		// 101, so the fade takes 100 frames.
		Play.Frames(1, "Return");
		Assert.Contains("sound: title_se", Play.Output);
		Play.Frames(49);
		Assert.Equal(0.5f, Camera.main.audio.volume, 3);
		Play.Frames(51);
		Assert.Equal("Opening", Host.SceneName);
	}

	[Fact]
	public void Title_escape_quits()
	{
		Play.Start(0);
		Play.Frames(1, "Escape");
		Assert.True(Host.quit);
	}

	[Fact]
	public void Manual_press_loads_the_stage()
	{
		Play.Start(2);
		Play.Frames(1, "Fire1");
		Assert.Equal("GameMain", Host.SceneName);
	}

	[Fact]
	public void Opening_films_its_shots_then_loads_the_manual()
	{
		Play.Start(1);
		GUITexture caption = Play.Find<GUITexture>("summary1");
		// The caption's alpha is 1 after 120 frames and is fading by frame 900.
		Play.Frames(120);
		Assert.Equal(1, caption.color.a);
		Play.Frames(780);
		Assert.True(caption.color.a < 1);
		Assert.Equal(new Vector3(1000, 1, 1600), Camera.main.transform.position);
		Play.Frames(1320);
		Assert.Contains(Host.Objects, o => o.name == "plasma(Clone)");
		Assert.Equal(4, Host.Objects.Count(o => o.name == "house"));
		Play.Frames(780);
		Assert.True(Host.Objects.Count(o => o.name == "house") < 4);
		Play.Frames(660);
		// The last shot looks back toward z=0 while it moves to larger z.
		Assert.Equal(new Vector3(900, 78, 807), Camera.main.transform.position);
		Play.Frames(840);
		// The opening ends 4500 frames in, after an error line for a message to player9, which has
		// no script to receive it.
		Assert.Contains("error: SendMessage action has no receiver! (on player9)", Play.Output);
		Assert.Equal("Manual", Host.SceneName);
	}

	[Fact]
	public void Opening_press_loads_the_manual_six_seconds_later()
	{
		Play.Start(1);
		Play.Frames(1, "Return");
		// The manual loads on the 361st frame, 360 frames after the press.
		Play.Frames(359);
		Assert.Equal("Opening", Host.SceneName);
		Play.Frames(1);
		Assert.Equal("Manual", Host.SceneName);
	}

	[Fact]
	public void Ending_plays_the_last_animations_hides_the_meshes_and_loads_the_game_clear()
	{
		Play.Start(4);
		Play.Frames(400);
		Assert.False(Play.Find<Animator>("player_last").GetBool("last"));
		Play.Frames(200);
		Assert.True(Play.Find<Animator>("player_last").GetBool("last"));
		Assert.True(Play.Find<ParticleSystem>("enemy_last").isPlaying);
		Play.Frames(360);
		Assert.True(Play.Find<SkinnedMeshRenderer>("mesh").enabled);
		Play.Frames(60);
		// The ending's mesh is disabled between frames 960 and 1020.
		Assert.False(Play.Find<SkinnedMeshRenderer>("mesh").enabled);
		Play.Frames(1100);
		Assert.True(Camera.main.audio.volume < 1);
		Assert.Equal("Ending", Host.SceneName);
		// The game clear loads between frames 2120 and 2220, after the music has begun to fade.
		Play.Frames(100);
		Assert.Equal("Gameclear", Host.SceneName);
	}

	[Fact]
	public void Ending_press_skips_after_six_seconds()
	{
		Play.Start(4);
		Play.Frames(1, "Fire1");
		Play.Frames(360);
		Assert.Equal("Gameclear", Host.SceneName);
	}

	[Fact]
	public void Gameclear_first_press_shows_the_staff_second_fades_to_the_title()
	{
		Play.Start(5);
		Play.Frames(1, "Return");
		Assert.Equal(Screen.width, Play.Find<GUITexture>("staff").pixelInset.width);
		Assert.Equal(1f, Camera.main.audio.volume);
		// An empty frame separates the two presses, so the second is read as a new press.
		Play.Frames(1);
		Play.Frames(1, "Return");
		Play.Frames(100);
		Assert.Equal("Title", Host.SceneName);
		// Each press plays clear_se, so two presses give two lines.
		Assert.Equal(2, Play.Count("sound: clear_se"));
	}

	[Fact]
	public void Gameover_press_plays_the_sound_and_fades_to_the_title()
	{
		Play.Start(6);
		Play.Frames(1, "Fire1");
		Assert.Contains("sound: gameover_se", Play.Output);
		Play.Frames(100);
		Assert.Equal("Title", Host.SceneName);
	}
}
