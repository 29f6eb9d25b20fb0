/*
 * Spins the object about the world up axis at speed degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class Rotation : MonoBehaviour
{
	public int speed;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.Rotate(Vector3.up * Time.deltaTime * speed, Space.World);
	}
}
