/*
 * Drives an enemy projectile through three phases, chosen each physics step by the init and
 * isExplosion flags: charging in front of the "enemy" object, flying forward, then swelling in
 * place until it destroys itself. The vector field is reused: it holds the local velocity while
 * flying and the frozen world position while exploding. Collisions can start the explosion early
 * and knock down objects tagged "building". Continuous contact with the object named Player calls
 * ductioinHP on every physics step of contact.
 */
using System;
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

	public virtual void Start()
	{
		damage_plane = GameObject.Find("damege_plane");
		transform.localScale = new Vector3(0f, 0f, 0f);
		init = false;
		isExplosion = false;
		vector = new Vector3(0f, 0f, 150f);
		// Frozen so physics cannot push the projectile while Charge repositions it by hand each
		// step.
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		if (GameObject.Find("Player") != null)
		{
			player = (GameObject.Find("Player").GetComponent(typeof(PlayerCollider)) as PlayerCollider);
		}
		// Level index 1 gets a lower height threshold and smaller final size than every other
		// level.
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

	public virtual void FixedUpdate()
	{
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

	public virtual void Move()
	{
		transform.Translate(vector * Time.deltaTime);
		// Once y falls below explosion_height, the current position is stored in vector so
		// Explosion can pin the projectile there.
		if (transform.position.y >= explosion_height)
		{
			return;
		}
		isExplosion = true;
		vector = transform.position;
	}

	public virtual void Turn()
	{
		Sphere.Rotate(new Vector3(100f, 100f, 100f) * Time.deltaTime * UnityEngine.Random.value);
	}

	public virtual void Charge()
	{
		Transform enemy = GameObject.Find("enemy").transform;
		transform.position = enemy.TransformPoint(new Vector3(0f, 5f, 13f));
		transform.rotation = enemy.rotation;
		// Growing 12.5 per second from zero, the scale passes 50 after about four seconds of
		// charging.
		transform.localScale = transform.localScale + new Vector3(12.5f, 12.5f, 12.5f) * Time.deltaTime;
		if (transform.localScale.x > 50f)
		{
			init = true;
			// Unfreezes Y and Z movement only, so the projectile cannot drift sideways or spin.
			rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX;
		}
	}

	public virtual void Explosion()
	{
		transform.position = vector;
		pointLight.range = pointLight.range * 1.014f;
		// Compounding 1.4% per step, growth from scale 50 to past 1200 takes about 229 fixed
		// steps.
		transform.localScale = transform.localScale * 1.014f;
		if (transform.localScale.x <= explosion_size)
		{
			return;
		}
		if (damage_plane != null)
		{
			damage_plane.SendMessage("stopRender");
		}
		Destroy(gameObject);
	}

	public virtual void OnCollisionEnter(Collision collision)
	{
		// Collisions during charging and hits from other enemy bullets do not start the explosion.
		if (!isExplosion && collision.gameObject.tag != "enemy_bullet" && init)
		{
			vector = transform.position;
			isExplosion = true;
		}
		if (collision.gameObject.tag == "terrain")
		{
			return;
		}
		// A child of a building-tagged parent removes the whole parent, and the effect spawns 50
		// units above the parent's origin.
		if (collision.gameObject.transform.parent != null && collision.gameObject.transform.parent.gameObject.tag == "building")
		{
			GameObject effect = Instantiate(breakEffect,
				collision.gameObject.transform.parent.TransformPoint(0f, 50f, 0f),
				collision.gameObject.transform.parent.rotation) as GameObject;
			if (Application.loadedLevel != 1)
				effect.audio.PlayOneShot(breakSound, 1f);
			Destroy(collision.gameObject.transform.parent.gameObject);
		}
		else if (collision.gameObject.tag == "building")
		{
			GameObject effect = Instantiate(breakEffect,
				collision.gameObject.transform.TransformPoint(0f, 0f, 0f),
				collision.gameObject.transform.rotation) as GameObject;
			if (Application.loadedLevel != 1)
				effect.audio.PlayOneShot(breakSound, 1f);
			Destroy(collision.gameObject);
		}
	}

	public virtual void OnCollisionStay(Collision collision)
	{
		if (collision.gameObject.name == "Player")
		{
			player.ductioinHP(100);
		}
		if (collision.gameObject.tag == "terrain")
		{
			return;
		}
		if (collision.gameObject.transform.parent != null && collision.gameObject.transform.parent.gameObject.tag == "building")
		{
			GameObject effect = Instantiate(breakEffect,
				collision.gameObject.transform.parent.TransformPoint(0f, 50f, 0f),
				collision.gameObject.transform.parent.rotation) as GameObject;
			if (Application.loadedLevel != 1)
				effect.audio.PlayOneShot(breakSound, 1f);
			Destroy(collision.gameObject.transform.parent.gameObject);
		}
		else if (collision.gameObject.tag == "building")
		{
			// Unlike OnCollisionEnter, this branch removes the building without spawning an
			// effect.
			Destroy(collision.gameObject);
		}
	}

	public virtual void Main()
	{
	}
}
