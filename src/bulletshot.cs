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

	private int farsttime;

	private bool farstflag;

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
		bool hl = true;
		// Nothing fires while dead or while the energy pool is empty.
		if (!((PlayerCollider)GetComponent(typeof(PlayerCollider))).isDead() && !PlayerStatus.emptyEnergy)
		{
			Transform cameraTransform = Camera.main.transform;
			Vector3 vector = cameraTransform.TransformDirection(Vector3.forward);
			vector.y = 0;
			vector = vector.normalized;
			Vector3 vector2 = new Vector3(vector.z, (float)0, -vector.x);
			// Muzzle sits 0.6 right and 5 forward on the ground plane, then 1 up.
			Vector3 vector3 = 0.6f * vector2 + 5f * vector;
			Vector3 vector4 = transform.position;
			// The charge weapon: a press creates the charge shot, which sends itself on release.
			if (((PlayerControl2)GetComponent(typeof(PlayerControl2))).weaponState == 1 && Input.GetButton("Fire1"))
			{
				if (Input.GetButtonDown("Fire1"))
					Instantiate(ChargeBulletPrefab, vector4 + vector3 + Vector3.up, cameraTransform.rotation);
				PlayerStatus.ChargeShotEnergy();
			}
			else if (Input.GetButton("Fire1"))
			{
				// The first shot needs Fire1 held for 41 frames. farsttime is not cleared on
				// release, so partial holds add up.
				if (Fireflag == hl && farstflag == hl)
				{
					PlayerStatus.GanShotEnergy();
					BulletSound.gameObject.SetActiveRecursively(true);
					vector4 += vector3;
					vector4.y = vector4.y + 1;
					GameObject gameObject = (GameObject)Instantiate(NormalBulletPrefab, vector4, cameraTransform.rotation);
					Vector3 vector5 = (vector4 - cameraTransform.position).normalized;
					// Aims from the camera through the muzzle, tilted up by 0.2 before scaling.
					// The vector is not re-normalised.
					vector5.y = vector5.y + 0.2f;
					gameObject.rigidbody.velocity = vector5 * BulletSpeed;
					Fireflag = false;
				}
				shottime++;
				if (farstflag == false)
				{
					farsttime++;
					if (farsttime > 40)
					{
						farsttime = 0;
						farstflag = true;
					}
				}
				// Re-arms after more than Shotinterval held frames, giving one shot per 7 frames.
				if (shottime > Shotinterval)
				{
					Fireflag = true;
					shottime = 0;
				}
			}
			else
			{
				BulletSound.gameObject.SetActiveRecursively(false);
				farstflag = false;
			}
		}
	}
}
