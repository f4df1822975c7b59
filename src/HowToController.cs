/*
 * Shows a row of instruction pages that scrolls sideways, with a back button to the menu. Update
 * picks the page from swipes on Android or arrow keys elsewhere, then eases the scroll offset
 * toward that page. OnGUI draws every page shifted by that offset.
 */
using Boo.Lang;
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class HowToController : MonoBehaviour
{
	public GUIStyle labelStyle1;

	public GUIStyle labelStyle2;

	public Texture2D[] howToTex;

	public GameObject pushSound;

	/// <summary>
	/// Current page, kept between 0 and howToTex.Length - 1. xp is the drawn scroll offset in
	/// pixels.
	/// </summary>
	private int pos;

	private float xp;

	private Vector2 touchStart;

	private Vector2 touchEnd;

	private float timer;

	private int sw;

	private int sh;

	public virtual void Start()
	{
		sw = UnityEngine.Screen.width;
		sh = UnityEngine.Screen.height;
		labelStyle1.fontSize = 36 * sh / 480;
		labelStyle2.fontSize = 36 * sh / 480;
	}

	public virtual void Update()
	{
		if (UnityEngine.SystemInfo.operatingSystem.Contains("Android"))
		{
			if (UnityEngine.Input.touchCount > 0)
			{
				if (UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Began)
				{
					touchStart = UnityEngine.Input.GetTouch(0).position;
				}
				if (UnityEngine.Input.GetTouch(0).phase == UnityEngine.TouchPhase.Ended)
				{
					touchEnd = UnityEngine.Input.GetTouch(0).position;
					// A swipe counts only past 100 pixels: leftward goes to the next page,
					// rightward to the previous one.
					if (!(touchStart.x <= touchEnd.x + 100) && pos < howToTex.Length - 1)
					{
						pos++;
					}
					if (!(touchEnd.x <= touchStart.x + 100) && pos > 0)
					{
						pos--;
					}
				}
			}
		}
		else
		{
			if (UnityEngine.Input.GetKeyDown("right") && pos < howToTex.Length - 1)
			{
				pos++;
			}
			if (UnityEngine.Input.GetKeyDown("left") && pos > 0)
			{
				pos--;
			}
		}
		// xp moves toward sw * pos at 1500 pixels per second and snaps within 30 pixels. At sw =
		// 800, moving to page 1, it climbs past 770 and then lands on 800.
		if (!(xp >= sw * pos - 30))
		{
			xp += 1500 * UnityEngine.Time.deltaTime;
		}
		else if (!(xp <= sw * pos + 30))
		{
			xp -= 1500 * UnityEngine.Time.deltaTime;
		}
		else
		{
			xp = sw * pos;
		}
		// timer cycles from 0 to 1 s, and OnGUI shows the page label only for the first 0.7 s, so
		// the label blinks.
		timer += UnityEngine.Time.deltaTime;
		if (!(timer <= 1))
		{
			timer = 0f;
		}
	}

	public virtual void OnGUI()
	{
		for (int i = 0; i < howToTex.Length; i++)
		{
			// Page i is drawn one screen width right of page i - 1, shifted left by xp.
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0 + i * sw - xp, 0f, sw, sh), howToTex[i]);
		}
		if (!(timer >= 0.7f))
		{
			UnityEngine.GUI.Label(new UnityEngine.Rect(sw * 0.9f / 10, sh * 15 / 16, 0f, 0f), pos + 1 + " / 3", labelStyle2);
		}
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(sw * 1 / 10, sh * 7 / 8, sw / 6, sh / 8), "BACK", labelStyle1))
		{
			UnityEngine.Object.Instantiate(pushSound, new Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
			StartCoroutine(GoMenu());
		}
	}

	public virtual IEnumerator GoMenu()
	{
		yield return new WaitForSeconds(0.5f);
		UnityEngine.Application.LoadLevel("Menu");
	}
}
