/*
 * While Fire1 is held the shot sleeps, faces the camera's rotation and gains 0.1 ChargeTime per
 * frame; on release it flies away from the camera at BulletSpeed × ChargeTime.
 */
using System;
using UnityEngine;

[Serializable]
public class ChargeBullet : MonoBehaviour
{
	public bool ShotFlag;

	public int BulletSpeed;

	public float ChargeTime;

	public ChargeBullet()
	{
		BulletSpeed = 2;
		ChargeTime = 0.1f;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		Transform cameraTransform = Camera.main.transform;
		if (Input.GetButton("Fire1"))
		{
			transform.rotation = cameraTransform.rotation;
			rigidbody.Sleep();
			ChargeTime += 0.1f;
		}
		if (Input.GetButtonUp("Fire1"))
		{
			transform.rotation = cameraTransform.rotation;
			Vector3 toCamera = (cameraTransform.position - transform.position).normalized;
			// toCamera points back at the camera, so the negative speed sends the shot away; after
			// 10 held frames ChargeTime is 1.1 and the speed 2 × 1.1 = 2.2.
			rigidbody.velocity = toCamera * -BulletSpeed * ChargeTime;
			ChargeTime = 0.1f;
		}
	}
}
