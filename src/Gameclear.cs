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

	/// <summary>
	/// The ep check comes before the !ep branch, so the first press only shows staff and fades the
	/// title. The fade to the next scene needs a second press.
	/// </summary>
	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("Fire1"))
		{
			if (ep && !start)
			{
				audio.PlayOneShot(se, 2f);
				start = true;
			}
			if (!ep)
			{
				// pixelInset is a struct, so each change is written back.
				Rect pixelInset = staff.pixelInset;
				pixelInset.width = Screen.width;
				staff.pixelInset = pixelInset;
				Rect pixelInset2 = staff.pixelInset;
				pixelInset2.height = Screen.height;
				staff.pixelInset = pixelInset2;
				Rect pixelInset3 = staff.pixelInset;
				Vector2 center = pixelInset3.center;
				center.x = 0;
				pixelInset3.center = center;
				staff.pixelInset = pixelInset3;
				Rect pixelInset4 = staff.pixelInset;
				Vector2 center2 = pixelInset4.center;
				center2.y = 0;
				pixelInset4.center = center2;
				staff.pixelInset = pixelInset4;
				ep = true;
				audio.PlayOneShot(se, 2f);
				fadeOut();
			}
		}
		// Volume drops 0.01 per frame, about 100 frames from 1, then scene 0 loads.
		if (start)
			audio.volume = audio.volume - 0.01f;
		if (audio.volume <= 0)
			Application.LoadLevel(0);
	}

	public virtual void OnGUI()
	{
		// With fadeSpeed 0.3, alpha goes from 1 to 0 in about 3.3 s, clamped to 0..1.
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		alpha = Mathf.Clamp01(alpha);
		Color color = GUI.color;
		color.a = alpha;
		GUI.color = color;
		// A lower GUI.depth draws on top of other OnGUI output.
		GUI.depth = drawDepth;
		GUI.DrawTexture(new Rect((float)0, (float)0, (float)Screen.width, (float)Screen.height), title);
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
