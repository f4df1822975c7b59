using System;
using UnityEngine;

[Serializable]
public class PoliCarOnController : MonoBehaviour
{
	public int poliCarOn_GC;

	public GameObject poliCarObj;

	public float poliCarOnInterval;

	private float poliCarOnTimer;

	public PoliCarOnController()
	{
		poliCarOnInterval = 10;
	}

	public virtual void Update()
	{
		// Each interval one more police car comes on at this object's position, and the flag tells
		// GameController, which clears it.
		poliCarOnTimer += UnityEngine.Time.deltaTime;
		if (!(poliCarOnTimer < poliCarOnInterval))
		{
			UnityEngine.Object.Instantiate(poliCarObj, transform.position, UnityEngine.Quaternion.identity);
			poliCarOn_GC = 1;
			poliCarOnTimer = 0f;
		}
	}
}
