/*
 * Circles the menu camera around the world origin about the y axis at 22 degrees per second.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuCamera : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		transform.RotateAround(new Vector3(0, 0, 0), new Vector3(0, 1, 0), 22f * UnityEngine.Time.deltaTime);
	}
}
