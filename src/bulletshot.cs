/*
 * Fires the player's weapon while the PlayerCollider on this object is alive and the energy pool
 * isn't empty. With weaponState 1 a Fire1 press spawns the charge shot, which launches itself on
 * release; otherwise holding Fire1 fires a NormalBulletPrefab toward the camera's aim once per
 * Shotinterval + 1 held frames, 7 by default, after the first-shot delay.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletShot : MonoBehaviour
{
	public GameObject NormalBulletPrefab;

	public GameObject ChargeBulletPrefab;

	public GameObject RapierBulletPrefab;

	private GameObject BulletSound;

	private bool Fireflag;

	private int shottime;

	private int firstTime;

	private bool firstFlag;

	public int BulletSpeed;

	public int Shotinterval;

	private Vector3 moveD;

	public BulletShot()
	{
		Fireflag = true;
		BulletSpeed = 100;
		Shotinterval = 6;
		moveD = Vector3.zero;
	}

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
		BulletSound = GameObject.Find("GunSound");
		BulletSound.gameObject.SetActiveRecursively(false);
	}

	public virtual void Update()
	{
		if (!((PlayerCollider)GetComponent(typeof(PlayerCollider))).isDead() && !PlayerStatus.emptyEnergy)
		{
			Transform cameraTransform = Camera.main.transform;
			Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
			forward.y = 0;
			forward = forward.normalized;
			Vector3 right = new Vector3(forward.z, 0, -forward.x);
			// Muzzle point: 0.6 right and 5 ahead of the player on the flattened camera axes,
			// raised 1 unit when spawning.
			Vector3 muzzleOffset = 0.6f * right + 5f * forward;
			Vector3 position = transform.position;
			// The charge weapon: a press creates the charge shot, which sends itself on release.
			if (((PlayerControl2)GetComponent(typeof(PlayerControl2))).weaponState == 1 && Input.GetButton("Fire1"))
			{
				if (Input.GetButtonDown("Fire1"))
					Instantiate(ChargeBulletPrefab, position + muzzleOffset + Vector3.up, cameraTransform.rotation);
				// One energy per frame while the charge button is held, including the press frame.
				PlayerStatus.ChargeShotEnergy();
			}
			else if (Input.GetButton("Fire1"))
			{
				// The first shot needs Fire1 held for 41 frames. firstTime is not cleared on
				// release, so partial holds add up.
				if (Fireflag && firstFlag)
				{
					PlayerStatus.GanShotEnergy();
					BulletSound.gameObject.SetActiveRecursively(true);
					position += muzzleOffset;
					position.y = position.y + 1;
					GameObject shot = (GameObject)Instantiate(NormalBulletPrefab, position, cameraTransform.rotation);
					Vector3 aim = (position - cameraTransform.position).normalized;
					// A level aim of (0,0,1) becomes (0,0.2,1), about 1.02 long, so the shot
					// leaves slightly upward at about 102.
					aim.y = aim.y + 0.2f;
					shot.rigidbody.velocity = aim * BulletSpeed;
					Fireflag = false;
				}
				shottime++;
				if (firstFlag == false)
				{
					firstTime++;
					if (firstTime > 40)
					{
						firstTime = 0;
						firstFlag = true;
					}
				}
				if (shottime > Shotinterval)
				{
					Fireflag = true;
					shottime = 0;
				}
			}
			else
			{
				BulletSound.gameObject.SetActiveRecursively(false);
				firstFlag = false;
			}
		}
	}
}
