/*
 * Runs one round of a top-down chase: a three-second countdown, then play in which police signals
 * drain health and money pickups score points, then a game-over sequence ending on a results
 * screen. Update drives a state machine held in gameMode (0 countdown, 1 playing, 2 game-over
 * animation, 3 car destroyed, 4 arrested) and reads one-shot flags raised on other components,
 * clearing them once consumed. OnGUI only reads that state to draw the HUD, countdown, popups,
 * pause and results screens. Its buttons reset Time.timeScale to 1 before a coroutine loads a
 * scene. The best score is kept in PlayerPrefs and checked once per game over.
 */
using Boo.Lang;
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class GameController : MonoBehaviour
{
	/// <summary>
	/// Full health and the starting Hpoint. The constructor sets 10, which a serialized inspector
	/// value replaces. It also sets the width of the HUD health bar frame.
	/// </summary>
	public int MaxHpoint;

	/// <summary>
	/// Public one-shot flag checked only in mode 1. This class never raises it; it only pays out
	/// the reward and resets the flag to 0.
	/// </summary>
	public int moneyObjTouch;

	public GameObject PoliCarOnControllerObj;

	public GameObject MainCarObj;

	public GameObject RivalCar01Obj;

	public GameObject MainCameraObj;

	public GameObject SE_gameoverBombObj;

	public GameObject bombObj;

	public GUIStyle labelStyle1;

	public GUIStyle labelStyle2;

	public GUIStyle labelStyle3;

	public GUIStyle labelStyle4;

	public GUIStyle labelStyle5;

	public GUIStyle labelStyle6;

	public GUIStyle labelStyle7;

	public GUIStyle labelStyle8;

	public GUIStyle labelStyle9;

	public GUIStyle labelStyle10;

	public GUIStyle labelStyle11;

	public GUIStyle labelStyle12;

	public Texture startBackTex;

	public Texture gameOverBackTex;

	public GameObject pushSound;

	public GameObject bestSound;

	private int gameMode;

	/// <summary>
	/// Current health, lowered by one per police signal. Below 1, the destroyed-car game over
	/// starts.
	/// </summary>
	private int Hpoint;

	private int policeCarNum;

	private float gameStartTimer;

	/// <summary>
	/// Seconds since play began or since the last money pickup. It resets on each pickup, drives
	/// the pickup reward and is shown under the score.
	/// </summary>
	private float gameTimer;

	private float pointTimer;

	private float moneyTouchTimer;

	/// <summary>
	/// 1 while the 1.2-second pickup popup is showing; moneyTouchTimer times it.
	/// </summary>
	private int moneyTouchOn;

	private int getPoint;

	private int GamePoint;

	private float policeCarOnTimer;

	/// <summary>
	/// 1 while the 1.2-second "Police Car + 1" popup animates; policeCarOnTimer times it.
	/// </summary>
	private int policeCarOn;

	private float gameOverTimer;

	/// <summary>
	/// Set when either game-over path starts, so the position capture, launch and best-score check
	/// each run a single time.
	/// </summary>
	private int gameOverOn;

	/// <summary>
	/// Limits the explosion sound to one spawn, although MainCarBomb is called on many frames.
	/// </summary>
	private int bombOn;

	private float bombTimer;

	private int BestScore;

	/// <summary>
	/// 1 when this round's score beat the stored best. It picks the record text and the best sound.
	/// </summary>
	private int BestON;

	/// <summary>
	/// Screen size captured once in Start. All GUI rectangles and font sizes scale from it.
	/// </summary>
	private int sw;

	private int sh;

	private int pauseOn;

	/// <summary>
	/// Car x and z captured at game over. Update writes them back every frame, so the car stays on
	/// its spot while it is thrown or held.
	/// </summary>
	private float px;

	private float pz;

	/// <summary>
	/// policeCarNum starts at 1, so the HUD counter reads 01 before any police signal.
	/// </summary>
	public GameController()
	{
		MaxHpoint = 10;
		policeCarNum = 1;
	}

	public virtual void Start()
	{
		sw = UnityEngine.Screen.width;
		sh = UnityEngine.Screen.height;
		// Font sizes are designed for a 480-pixel-tall screen and scaled by height in integer
		// math: at sh = 720, 77 * 720 / 480 = 115.
		labelStyle1.fontSize = 77 * sh / 480;
		labelStyle2.fontSize = 88 * sh / 480;
		labelStyle6.fontSize = 22 * sh / 480;
		labelStyle7.fontSize = 20 * sh / 480;
		labelStyle8.fontSize = 26 * sh / 480;
		labelStyle9.fontSize = 88 * sh / 480;
		labelStyle10.fontSize = 38 * sh / 480;
		labelStyle11.fontSize = 38 * sh / 480;
		labelStyle12.fontSize = 55 * sh / 480;
		Hpoint = MaxHpoint;
		// PlayerPrefs.GetInt yields 0 for a key never saved, so on first play any positive score
		// sets a record.
		BestScore = UnityEngine.PlayerPrefs.GetInt("GetawayRacing_BestScore");
	}

	public virtual void Update()
	{
		if (gameMode == 0)
		{
			gameStartTimer += UnityEngine.Time.deltaTime;
			// During the countdown both cars are held at fixed heights with rotation quaternion x,
			// y and z zeroed. The orthographic camera widens from 10 to 30 over three seconds: at
			// 1.5 s the size is 10 + 1.5 / 3 * 20 = 20.
			if (!(gameStartTimer > 3))
			{
				Vector3 position = MainCarObj.transform.position;
				position.y = 0.3f;
				MainCarObj.transform.position = position;
				Quaternion localRotation = MainCarObj.transform.localRotation;
				localRotation.x = 0f;
				MainCarObj.transform.localRotation = localRotation;
				localRotation = MainCarObj.transform.localRotation;
				localRotation.z = 0f;
				MainCarObj.transform.localRotation = localRotation;
				localRotation = MainCarObj.transform.localRotation;
				localRotation.y = 0f;
				MainCarObj.transform.localRotation = localRotation;
				position = RivalCar01Obj.transform.position;
				position.y = 1.5f;
				RivalCar01Obj.transform.position = position;
				localRotation = RivalCar01Obj.transform.localRotation;
				localRotation.x = 0f;
				RivalCar01Obj.transform.localRotation = localRotation;
				localRotation = RivalCar01Obj.transform.localRotation;
				localRotation.z = 0f;
				RivalCar01Obj.transform.localRotation = localRotation;
				localRotation = RivalCar01Obj.transform.localRotation;
				localRotation.y = 0f;
				RivalCar01Obj.transform.localRotation = localRotation;
				((Camera)MainCameraObj.GetComponent(typeof(Camera))).orthographicSize = 10 + gameStartTimer / 3 * 20;
			}
			else
			{
				// After three seconds play begins, with the camera size fixed at 30; the game-over
				// zoom later starts from that value.
				gameMode = 1;
				((Camera)MainCameraObj.GetComponent(typeof(Camera))).orthographicSize = 30;
			}
		}
		if (gameMode == 1)
		{
			gameTimer += UnityEngine.Time.deltaTime;
			// The police controller raises poliCarOn_GC. Clearing it here makes each raise cost
			// one health point, add one to the counter and restart the popup.
			if (((PoliCarOnController)PoliCarOnControllerObj.GetComponent(typeof(PoliCarOnController))).poliCarOn_GC == 1)
			{
				Hpoint--;
				((PoliCarOnController)PoliCarOnControllerObj.GetComponent(typeof(PoliCarOnController))).poliCarOn_GC = 0;
				policeCarNum++;
				policeCarOn = 1;
				policeCarOnTimer = 0f;
			}
			if (policeCarOn == 1)
			{
				policeCarOnTimer += UnityEngine.Time.deltaTime;
				if (!(policeCarOnTimer <= 1.2f))
				{
					policeCarOn = 0;
					policeCarOnTimer = 0f;
				}
			}
			if (moneyObjTouch == 1)
			{
				// The reward falls with whole seconds since the last pickup. At 20.7 s it is (185
				// - 20) * 10 = 1650; at 180 s it is 50; past 180 s it is a flat 30.
				if ((int)gameTimer <= 180)
				{
					GamePoint += (185 - (int)gameTimer) * 10;
					getPoint = (185 - (int)gameTimer) * 10;
				}
				else
				{
					GamePoint += 30;
					getPoint = 30;
				}
				gameTimer = 0f;
				moneyObjTouch = 0;
				moneyTouchOn = 1;
				moneyTouchTimer = 0f;
			}
			// Survival bonus of 10 points per second of play. The timer resets to 0 rather than
			// subtracting 1, so any fraction past the second is dropped.
			pointTimer += UnityEngine.Time.deltaTime;
			if (!(pointTimer < 1))
			{
				GamePoint += 10;
				pointTimer = 0f;
			}
			if (moneyTouchOn == 1)
			{
				moneyTouchTimer += UnityEngine.Time.deltaTime;
				if (!(moneyTouchTimer <= 1.2f))
				{
					moneyTouchOn = 0;
					moneyTouchTimer = 0f;
				}
			}
		}
		// Destroyed-car game over. This block does not check gameMode, so it keeps running every
		// frame once health is gone.
		if (Hpoint < 1)
		{
			// gameOverTimer stops advancing once past 2 s. After the freeze below, deltaTime is 0
			// anyway.
			if (!(gameOverTimer > 2))
			{
				gameOverTimer += UnityEngine.Time.deltaTime;
			}
			if (gameOverOn == 0)
			{
				px = MainCarObj.transform.position.x;
				pz = MainCarObj.transform.position.z;
				// On the first frame only, impulses throw the car upward and spin it about x.
				// Physics moves it in y, while x and z stay pinned below.
				MainCarObj.rigidbody.AddForce(new UnityEngine.Vector3(0, 1, 0) * 30f, UnityEngine.ForceMode.Impulse);
				MainCarObj.rigidbody.AddTorque((new UnityEngine.Vector3(1, 0, 0) * 100f), UnityEngine.ForceMode.Impulse);
				gameOverOn = 1;
				gameMode = 2;
				BestScoreCheck();
			}
			// After one second, explosion pieces spawn whenever bombTimer passes 0.01 s. At normal
			// frame rates that is about every frame, until time is frozen.
			if (!(gameOverTimer <= 1f))
			{
				bombTimer += UnityEngine.Time.deltaTime;
				if (!(bombTimer <= 0.01f))
				{
					MainCarBomb();
					bombTimer = 0f;
				}
			}
			// Pins x and z to the captured spot. The camera then zooms in with 10 + (2 -
			// gameOverTimer) * 10: 30 at 0 s, 20 at 1 s, 10 at 2 s.
			Vector3 position = MainCarObj.transform.position;
			position.x = px;
			MainCarObj.transform.position = position;
			position = MainCarObj.transform.position;
			position.z = pz;
			MainCarObj.transform.position = position;
			((Camera)MainCameraObj.GetComponent(typeof(Camera))).orthographicSize = 10 + (2 - gameOverTimer) * 10;
			// Checking gameMode == 2 makes this step run once. It sets the results mode, stops the
			// police audio and spawns the best sound if a record was set.
			if (gameMode == 2 && !(gameOverTimer <= 2))
			{
				PoliCarOnControllerObj.audio.Stop();
				gameMode = 3;
				if (BestON == 1)
				{
					UnityEngine.Object.Instantiate(bestSound, new Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
				}
				// A time scale of 0 stops physics and makes deltaTime 0, so every timer and the
				// survival bonus stop while the results screen shows.
				UnityEngine.Time.timeScale = 0f;
			}
		}
		// Arrest game over, raised by the CarChange component on the main car. It uses the same
		// timer, zoom and single-run capture as the path above. There is no launch or explosion,
		// and the car is held flat at y = 0 with rotation x and z zeroed.
		if (((CarChange)MainCarObj.GetComponent(typeof(CarChange))).poliCarTouch_GC == 1)
		{
			if (!(gameOverTimer > 2))
			{
				gameOverTimer += UnityEngine.Time.deltaTime;
			}
			if (gameOverOn == 0)
			{
				px = MainCarObj.transform.position.x;
				pz = MainCarObj.transform.position.z;
				gameOverOn = 1;
				gameMode = 2;
				BestScoreCheck();
			}
			Vector3 position = MainCarObj.transform.position;
			position.x = px;
			MainCarObj.transform.position = position;
			position = MainCarObj.transform.position;
			position.z = pz;
			MainCarObj.transform.position = position;
			position = MainCarObj.transform.position;
			position.y = 0f;
			MainCarObj.transform.position = position;
			Quaternion localRotation = MainCarObj.transform.localRotation;
			localRotation.x = 0f;
			MainCarObj.transform.localRotation = localRotation;
			localRotation = MainCarObj.transform.localRotation;
			localRotation.z = 0f;
			MainCarObj.transform.localRotation = localRotation;
			((Camera)MainCameraObj.GetComponent(typeof(Camera))).orthographicSize = 10 + (2 - gameOverTimer) * 10;
			// Ends in mode 4, which OnGUI shows as an arrest.
			if (gameMode == 2 && !(gameOverTimer <= 2))
			{
				gameMode = 4;
				if (BestON == 1)
				{
					UnityEngine.Object.Instantiate(bestSound, new Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
				}
				UnityEngine.Time.timeScale = 0f;
			}
		}
	}

	/// <summary>
	/// Each call spawns one explosion piece at the car with a random impulse of up to 20 on each
	/// axis. The first call also spawns the explosion sound at this controller's position.
	/// </summary>
	public virtual void MainCarBomb()
	{
		if (bombOn == 0)
		{
			UnityEngine.Object.Instantiate(SE_gameoverBombObj, transform.position, UnityEngine.Quaternion.identity);
			bombOn = 1;
		}
		GameObject bomb = (GameObject)UnityEngine.Object.Instantiate(bombObj, MainCarObj.transform.position, UnityEngine.Quaternion.identity);
		float forceX = UnityEngine.Random.Range(-1f, 1f);
		float forceY = UnityEngine.Random.Range(-1f, 1f);
		float forceZ = UnityEngine.Random.Range(-1f, 1f);
		bomb.rigidbody.AddForce(new Vector3(forceX, forceY, forceZ) * 20f, UnityEngine.ForceMode.Impulse);
	}

	public virtual void OnGUI()
	{
		if (gameMode == 0)
		{
			// The start backdrop blinks with the countdown. It is drawn from 0 to 0.7 s, 1 to 1.7
			// s and 2 to 2.7 s, and hidden in the gaps.
			if (gameStartTimer < 0.7f || (!(1f >= gameStartTimer) && gameStartTimer < 1.7f) || (!(2f >= gameStartTimer) && !(gameStartTimer >= 2.7f)))
			{
				UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, sw, sh), startBackTex);
			}
			// The digit truncates 4 - gameStartTimer: 3 during the first second, 2 during the
			// second, 1 during the third.
			UnityEngine.GUI.Label(new UnityEngine.Rect(sw * 1 / 2, sh * 3.5f / 10, 0f, 0f), string.Empty + (int)(4 - gameStartTimer), labelStyle2);
		}
		UnityEngine.GUI.Box(new UnityEngine.Rect(sw * 1 / 200, sh * 1 / 200, sw * 17 / 100, sh * 5 / 16), string.Empty);
		// Frame width is sw * MaxHpoint / 60 in integer math, so at sw = 960 and MaxHpoint = 10 it
		// is 160 pixels. The fill below uses Hpoint instead and is inset 3 pixels per side.
		UnityEngine.GUI.Box(new UnityEngine.Rect(sw * 1.5f / 200, sh * 27 / 200, sw * MaxHpoint / 60, sh * 1 / 16), string.Empty, labelStyle3);
		// Above 2 health the fill uses labelStyle4. At 1 or 2 it switches to labelStyle5, and at 0
		// no fill is drawn.
		if (Hpoint > 2)
		{
			UnityEngine.GUI.Box(new UnityEngine.Rect(sw * 1.5f / 200 + 3, sh * 27 / 200 + 3, sw * Hpoint / 60 - 6, sh * 1 / 16 - 6), string.Empty, labelStyle4);
		}
		if (Hpoint < 3 && 0 < Hpoint)
		{
			UnityEngine.GUI.Box(new UnityEngine.Rect(sw * 1.5f / 200 + 3, sh * 27 / 200 + 3, sw * Hpoint / 60 - 6, sh * 1 / 16 - 6), string.Empty, labelStyle5);
		}
		// The health number sits at the middle of the full-health frame.
		UnityEngine.GUI.Label(new UnityEngine.Rect(sw * 1.5f / 200 + sw * MaxHpoint / 120, sh * 27 / 200 + 3, 0f, 0f), string.Empty + Hpoint, labelStyle6);
		// Outside the popup the counter shows two digits, so 3 reads as 03. The font size is reset
		// here because the popup branch changes it.
		if (policeCarOn == 0 || gameMode != 1)
		{
			labelStyle7.fontSize = 24 * sh / 480;
			UnityEngine.GUI.Label(new UnityEngine.Rect(sw * 17 / 200, sh * 40 / 200, 0f, 0f), "Police Car\n" + string.Format("{0:D2}", policeCarNum), labelStyle7);
		}
		else
		{
			// The fraction (1.2 - policeCarOnTimer) / 1.2 runs from 1 down to 0. The font shrinks
			// from 60 to 24 before height scaling, and the label slides back to the counter from
			// 83/200 of the width and 20/200 of the height away. At 0.6 s the fraction is 0.5,
			// giving size 42.
			labelStyle7.fontSize = (int)((24 + 36 * (1.2f - policeCarOnTimer) / 1.2f) * sh / 480);
			UnityEngine.GUI.Label(new UnityEngine.Rect(sw * 17 / 200 + sw * 83 / 200 * (1.2f - policeCarOnTimer) / 1.2f, sh * 40 / 200 + sh * 20 / 200 * (1.2f - policeCarOnTimer) / 1.2f, 0f, 0f), "Police Car\n+ 1", labelStyle7);
		}
		// Shows the score, plus the time since the last pickup to one decimal.
		UnityEngine.GUI.Label(new UnityEngine.Rect(sw * 17 / 200, sh * 1 / 200, 0f, 0f), GamePoint + " pts\n" + gameTimer.ToString("N1"), labelStyle8);
		if (moneyTouchOn == 1)
		{
			// The pickup popup grows from size 0 to a height-scaled 88 over 1.2 s.
			labelStyle9.fontSize = (int)(88 * sh / 480 * moneyTouchTimer / 1.2f);
			UnityEngine.GUI.Label(new UnityEngine.Rect(sw * 1 / 2, sh * 3 / 10, 0f, 0f), "+ " + getPoint + " pts", labelStyle9);
		}
		if (gameMode == 3 || gameMode == 4)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, sw, sh), gameOverBackTex);
			UnityEngine.GUI.Label(new UnityEngine.Rect(sw * 1 / 2, sh * 2 / 6, 0f, 0f), "GAME OVER", labelStyle1);
			if (gameMode == 3)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(sw * 1 / 2, sh * 3 / 6, 0f, 0f), "--- Broken your Car ---", labelStyle12);
			}
			if (gameMode == 4)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(sw * 1 / 2, sh * 3 / 6, 0f, 0f), "--- Arrested by the Police ---", labelStyle12);
			}
			if (BestON == 1)
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(sw * 1 / 2, sh * 4 / 6, 0f, 0f), "New Record : " + GamePoint + "pts GET", labelStyle12);
			}
			else
			{
				UnityEngine.GUI.Label(new UnityEngine.Rect(sw * 1 / 2, sh * 4 / 6, 0f, 0f), GamePoint + "pts GET", labelStyle12);
			}
			// Time.timeScale is restored before the coroutine starts, because WaitForSeconds
			// counts scaled time and would never finish at scale 0.
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(sw * 1 / 6, sh * 6.5f / 8, sw / 6, sh / 8), "MENU", labelStyle10))
			{
				UnityEngine.Object.Instantiate(pushSound, new Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
				UnityEngine.Time.timeScale = 1f;
				StartCoroutine(GoMenu());
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(sw * 4 / 6, sh * 6.5f / 8, sw / 6, sh / 8), "RESTART", labelStyle10))
			{
				UnityEngine.Object.Instantiate(pushSound, new Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
				UnityEngine.Time.timeScale = 1f;
				StartCoroutine(GoMain());
			}
		}
		// The pause button is drawn and works only during play while not already paused.
		if (gameMode == 1 && pauseOn == 0 && UnityEngine.GUI.Button(new UnityEngine.Rect(0f, sh * 3.2f / 10, sh / 10, sh / 10), string.Empty, labelStyle11))
		{
			UnityEngine.Object.Instantiate(pushSound, new Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
			pauseOn = 1;
			UnityEngine.Time.timeScale = 0f;
		}
		// Pause overlay. RESUME restores the time scale and clears the flag; MENU and RESTART do
		// the same, then load a scene.
		if (pauseOn == 1)
		{
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0f, 0f, sw, sh), gameOverBackTex);
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(sw * 1 / 6, sh * 6.5f / 8, sw / 6, sh / 8), "MENU", labelStyle10))
			{
				UnityEngine.Object.Instantiate(pushSound, new Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
				UnityEngine.Time.timeScale = 1f;
				StartCoroutine(GoMenu());
				pauseOn = 0;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(sw * 2.5f / 6, sh * 6.5f / 8, sw / 6, sh / 8), "RESUME", labelStyle10))
			{
				UnityEngine.Object.Instantiate(pushSound, new Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
				UnityEngine.Time.timeScale = 1f;
				pauseOn = 0;
			}
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(sw * 4 / 6, sh * 6.5f / 8, sw / 6, sh / 8), "RESTART", labelStyle10))
			{
				UnityEngine.Object.Instantiate(pushSound, new Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
				UnityEngine.Time.timeScale = 1f;
				StartCoroutine(GoMain());
				pauseOn = 0;
			}
		}
	}

	/// <summary>
	/// Waits half a second of scaled time, during which the push sound spawned by the button can
	/// play, then loads Menu. GoMain does the same for Main, which starts a new round.
	/// </summary>
	public virtual IEnumerator GoMenu()
	{
		yield return new WaitForSeconds(0.5f);
		UnityEngine.Application.LoadLevel("Menu");
	}

	public virtual IEnumerator GoMain()
	{
		yield return new WaitForSeconds(0.5f);
		UnityEngine.Application.LoadLevel("Main");
	}

	/// <summary>
	/// Saves only a strictly higher score than the best read in Start, so a tie sets no record. It
	/// runs once per round through the gameOverOn guard.
	/// </summary>
	public virtual void BestScoreCheck()
	{
		if (GamePoint > BestScore)
		{
			UnityEngine.PlayerPrefs.SetInt("GetawayRacing_BestScore", GamePoint);
			BestON = 1;
		}
	}
}
