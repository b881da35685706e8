using System;
using UnityEngine;

/// <summary>
/// Ends the stage: the monster's death leads to the ending, the player's death or the monster
/// reaching its goal to the game over.
/// </summary>
[Serializable]
public class GameMain : MonoBehaviour
{
	public EnemyMain enemy;

	public PlayerCollider player;

	public virtual void Update()
	{
		if (enemy.isDead())
		{
			enemy.death();
			Application.LoadLevel("Ending");
		}
		else if (player.isDead() || enemy.isGoal())
			Application.LoadLevel("Gameover");
	}
}
