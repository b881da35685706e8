/*
 * Draws the title texture full screen with an alpha that OnGUI moves by fadeDir each frame,
 * starting fully opaque. The first Enter or Fire1 press stretches the staff GUITexture over the
 * screen, plays the sound and fades the title out; a later press lowers the audio volume by 0.01
 * per frame until level 0 loads.
 */
using System;
using UnityEngine;

[Serializable]
public class Gameclear : MonoBehaviour
{
	public Texture2D title;

	public bool start;

	public bool ep;

	public AudioClip se;

	public GUITexture staff;

	public Texture2D fadeOutTexture;

	public float fadeSpeed;

	public int drawDepth;

	private float alpha;

	private int fadeDir;

	public Gameclear()
	{
		fadeSpeed = 0.3f;
		drawDepth = -1000;
		alpha = 1f;
		fadeDir = 1;
	}

	public virtual void Start()
	{
		Screen.lockCursor = true;
		Screen.showCursor = false;
		start = false;
		ep = false;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("Fire1"))
		{
			// This is checked before the !ep branch sets ep, so the first press only shows the
			// staff screen and a second press is needed to leave.
			if (ep && !start)
			{
				audio.PlayOneShot(se, 2f);
				start = true;
			}
			if (!ep)
			{
				// pixelInset is a struct, so the changed copy is written back.
				Rect pixelInset = staff.pixelInset;
				pixelInset.width = Screen.width;
				pixelInset.height = Screen.height;
				pixelInset.center = new Vector2(0, pixelInset.center.y);
				pixelInset.center = new Vector2(pixelInset.center.x, 0);
				staff.pixelInset = pixelInset;
				ep = true;
				audio.PlayOneShot(se, 2f);
				fadeOut();
			}
		}
		if (start)
			audio.volume = audio.volume - 0.01f;
		if (audio.volume <= 0)
			Application.LoadLevel(0);
	}

	public virtual void OnGUI()
	{
		// At fadeSpeed 0.3 the title goes from 1 to 0 in about 3.3 seconds.
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), title);
	}

	public virtual void fadeIn()
	{
		fadeDir = 1;
	}

	public virtual void fadeOut()
	{
		fadeDir = -1;
	}
}
