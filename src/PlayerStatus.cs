/*
 * Keeps the player's energy and life in static fields, so every caller reads the same pool. Other
 * scripts subtract costs through the static Energy methods, which set no floor; Update marks the
 * pool empty when it reaches zero, refills it faster while empty, and clears the mark once it is
 * back at MaxPlayerEnergy.
 */
using UnityEngine;

[System.Serializable]
public class PlayerStatus : MonoBehaviour
{
	private GameObject particleCollision;

	[System.NonSerialized]
	public static bool emptyEnergy;

	[System.NonSerialized]
	public static float MaxPlayerEnergy = 1000f;

	[System.NonSerialized]
	public static float playerLife = 1000f;

	/// <summary>
	/// Static initializers run in text order, so MaxPlayerEnergy is already 1000 here; static
	/// values also survive Application.LoadLevel.
	/// </summary>
	[System.NonSerialized]
	public static float playerEnergy = MaxPlayerEnergy;

	[System.NonSerialized]
	public static float recoveryEnergy = 0.5f;

	[System.NonSerialized]
	public static float emptyRecoveryEnergy = 2f;

	[System.NonSerialized]
	public static float ganCost = 10f;

	[System.NonSerialized]
	public static float chargeshotCost = 1f;

	[System.NonSerialized]
	public static float dashCost = 2f;

	/// <summary>
	/// Equal to MaxPlayerEnergy: one evade from full drops the pool to 0 and the next Update marks
	/// it empty.
	/// </summary>
	[System.NonSerialized]
	public static float evadeCost = 1000f;

	[System.NonSerialized]
	public static float jumpCost = 2f;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (Time.timeScale != 0)
		{
			if (playerEnergy <= 0 && !emptyEnergy)
			{
				emptyEnergy = true;
				playerEnergy = 0;
			}
			// Per frame it refills 0.5 normally and 2 while empty; from 0 that takes 500 frames,
			// about 8.3 s at 60 fps.
			if (MaxPlayerEnergy > playerEnergy && !emptyEnergy) playerEnergy += recoveryEnergy;
			else if (MaxPlayerEnergy > playerEnergy && emptyEnergy) playerEnergy += emptyRecoveryEnergy;
			else if (MaxPlayerEnergy <= playerEnergy && emptyEnergy)
			{
				emptyEnergy = false;
				playerEnergy = MaxPlayerEnergy;
			}
		}
	}

	public virtual void OnParticleCollision(GameObject other)
	{
		Debug.Log(other);
	}

	public static void DashEnergy()
	{
		playerEnergy -= dashCost;
		Debug.Log("Dash");
	}

	public static void GanShotEnergy()
	{
		playerEnergy -= ganCost;
		Debug.Log("Gan");
	}

	public static void ChargeShotEnergy()
	{
		playerEnergy -= chargeshotCost;
		Debug.Log("ChargeShot");
	}

	public static void JumpEnergy()
	{
		playerEnergy -= jumpCost;
		Debug.Log("Jump");
	}

	public static void EvadeEnergy()
	{
		playerEnergy -= evadeCost;
		Debug.Log("Evade");
	}

	public static float GetPlayerEnergy()
	{
		return playerEnergy;
	}

	public static bool IsEnergyEmpty()
	{
		return emptyEnergy;
	}
}
