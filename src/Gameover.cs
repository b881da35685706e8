/*
 * Shows the game-over image full screen; the first Enter or Fire1 press plays the sound, then the
 * audio volume drops by 0.01 per frame and level 0 loads at zero, about 100 frames from full
 * volume.
 */
using System;
using UnityEngine;

[Serializable]
public class Gameover : MonoBehaviour
{
	public Texture2D title;

	public bool start;

	public AudioClip se;

	public virtual void Start()
	{
		Screen.lockCursor = true;
		Screen.showCursor = false;
		start = false;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("Fire1"))
			if (!start)
			{
				audio.PlayOneShot(se, 2f);
				start = true;
			}
		if (start)
			audio.volume = audio.volume - 0.01f;
		if (audio.volume <= 0)
			Application.LoadLevel(0);
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), title);
	}
}
