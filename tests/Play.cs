using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the example's scenes as the start command does, keeping what they print.</summary>
static class Play
{
	public static readonly List<string> Output = new List<string>();

	public static void Start(int level)
	{
		Scenes.Register();
		Output.Clear();
		Host.Output = Output.Add;
		PlayerStatus.playerEnergy = PlayerStatus.MaxPlayerEnergy;
		PlayerStatus.emptyEnergy = false;
		Host.Start(level);
	}

	public static void Frames(int count, params string[] held) => Host.Step(count, held, new Dictionary<string, float>());

	public static void Axis(int count, string axis, float value, params string[] held) =>
		Host.Step(count, held, new Dictionary<string, float> { [axis] = value });

	public static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	/// <summary>Any live object of that name, active or not.</summary>
	public static GameObject Named(string name) => Host.Objects.FirstOrDefault(o => o.name == name);

	public static int Count(string name) => Output.FindAll(line => line == name).Count;
}
