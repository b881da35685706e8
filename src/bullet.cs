/*
 * Moves its object 10 units along local z each frame and draws a trail from linePositions, the
 * last LINE_SIZE positions with the newest at index 0.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class bullet : MonoBehaviour
{
	public LineRenderer line;

	public ArrayList linePositions;

	public readonly int LINE_SIZE;

	public bullet()
	{
		LINE_SIZE = 10;
	}

	public virtual void Start()
	{
		linePositions = new ArrayList();
		for (int i = 0; i < LINE_SIZE; i++)
			linePositions.Add(transform.position);
	}

	public virtual void Update()
	{
		move(LINE_SIZE - 1);
	}

	/// <summary>
	/// Recursing down from the last index, slot 9 copies 8, then 8 copies 7; only slot 0 takes the
	/// new position.
	/// </summary>
	public virtual void move(int index)
	{
		if (index == 0)
		{
			transform.Translate(0, 0, 10);

			line.SetPosition(0, transform.position);
			linePositions[0] = transform.position;
		}
		else
		{
			line.SetPosition(index, (Vector3)linePositions[index - 1]);
			linePositions[index] = linePositions[index - 1];
			move(index - 1);
		}
	}
}
