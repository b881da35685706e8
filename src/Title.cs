/*
 * Shows the title image full screen; the first Enter or Fire1 press plays the sound and lowers the
 * audio volume by 0.01 per frame, and at zero the next scene in build order loads. Escape quits
 * only from scene 0.
 */
using System;
using UnityEngine;

[Serializable]
public class Title : MonoBehaviour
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
		if (Application.loadedLevel == 0 && Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
		if (start)
			audio.volume = audio.volume - 0.01f;
		if (audio.volume <= 0)
			Application.LoadLevel(Application.loadedLevel + 1);
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), title);
	}
}
