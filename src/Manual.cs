/*
 * Shows the manual image full screen with the cursor locked and hidden, and loads the GameMain
 * scene on an Enter or Fire1 press.
 */
using System;
using UnityEngine;

[Serializable]
public class Manual : MonoBehaviour
{
	public Texture2D manual;

	public virtual void Start()
	{
		Screen.lockCursor = true;
		Screen.showCursor = false;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("Fire1"))
			Application.LoadLevel("GameMain");
	}

	public virtual void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), manual);
	}
}
