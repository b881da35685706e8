/*
 * On any collision, spawns the Ex prefab at this object's position and rotation, then destroys
 * this object.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletDestroy : MonoBehaviour
{
	public GameObject Ex;

	public virtual void Awake()
	{
	}

	public virtual void OnCollisionEnter(Collision collisionInfo)
	{
		Instantiate(Ex, transform.position, transform.rotation);
		Destroy(gameObject);
	}

	public virtual void Update()
	{
	}
}
