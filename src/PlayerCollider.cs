using System;
using UnityEngine;

/// <summary>
/// The player's life. It starts from PlayerStatus.playerLife and each hit takes damage off it.
/// </summary>
[Serializable]
public class PlayerCollider : MonoBehaviour
{
	public float life = PlayerStatus.playerLife;

	public virtual void ductioinHP(int num)
	{
		life -= num;
	}

	public virtual bool isDead()
	{
		return life < 1;
	}
}
