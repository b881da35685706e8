/*
 * Draws an energy bar whose filled width follows the player's energy from PlayerStatus. Update
 * turns that energy into a pixel width. OnGUI then clips a full-length bar texture to that width
 * inside nested GUI groups, and uses the empty-gauge texture when PlayerStatus reports no energy.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EnergyGaugeUI : MonoBehaviour {
	public Texture2D gaugeImage;
	public Texture2D energyGaugeImage;
	public Texture2D energyImage;
	public Texture2D emptyGaugeImage;
	public Texture2D r4Image;
	public Texture2D reImage;
	public float playerE;
	public float maxUIEnergy = 400;
	public float UIEnergy;
	public float maxPlayerE = 1000;
	public GUISkin mySkin;

	public EnergyGaugeUI()
	{
		// Starts the bar at full width.
		UIEnergy = maxUIEnergy;
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void OnGUI()
	{
		GUI.skin = mySkin;
		GUI.DrawTexture(new Rect(50, 25, 80, 25), energyImage, ScaleMode.StretchToFit, true, 10.0f);
		GUI.DrawTexture(new Rect(8, 5, 45, 90), r4Image, ScaleMode.StretchToFit, true, 10.0f);
		GUI.BeginGroup(new Rect(50, 50, maxUIEnergy + 20, 30));
		GUI.DrawTexture(new Rect(0, 0, maxUIEnergy + 20, 30), gaugeImage, ScaleMode.StretchToFit, true, 10.0f);
		if (!PlayerStatus.IsEnergyEmpty()) {
			// This group is only UIEnergy wide, so it clips the maxUIEnergy-wide texture to the
			// current fill.
			GUI.BeginGroup(new Rect(11, 5, UIEnergy, 18));
			GUI.DrawTexture(new Rect(2, 2, maxUIEnergy, 18), energyGaugeImage, ScaleMode.StretchToFit, true, 10.0f);
		} else {
			GUI.BeginGroup(new Rect(11, 5, UIEnergy, 18));
			GUI.DrawTexture(new Rect(2, 2, maxUIEnergy, 18), emptyGaugeImage, ScaleMode.StretchToFit, true, 10.0f);
		}
		GUI.EndGroup();
		GUI.EndGroup();
		GUI.Label(new Rect(60, 45, 120, 40), UIEnergy + "");
		GUI.DrawTexture(new Rect(Screen.width / 2, Screen.height / 2 - 30, 32, 32), reImage, ScaleMode.StretchToFit, true, 10.0f);
	}

	public virtual void Update()
	{
		playerE = PlayerStatus.GetPlayerEnergy();
		float perE = playerE / maxPlayerE;
		// Example: 500 of 1000 energy gives 0.5, which makes a 200-pixel bar with the default 400
		// width.
		UIEnergy = maxUIEnergy * perE;
	}

	public virtual void Main()
	{
	}
}
