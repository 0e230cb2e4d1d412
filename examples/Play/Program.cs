// Does Unity's part: builds the cube and slide scenes the editor would hold, then plays them from commands typed one a line.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Order matters: click sends all four names in this order, and their lowercase forms are the
	/// commands enter, down, up and exit.
	/// </summary>
	static string[] mouse = { "Enter", "Down", "Up", "Exit" };

	public static void Main(string[] args)
	{
		if (args.Length > 0 && args[0] != "cube" && args[0] != "slide")
		{
			Console.WriteLine("unknown scene: " + args[0]);

			return;
		}

		Load(args.Length > 0 ? args[0] : "cube");

		string line;

		// Reads until standard input ends; a failing command only prints its exception message, so
		// later lines still run.
		while ((line = Console.ReadLine()) != null)
		{
			try
			{
				Play(line);
			}
			catch (Exception exception)
			{
				Console.WriteLine(exception.Message);
			}
		}
	}

	public static void Load(string scene)
	{
		// Application.LoadLevel calls this list by index, so Cube must stay at 0 and Slide at 1.
		FrameLoop.scenes = new List<Action> { Cube, Slide };

		Application.LoadLevel(scene == "slide" ? 1 : 0);

		// A behaviour gets Start in the first frame it is seen active, so objects created during
		// the first frame's Start calls only start in the second.
		Frames(2);
	}

	public static void Play(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);

		string command = words.Length > 0 ? words[0] : "";

		// The command is compared exactly as typed against lowercased names, so a capitalised
		// Enter is an unknown command.
		int message = Array.FindIndex(mouse, name => name.ToLower() == command);

		if (message >= 0 || command == "click")
		{
			GameObject target = Find(words[1]);

			// All four messages go out with no frame between them; for example, click point_1-1-1
			// sends OnMouseEnter, OnMouseDown, OnMouseUp and OnMouseExit, and only the trailing
			// two frames follow.
			foreach (string name in message >= 0 ? new[] { mouse[message] } : mouse)
			{
				target.SendMessage("OnMouse" + name);
			}
		}
		else if (command == "drag")
		{
			// Frame one sees the press at the old position; Step then clears mouseDown, so frame
			// two sees only mouseHeld at the moved position.
			FrameLoop.mouseDown = FrameLoop.mouseHeld = true;

			Frames(1);

			// The offset accumulates, so a later drag starts where this one ended.
			FrameLoop.mousePosition = FrameLoop.mousePosition + new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);

			Frames(1);

			FrameLoop.mouseHeld = false;

			// The release is seen in the first of the trailing two frames and cleared by its Step.
			FrameLoop.mouseUp = true;
		}
		else if (command == "key")
		{
			// Step clears the key after one frame, so GetKeyDown is true only in the first
			// trailing frame.
			FrameLoop.key = Enum.Parse<KeyCode>(words[1]);
		}
		else if (command == "wait")
		{
			// Seconds become 0.02 s frames rounded up, so wait 0.5 runs 25 frames; the trailing
			// two frames add 0.04 s more.
			Frames((int)Math.Ceiling(float.Parse(words[1]) / 0.02f));
		}
		else if (command == "next")
		{
			LevelControl.instance.NextLevel();
		}
		else if (command == "reload")
		{
			LevelControl.instance.ReLoadLevel();
		}
		else if (command == "level")
		{
			LevelDoc level = LevelInfos.GetInstance.GetLevelInfos(int.Parse(words[1]));

			Console.WriteLine("front " + Grid(level.frontGridValues) + " right " + Grid(level.rightGridValues));
		}
		else if (command == "show")
		{
			foreach (GameObject go in FrameLoop.objects.Where(go => go.name.StartsWith(words[1])).ToArray())
			{
				Show(go, "");
			}
		}
		else
		{
			throw new ArgumentException("unknown command: " + line);
		}

		// Every command ends with two frames, so its effects have passed through Update before the
		// next line is read.
		Frames(2);
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			FrameLoop.Step(0.02f);
		}
	}

	static GameObject Find(string name)
	{
		return FrameLoop.objects.Find(go => go.name == name) ?? throw new ArgumentException("no object named " + name);
	}

	static string Grid(bool[,] grid)
	{
		string text = "";

		for (int i = 0; i < grid.GetLength(0); i++)
		{
			for (int k = 0; k < grid.GetLength(1); k++)
			{
				text += grid[i, k] ? "1" : "0";
			}

			// There is no dot after the last row, so a 3 by 3 identity grid gives 100.010.001.
			text += i < grid.GetLength(0) - 1 ? "." : "";
		}

		return text;
	}

	static void Show(GameObject go, string indent)
	{
		string line = indent + go.name + " active=" + go.activeSelf + " layer=" + go.layer + " position=" + go.transform.position + " rotation=" + go.transform.rotation.eulerAngles;

		Renderer renderer = go.GetComponent<Renderer>();

		if (renderer != null)
		{
			line += " color=" + renderer.sharedMaterial?.color;
		}

		Camera camera = go.GetComponent<Camera>();

		if (camera != null)
		{
			line += " size=" + camera.orthographicSize + " fov=" + camera.fieldOfView;
		}

		line += " " + go.GetComponent<Text>()?.text + go.GetComponent<InputField>()?.text + go.GetComponent<ParticleSystem>()?.startLifetime;

		Console.WriteLine(line);

		foreach (Transform child in go.transform)
		{
			Show(child.gameObject, indent + "  ");
		}
	}

	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);

		// The parent is set before localPosition, so x, y and z are relative to the parent.
		go.transform.parent = parent;

		go.transform.localPosition = new Vector3(x, y, z);

		return go;
	}

	static Material Paint(float r, float g, float b)
	{
		return new Material { color = new Color(r, g, b) };
	}

	static void Cube()
	{
		LevelData data = Make("LevelData").AddComponent<LevelData>();

		// Each target string pairs by index with the count in levelSides.
		data.levelTargets = new List<string> { "2-2-0_1-1-1_0-0-2", "0-1-0_1-0-1", "0-0-0_1-1-1_2-2-2_3-3-3" };

		data.levelSides = new List<int> { 3, 2, 4 };

		GameObject rig = Make("CameraRig");

		Make("Main Camera", rig.transform, 0, 0, -20).AddComponent<Camera>().gameObject.tag = "MainCamera";

		GameObject prefabs = Make("Prefabs");

		// Prefab children never get Start or Update under this inactive parent; copies are made
		// without a parent and keep their own active flag, so they do run.
		prefabs.SetActive(false);

		GameObject point = Make("Point", prefabs.transform);

		CubicPoints cubicPoints = point.AddComponent<CubicPoints>();

		cubicPoints.childObj = Make("Child", point.transform);

		cubicPoints.bigChild = Make("BigChild", point.transform);

		cubicPoints.childObj.SetActive(false);

		cubicPoints.bigChild.SetActive(false);

		LevelControl control = Make("LevelControl").AddComponent<LevelControl>();

		control.cubeCenter = Make("Cube").transform;

		control.pointPrefab = point;

		control.clavusPrefab = Make("Clavus", prefabs.transform);

		control.pointsOfCube = new List<GameObject>();

		control.selectedList = new List<string>();

		control.lightList = new List<GameObject>();

		control.selected = Paint(0, 1, 0);

		control.unSelected = Paint(1, 1, 1);

		control.selectedUnlit = Paint(1, 1, 0);

		control.overColor = new Color(1, 0, 0);

		// Copies of Point share this material until their material property is read, which gives
		// that renderer its own copy.
		point.AddComponent<Renderer>().material = control.unSelected;

		control.inputText = Make("InputText").AddComponent<Text>();

		control.inputField = Make("InputField").AddComponent<InputField>();

		control.nextLevelBtn = Make("NextLevel");

		control.sideCams = new List<Camera> { Make("FrontCam", null, 0, 0, -20).AddComponent<Camera>(), Make("SideCam", null, 20, 0, 0).AddComponent<Camera>() };

		CameraControl camControl = rig.AddComponent<CameraControl>();

		foreach (string arrow in new[] { "XY", "YZ", "PER" })
		{
			Make(arrow).AddComponent<Arrows>().camControl = camControl;
		}

		ParticleManager particles = Make("ParticleManager").AddComponent<ParticleManager>();

		particles.cube = Make("LineCube");

		particles.particle = Make("Particle", prefabs.transform);

		particles.particle.AddComponent<ParticleSystem>();
	}

	static void Slide()
	{
		GameControl control = Make("GameControl").AddComponent<GameControl>();

		control.points = new List<Points>();

		// Slot i sits at x = i % 3, y = -(i / 3), so slot_5 is at (2, -1); slots 0 to 7 own tile_1
		// to tile_8, and slot 8 owns none.
		for (int i = 0; i < 9; i++)
		{
			GameObject slot = Make("slot_" + i, null, i % 3, -(i / 3), 0);

			slot.AddComponent<SpriteRenderer>();

			control.points.Add(slot.AddComponent<Points>());

			control.points[i].targetPoint = i < 8 ? Make("tile_" + (i + 1), null, 0, 0, 1) : null;
		}

		int[] tiles = { 1, 2, 3, 0, 4, 6, 7, 5, 8 };

		for (int i = 0; i < 9; i++)
		{
			// Neighbours are the slots at grid distance 1; for example, slot 4 at (1, -1) gets
			// slots 1, 3, 5 and 7.
			control.points[i].goToPoints = control.points.Where(p => Math.Abs(p.transform.position.x - i % 3) + Math.Abs(p.transform.position.y + i / 3) == 1).Select(p => p.transform).ToList();

			// Slot k owns tile_(k+1), so points[tiles[i] - 1] yields tile number tiles[i]; slot 5
			// starts with tile_6, and slot 3, where tiles holds 0, starts empty.
			control.points[i].fillPoint = tiles[i] > 0 ? control.points[tiles[i] - 1].targetPoint : null;
		}

		control.nullPoint = control.points[3];
	}
}
