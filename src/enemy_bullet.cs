using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class enemy_bullet : MonoBehaviour
{
	public bool init;

	public bool isExplosion;

	public Transform Sphere;

	public Light pointLight;

	public Vector3 vector;

	public GameObject damage_plane;

	public PlayerCollider player;

	public GameObject breakEffect;

	public AudioClip breakSound;

	public int explosion_height;

	public int explosion_size;

	public new virtual void Start()
	{
		damage_plane = GameObject.Find("damege_plane");
		(base.transform as Transform).localScale = new Vector3(0f, 0f, 0f);
		init = false;
		isExplosion = false;
		vector = new Vector3(0f, 0f, 150f);
		Rigidbody rigidbody = base.rigidbody as Rigidbody;
		// Stays frozen while charging so physics does not pull the shot away from the enemy's
		// muzzle.
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		if (GameObject.Find("Player") != null)
		{
			player = (GameObject.Find("Player").GetComponent(typeof(PlayerCollider)) as PlayerCollider);
		}
		if (Application.loadedLevel == 1)
		{
			explosion_height = 5;
			explosion_size = 1200;
		}
		else
		{
			explosion_height = 615;
			explosion_size = 3600;
		}
	}

	public new virtual void FixedUpdate()
	{
		// The sphere spins on every step, in every phase.
		Turn();
		if (isExplosion)
		{
			Explosion();
			return;
		}
		if (init)
		{
			Move();
			return;
		}
		Charge();
	}

	public new virtual void Move()
	{
		(base.transform as Transform).Translate(vector * global::UnityEngine.Time.deltaTime);
		float num = (base.transform as Transform).position.y;
		// Flight ends once the shot drops below explosion_height, which is 5 on level 1 and 615 on
		// other levels.
		if (num >= explosion_height)
		{
			return;
		}
		isExplosion = true;
		// Freezes the burst point; Explosion() writes this back to the position every physics
		// step, so the blast grows in place.
		vector = (base.transform as Transform).position;
	}

	public new virtual void Turn()
	{
		Transform sphere = Sphere;
		Vector3 vector = new Vector3(100f, 100f, 100f) * global::UnityEngine.Time.deltaTime;
		(sphere as Transform).Rotate(vector * global::UnityEngine.Random.value);
	}

	public new virtual void Charge()
	{
		// Charge re-pins the shot to a point 5 up and 13 ahead of "enemy" on each step, so it
		// follows the enemy as it grows.
		Transform transform = GameObject.Find("enemy").transform;
		Vector3 localPosition = new Vector3(0f, 5f, 13f);
		(base.transform as Transform).position = (transform as Transform).TransformPoint(localPosition);
		Transform transform2 = (base.transform as Transform);
		Quaternion rotation = GameObject.Find("enemy").transform.rotation;
		transform2.rotation = rotation;
		(base.transform as Transform).localScale = (base.transform as Transform).localScale + new Vector3(12.5f, 12.5f, 12.5f) * global::UnityEngine.Time.deltaTime;
		float num = (base.transform as Transform).localScale.x;
		// Growth is 12.5 units per second from zero, so charging takes about 4 seconds to pass
		// scale 50. Only then does it fly, with rotation and X position still frozen.
		if (num > 50f)
		{
			init = true;
			Rigidbody rigidbody = base.rigidbody as Rigidbody;
			rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;
		}
	}

	public new virtual void Explosion()
	{
		(base.transform as Transform).position = vector;
		(pointLight as Light).range = (pointLight as Light).range * 1.014f;
		(base.transform as Transform).localScale = (base.transform as Transform).localScale * 1.014f;
		float num = (base.transform as Transform).localScale.x;
		if (num <= explosion_size)
		{
			return;
		}
		// The plane is looked up by name in Start and may be absent. When present, it is told to
		// stop rendering just before the shot is removed.
		if (damage_plane != null)
		{
			GameObject gameObject = damage_plane;
			string function = "stopRender";
			gameObject.SendMessage(function);
		}
		GameObject go = base.gameObject;
		global::UnityEngine.Object.Destroy(go);
	}

	public new virtual void OnCollisionEnter(Collision collision)
	{
		// The burst only starts after charging ends, and never on contact with another enemy
		// bullet. Later contacts skip this and keep the first burst point.
		if (!isExplosion && collision.gameObject.tag != "enemy_bullet" && init)
		{
			vector = (base.transform as Transform).position;
			isExplosion = true;
		}
		if (collision.gameObject.tag == "terrain")
		{
			return;
		}
		// A building piece whose parent is tagged "building" breaks as a whole: the effect spawns
		// 50 units above the parent, and the parent is destroyed.
		if (collision.gameObject.transform.parent != null && ((Component)collision.gameObject.transform.parent).gameObject.tag == "building")
		{
			UnityEngine.Object @object = breakEffect;
			Transform transform = (collision.gameObject.transform.parent as Transform);
			Vector3 localPosition = new Vector3(0f, 50f, 0f);
			Vector3 position = transform.TransformPoint(localPosition);
			Quaternion rotation = collision.gameObject.transform.parent.transform.rotation;
			GameObject gameObject = global::UnityEngine.Object.Instantiate(@object, position, rotation) as GameObject;
			// Level 1 shows the break effect with no sound.
			if (Application.loadedLevel != 1)
			{
				AudioSource audio = gameObject.audio as AudioSource;
				AudioClip clip = breakSound;
				audio.PlayOneShot(clip, 1f);
			}
			global::UnityEngine.Object.Destroy(collision.gameObject.transform.parent.gameObject);
		}
		else if (collision.gameObject.tag == "building")
		{
			UnityEngine.Object object2 = breakEffect;
			Transform transform2 = (collision.gameObject.transform as Transform);
			Vector3 localPosition2 = new Vector3(0f, 0f, 0f);
			Vector3 position2 = transform2.TransformPoint(localPosition2);
			Quaternion rotation2 = collision.gameObject.transform.rotation;
			GameObject gameObject2 = global::UnityEngine.Object.Instantiate(object2, position2, rotation2) as GameObject;
			if (Application.loadedLevel != 1)
			{
				AudioSource audio2 = gameObject2.audio as AudioSource;
				AudioClip clip2 = breakSound;
				audio2.PlayOneShot(clip2, 1f);
			}
			global::UnityEngine.Object.Destroy(collision.gameObject);
		}
	}

	public new virtual void OnCollisionStay(Collision collision)
	{
		if (collision.gameObject.name == "Player")
		{
			// Deals 100 on every physics step of contact, not once per hit.
			player.ductioinHP(100);
		}
		if (collision.gameObject.tag == "terrain")
		{
			return;
		}
		if (collision.gameObject.transform.parent != null && ((Component)collision.gameObject.transform.parent).gameObject.tag == "building")
		{
			UnityEngine.Object @object = breakEffect;
			Transform transform = (collision.gameObject.transform.parent as Transform);
			Vector3 localPosition = new Vector3(0f, 50f, 0f);
			Vector3 position = transform.TransformPoint(localPosition);
			Quaternion rotation = collision.gameObject.transform.parent.transform.rotation;
			GameObject gameObject = global::UnityEngine.Object.Instantiate(@object, position, rotation) as GameObject;
			if (Application.loadedLevel != 1)
			{
				AudioSource audio = gameObject.audio as AudioSource;
				AudioClip clip = breakSound;
				audio.PlayOneShot(clip, 1f);
			}
			global::UnityEngine.Object.Destroy(collision.gameObject.transform.parent.gameObject);
		}
		else if (collision.gameObject.tag == "building")
		{
			// Unlike OnCollisionEnter, this branch removes a lone "building" object without
			// spawning a break effect.
			global::UnityEngine.Object.Destroy(collision.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
