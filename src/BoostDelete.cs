/*
 * Destroys its game object after a short, fixed number of frames.
 */
using System;
using UnityEngine;

[System.Serializable]
public class BoostDelete : MonoBehaviour {
	public int time;

	public BoostDelete()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		// Since time starts at zero, Destroy is requested on the fifth Update.
		if (time > 3)
			UnityEngine.Object.Destroy(gameObject);
		time++;
	}

	public virtual void Main()
	{
	}
}
