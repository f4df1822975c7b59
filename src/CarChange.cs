using System;
using UnityEngine;

[Serializable]
public class CarChange : MonoBehaviour
{
	public int poliCarTouch_GC;

	public GameObject GameControllerObj;

	public virtual void OnCollisionEnter(Collision collision)
	{
		// GameController ends the run on this flag and never clears it.
		if (collision.gameObject.tag == "Police")
		{
			poliCarTouch_GC = 1;
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		// GameController adds the reward; the money is gone, so each piece is picked up once.
		if (other.gameObject.tag == "Money")
		{
			((GameController)GameControllerObj.GetComponent(typeof(GameController))).moneyObjTouch = 1;
			UnityEngine.Object.Destroy(other.gameObject);
		}
	}
}
