// The start: plays the Unity engine's part, building one scene from the game's scripts and
// running the commands typed on standard input, a line each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using static System.FormattableString;

// Host.Clear inside Build resets the platform to LinuxPlayer, so the android switch has to come
// after Build to take effect.
Scene.Build();
if (args.Contains("android"))
	Application.platform = RuntimePlatform.Android;
string line;
// Each input line runs as one command and prints one status line; the loop ends when standard
// input is closed.
while ((line = Console.ReadLine()) != null)
	Console.WriteLine(Scene.Run(line));

public static class Scene
{
	/// <summary>
	/// The stub colliders and GUI textures take their box or rectangle size from localScale, so
	/// width and height here are sizes in pixels or world units.
	/// </summary>
	static GameObject Make(string name, float x, float y, float z, float width = 1, float height = 1, float depth = 1)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.transform.localScale = new Vector3(width, height, depth);
		return o;
	}

	public static void Build()
	{
		Host.Clear();
		// Both cameras sit at z -10 looking along +z with one pixel per unit. A click at (100,
		// 100) therefore casts a ray at world x 100, y 100 that enters Play's box.
		Make("Main Camera", 0, 0, -10).AddComponent<Camera>();
		Make("UiCamera", 0, 0, -10).AddComponent<Camera>();
		new GameObject("SonClick").AddComponent<AudioSource>();
		new GameObject("Manager").AddComponent<Manager>();
		// Play covers 60 to 140 on x and y, and Start (below) covers 260 to 340 on x, so a click
		// at x 200 misses both.
		var play = Make("Play", 100, 100, 0, 80, 80);
		play.AddComponent<Collider>();
		var gui = play.AddComponent<BtGUi>();
		gui.action = "play"; gui.ManagerName = "Manager"; gui.MainCam = true;
		var start = Make("Start", 300, 100, 0, 80, 80);
		start.AddComponent<Collider>();
		var ui = start.AddComponent<BtUi>();
		ui.action = "play"; ui.ManagerName = "Manager";
		var left = Make("Left", 50, 400, 0, 100, 100);
		left.AddComponent<GUITexture>();
		left.AddComponent<LeftBT>();
		new GameObject("Life").AddComponent<LifeBar>().BarToScale = new GameObject("Bar").transform;
		// Pieton is kept far off as the template; copies are named "Pieton(Clone)" and keep its
		// tag.
		var pieton = Make("Pieton", 1000, -1000, 0);
		pieton.tag = "Pieton";
		pieton.AddComponent<Collider>();
		var spawner = new GameObject("Spawner").AddComponent<CivileSpawner>();
		spawner.prefabPieton = pieton.transform;
		// Depart (1000, 0, 0) and Destination (1000, 0, 100) differ only on z, so a LookAt between
		// them gives forward (0, 0, 1).
		spawner.Depart = Make("Depart", 1000, 0, 0).transform;
		spawner.Destination = Make("Destination", 1000, 0, 100).transform;
		// The 10-unit trigger box is centred on Destination, so anything moved to (1000, 0, 100)
		// overlaps it on the next frame.
		var kill = Make("Kill", 1000, 0, 100, 10, 10, 10);
		kill.transform.parent = spawner.transform;
		kill.AddComponent<Collider>().isTrigger = true;
		kill.AddComponent<KillPieton>();
	}

	const string Usage = "commands: click X Y, touch X Y, wait S, move NAME X Y Z, bar V";

	public static string Run(string line)
	{
		// RemoveEmptyEntries lets extra spaces pass. A blank line gives an empty array, so
		// FirstOrDefault yields null and the default case returns Usage.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		try
		{
			switch (w.FirstOrDefault())
			{
				case "click": Input.mousePosition = new Vector3(F(1), F(2), 0); Input.mouseUp = true; Host.Frame(1 / 60f); break;
				case "touch": Input.touches = new[] { new Touch { position = new Vector2(F(1), F(2)), phase = TouchPhase.Began } }; Host.Frame(1 / 60f); break;
				// Runs round(S × 60) frames, so "wait 0.2" is 12 frames. Zero or a negative S runs
				// none.
				case "wait": for (int i = (int)Math.Round(F(1) * 60); i > 0; i--) Host.Frame(1 / 60f); break;
				case "move": GameObject.Find(w[1]).transform.position = new Vector3(F(2), F(3), F(4)); Host.Frame(1 / 60f); break;
				// No frame is stepped, so only the bar changes.
				case "bar": GameObject.Find("Life").SendMessage("UpdateBar", F(1)); break;
				default: return Usage;
			}
		}
		catch (Exception e) when (!(e is System.Reflection.TargetInvocationException))
		{
			// Bad numbers, missing words and unknown object names return Usage. An exception
			// thrown inside a script arrives wrapped in TargetInvocationException and is left to
			// propagate.
			return Usage;
		}
		var bt = GameObject.Find("Left").GetComponent("LeftBT") as LeftBT;
		var pedestrians = Host.scene.Where(o => o.name == "Pieton(Clone)").ToList();
		// Invariant formatting keeps '.' as the decimal mark. "0.##" drops trailing zeros, so 0.42
		// shows as "0.42" and zero as "0".
		string shown = Invariant($"time {Time.time:0.00} level {Application.loadedLevelName ?? "none"} Play {Scale("Play")} Start {Scale("Start")} left {bt.left:0.##} alpha {bt.guiTexture.color.a:0.##} bar {Scale("Bar"):0.##} pedestrians {pedestrians.Count}");
		if (pedestrians.Count > 0)
			shown += $" at {Show(pedestrians[0].transform.position)} facing {Show(pedestrians[0].transform.forward)}";
		return shown;
	}

	static float Scale(string name) => GameObject.Find(name).transform.localScale.x;
	static string Show(Vector3 v) => Invariant($"({v.x:0.##}, {v.y:0.##}, {v.z:0.##})");
}
