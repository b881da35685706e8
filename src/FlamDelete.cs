/*
 * Destroys its object once the per-frame counter flametime exceeds Flameinterval; with the default
 * 30 that happens on the 32nd Update.
 */
using System;
using UnityEngine;

[Serializable]
public class FlamDelete : MonoBehaviour
{
	public int Flameinterval;

	public int flametime;

	public FlamDelete()
	{
		Flameinterval = 30;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (flametime > Flameinterval)
			Destroy(gameObject);
		flametime++;
	}
}
