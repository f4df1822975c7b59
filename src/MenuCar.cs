/*
 * Swings a menu car along sine curves on x and z around (positionX, positionZ), leaving y
 * unchanged. With equal default speeds both axes move in phase, so the path is a straight
 * diagonal. Each cycle takes 2π / 3 ≈ 2.1 s and reaches up to 3 units each way.
 */
using System;
using UnityEngine;

[Serializable]
public class MenuCar : MonoBehaviour
{
	public float positionZ;

	public float positionX;

	public float speedZ;

	public float distanceZ;

	public float speedX;

	public float distanceX;

	public MenuCar()
	{
		positionX = 7;
		speedZ = 3;
		distanceZ = 3;
		speedX = 3;
		distanceX = 3;
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		float newZ = positionZ + UnityEngine.Mathf.Sin(UnityEngine.Time.time * speedZ) * distanceZ;
		Vector3 position = transform.position;
		position.z = newZ;
		transform.position = position;
		float newX = positionX + UnityEngine.Mathf.Sin(UnityEngine.Time.time * speedX) * distanceX;
		position = transform.position;
		position.x = newX;
		transform.position = position;
	}
}
