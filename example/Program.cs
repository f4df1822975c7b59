// The start: plays the engine's part for the levels Menu, HowTo and Main. It builds each level from
// blank placeholders with the scripts' public fields wired, as the editor's saved levels would,
// runs frames of 1/60 s and takes one command a line from standard input.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Program
{
	public const string Usage = "commands: load LEVEL | wait SECONDS | key NAME | swipe X1 X2 | os NAME | click X Y | touch TAG | scene";

	private static StringBuilder output = new StringBuilder();

	private static GameObject mainCar;

	static Program()
	{
		Engine.build = Build;
	}

	public static void Main(string[] args)
	{
		Console.Write(Run("load " + (args.Length > 0 ? args[0] : "Menu")));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.Write(Run(line));
		}
	}

	// Runs one command; returns what it printed, then what OnGUI drew in the last frame.
	public static string Run(string command)
	{
		output.Clear();
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try
		{
			switch (words.FirstOrDefault())
			{
				case "load":
					// Play in the editor starts the level afresh.
					Time.time = 0f;
					Time.timeScale = 1f;
					Engine.Load(words[1]);
					break;
				case "wait":
					Frames((int)Math.Round(float.Parse(words[1]) * 60));
					break;
				case "key":
					Engine.keys.Add(words[1]);
					Frames(1);
					break;
				case "swipe":
					Engine.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(float.Parse(words[1]), 240) });
					Frames(1);
					Engine.touches.Add(new Touch { phase = TouchPhase.Ended, position = new Vector2(float.Parse(words[2]), 240) });
					Frames(1);
					break;
				case "os":
					SystemInfo.operatingSystem = words[1];
					break;
				case "click":
					Engine.click = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
					Frames(1);
					break;
				case "touch":
					Touch(GameObject.FindGameObjectsWithTag(words[1]).First());
					Frames(1);
					break;
				case "scene":
					foreach (GameObject o in Engine.objects)
					{
						Camera camera = (Camera)o.GetComponent(typeof(Camera));
						output.AppendLine(o.name + " " + o.tag + " " + o.transform.position + (camera == null ? "" : " size " + camera.orthographicSize.ToString("0.#")) + (o.audio == null ? "" : o.audio.isPlaying ? " playing" : " stopped"));
					}
					break;
				default:
					output.AppendLine(Usage);
					break;
			}
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is InvalidOperationException)
		{
			output.AppendLine(Usage);
		}
		foreach (string call in Engine.drawn)
		{
			output.AppendLine(call);
		}
		return output.ToString();
	}

	private static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame(1f / 60);
		}
	}

	// The main car meets the object as the engine would deliver it: a trigger or a solid body.
	private static void Touch(GameObject other)
	{
		Collider collider = (Collider)other.GetComponent(typeof(Collider));
		if (collider != null && collider.isTrigger)
		{
			mainCar.SendMessage("OnTriggerEnter", collider);
		}
		else
		{
			mainCar.SendMessage("OnCollisionEnter", new Collision { gameObject = other });
		}
	}

	private static void Build(string level)
	{
		output.AppendLine("loaded " + level);
		if (level == "Menu")
		{
			InLevel("Main Camera", 0, 10, -20).AddComponent<MenuCamera>();
			InLevel("Car", 7, 0, 0).AddComponent<MenuCar>();
		}
		else if (level == "HowTo")
		{
			HowToController howTo = Wire(InLevel("HowToController", 0, 0, 0).AddComponent<HowToController>());
			howTo.howToTex = new[] { Blank("howTo1"), Blank("howTo2"), Blank("howTo3") };
			howTo.pushSound = Prefab("SE_push", 0, 0, 0);
		}
		else if (level == "Main")
		{
			MapOnController map = InLevel("MapOnController", 0, 0, 0).AddComponent<MapOnController>();
			map.MapObjs = new[] { Tile("Map01"), Tile("Map02") };
			map.MapEndObj = Prefab("MapEnd", 0, 0, 0);
			map.BuildingObjs = new[] { Prefab("Building01", 0, 0, 0), Prefab("Building02", 0, 0, 0) };
			mainCar = InLevel("MainCar", 0, 2, 0);
			mainCar.AddComponent<Rigidbody>();
			GameObject rival = InLevel("RivalCar01", 0, 3, -30);
			rival.tag = "Police";
			GameObject camera = InLevel("Main Camera", 0, 50, 0);
			camera.AddComponent<Camera>();
			GameObject police = InLevel("PoliCarOnController", 0, 0, -100);
			police.AddComponent<AudioSource>();
			police.AddComponent<PoliCarOnController>().poliCarObj = Prefab("PoliceCar", 0, 0, 0, "Police");
			foreach (int x in new[] { -100, 100, 300 })
			{
				InLevel("Money", x, 0, 100, "Money").AddComponent<Collider>().isTrigger = true;
			}
			GameController game = Wire(InLevel("GameController", 0, 0, 0).AddComponent<GameController>());
			game.PoliCarOnControllerObj = police;
			game.MainCarObj = mainCar;
			game.RivalCar01Obj = rival;
			game.MainCameraObj = camera;
			game.SE_gameoverBombObj = Prefab("SE_gameoverBomb", 0, 0, 0);
			game.bombObj = Prefab("Bomb", 0, 0, 0);
			game.bombObj.AddComponent<Rigidbody>();
			game.pushSound = Prefab("SE_push", 0, 0, 0);
			game.bestSound = Prefab("SE_best", 0, 0, 0);
			mainCar.AddComponent<CarChange>().GameControllerObj = game.gameObject;
		}
	}

	// A prefab: kept out of the level until a script instantiates it.
	private static GameObject Prefab(string name, float x, float y, float z, string tag = "Untagged")
	{
		GameObject o = new GameObject(name) { tag = tag };
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	private static GameObject InLevel(string name, float x, float y, float z, string tag = "Untagged")
	{
		GameObject o = Prefab(name, x, y, z, tag);
		Engine.Add(o);
		return o;
	}

	// A city tile with two build points off its centre.
	private static GameObject Tile(string name)
	{
		GameObject tile = Prefab(name, 0, 0, 0);
		tile.transform.children.Add(Prefab("BuildPoint", 30, 0, 10, "BuildPoint").transform);
		tile.transform.children.Add(Prefab("BuildPoint", -30, 0, -10, "BuildPoint").transform);
		return tile;
	}

	private static Texture2D Blank(string name) => new Texture2D { name = name, width = Screen.width, height = Screen.height };

	// Gives each GUIStyle field a style named after it, and each Texture field a blank texture.
	private static T Wire<T>(T script)
	{
		foreach (FieldInfo field in typeof(T).GetFields())
		{
			if (field.FieldType == typeof(GUIStyle))
			{
				field.SetValue(script, new GUIStyle { name = field.Name });
			}
			else if (field.FieldType == typeof(Texture))
			{
				field.SetValue(script, Blank(field.Name));
			}
		}
		return script;
	}
}
