// The host's part: loads scene 0, or the build index given as the first argument, and plays the
// game from standard input, one step a line:
//   FRAMES [Fire1] [Fire2] [Jump] [Return] [Escape] [LeftShift] [Horizontal=1] [Vertical=-1] [Wheel=1]
// Each step presses its buttons and keys anew: down on its first frame, held through it, up on the
// frame after its last. Axes hold their value through the step. After each step one line tells what a
// player would see; scene loads, Debug.Log lines, errors and sounds are printed as they happen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		Host.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0 || words[0].StartsWith("#"))
				continue;
			if (!int.TryParse(words[0], out int frames))
			{
				Console.WriteLine("not a step: " + line);
				continue;
			}
			var held = new HashSet<string>();
			var axes = new Dictionary<string, float>();
			foreach (string word in words.Skip(1))
			{
				string[] pair = word.Split('=');
				if (pair.Length == 1)
					held.Add(word);
				else
					axes[pair[0] == "Wheel" ? "Mouse ScrollWheel" : pair[0]] = float.Parse(pair[1], CultureInfo.InvariantCulture);
			}
			Host.Step(frames, held, axes);
			Console.WriteLine(Status());
		}
	}

	/// <summary>The scene and the time; in GameMain the player, the monster and the live shots; in
	/// the cinematics the camera and its look target.</summary>
	public static string Status()
	{
		string status = string.Format(CultureInfo.InvariantCulture, "[{0} t={1:F2}]", Host.SceneName, Time.time);
		if (Host.SceneName == "GameMain")
		{
			GameObject player = GameObject.Find("Player");
			EnemyMain enemy = GameObject.Find("enemy").GetComponent<EnemyMain>();
			return status + " player " + player.transform.position + " energy " + string.Join(" ", Host.Labels)
				+ " life " + player.GetComponent<PlayerCollider>().life + " weapon " + player.GetComponent<PlayerControl2>().weaponState
				+ " | monster " + enemy.transform.position + " hp " + enemy.hp + " hostile " + enemy.hostility()
				+ " | shots " + Host.Objects.Count(o => o.tag == "bullet");
		}
		if (Host.SceneName == "Opening" || Host.SceneName == "Ending")
			return status + " camera " + Camera.main.transform.position + " looking at " + GameObject.Find("scene1").transform.position;
		return status;
	}
}
