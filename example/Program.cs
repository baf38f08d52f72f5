// The example host: it does the engine's part around the game's scripts. It fills the scene table
// with code that builds each scene (just the objects and fields that the scripts look up, with blank
// placeholders for art), loads the first scene, runs frames of 1/60 s and plays one command a line
// from standard input as the player's input, printing the screen after each. See README.md.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GlobalScripts;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Each frame advances the engine by this much real time. While Time.fixedDeltaTime is 0.02 and
	/// Time.timeScale is 1, a frame runs FixedUpdate at most once: three frames reach 0.05 s and
	/// run it at 0.02 and 0.04, which is two fixed steps per three frames.
	/// </summary>
	public const float Step = 1 / 60f;

	public static void Main()
	{
		// Start runs the opening frames before anything is printed, so the first screen already
		// shows their result.
		Start();
		Console.WriteLine(Show());
		// Reading also stops at end of input, so piped input needs no quit line.
		for (string line; (line = Console.ReadLine()) != null;)
		{
			try
			{
				// Command returns false only for quit, and the loop then ends without printing
				// another screen.
				if (!Command(line))
					break;
			}
			catch (Exception e)
			{
				// A failing line is reported and the run goes on. This covers an unknown word, a
				// missing argument, a bad number or an absent object. Anything the command changed
				// before it threw stays changed. If it threw before Engine.Frame, no frame ran for
				// that line. Exceptions raised by scripts during a frame also arrive here, because
				// Engine.Send rethrows them unwrapped, and that frame is left half done.
				Console.WriteLine("error: " + e.Message);
			}
			Console.WriteLine(Show());
		}
	}

	// Fills the scene table and loads the first scene.
	public static void Start()
	{
		// Reset clears objects, coroutines, time, PlayerPrefs, input and Application.asked. It
		// does not clear the ad service's list, which is cleared next, or the scene table, whose
		// entries are overwritten below.
		Engine.Reset();
		UnityEngine.Random.InitState(1);
		ConsoliAds.Instance.asked.Clear();
		Application.scenes["Start"] = () => Make("Loader").AddComponent<mainload>();
		Application.scenes["MainScene"] = MainScene;
		Application.scenes["Loading"] = () => Make("Loader").AddComponent<levelload>();
		Application.scenes["City Test scaled"] = Level;
		// LoadLevel only marks the scene as pending, and Engine.Frame builds it at the end of a
		// frame. Of the three frames waited here, the first builds Start and the next two run its
		// scripts; each behaviour gets Start before its first Update.
		Application.LoadLevel("Start");
		Wait(3 * Step);
	}

	public static void Wait(float seconds)
	{
		// Seconds become a whole count of frames, rounded to the nearest: wait 0.5 runs 30 frames,
		// and anything under half a step, or negative, runs none. These are real seconds; game
		// time moves by dt × Time.timeScale, so with timeScale 0 the frames run while game time
		// stands still.
		for (int i = (int)Math.Round(seconds / Step); i > 0; i--)
			Engine.Frame(Step);
	}

	/// <summary>
	/// The invariant culture reads 0.5 the same on every machine. Text that is not a number throws
	/// FormatException, which Main reports.
	/// </summary>
	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	// An active object by name or path.
	public static GameObject Find(string name)
	{
		GameObject g = GameObject.Find(name);
		// Throwing turns a wrong name, or an object that is switched off, into an error line
		// rather than a null reference later in the command.
		if (!g)
			throw new ArgumentException("no active object named " + name);
		return g;
	}

	// Plays one line of input; false ends the run.
	public static bool Command(string line)
	{
		// Removing empty entries lets words be separated by several spaces. It also turns a blank
		// line into an empty array, whose FirstOrDefault is null. Command words are
		// case-sensitive.
		string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (a.FirstOrDefault())
		{
		// A blank line runs no frame, but Main still prints the screen.
		case null:
			return true;
		case "quit":
			return false;
		// wait runs its own frames, so it returns before the single frame at the end.
		case "wait":
			Wait(Number(a[1]));
			return true;
		case "stick":
			// Every word between the command and the last one forms the axis name, so names with
			// spaces work: stick Mouse X 0.5 sets axis Mouse X to 0.5. With only a value, the name
			// is empty. The value stays until it is set again.
			Input.SetAxis(string.Join(" ", a[1..^1]), Number(a[^1]));
			return true;
		case "tilt":
			// The tilt's z is always 0. stick and tilt only set input and run no frame, so their
			// effect first shows at the next command that runs one.
			Input.acceleration = new Vector3(Number(a[1]), Number(a[2]), 0);
			return true;
		case "key":
			// The key name is matched ignoring case, so key escape gives KeyCode.Escape.
			// Engine.Frame clears the key at its end, so only the frame run below sees it.
			Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true));
			break;
		case "press":
			// A UI button: its message goes to the scene's GUIController or GameManager.
			object button = a.Length > 2 ? Find(a[2]).GetComponent<UIButton>() : null;
			(GameObject.Find("GUI") ?? Find("GameManager")).SendMessage(a[1], button);
			break;
		case "hit":
			// The second word is the amount passed to the object's HealthFunc handler.
			Find(a[1]).SendMessage("HealthFunc", Number(a[2]));
			break;
		case "touch":
			GameObject one = Find(a[1]), other = Find(a[2]);
			one.SendMessage("OnCollisionEnter", new Collision(other));
			// Both objects hear of the contact, the first one first, each with a Collision naming
			// the other. The Collision carries only that object, with no contact points or speed.
			other.SendMessage("OnCollisionEnter", new Collision(one));
			break;
		case "enter":
			GameObject zone = Find(a[1]), body = Find(a[2]);
			// Only the zone gets OnTriggerEnter. A body without a Collider is given one, so the
			// handler receives a real collider, and that Collider stays on the body afterwards.
			zone.SendMessage("OnTriggerEnter", body.GetComponent<Collider>() ?? body.AddComponent<Collider>());
			break;
		default:
			// An unknown word throws before any frame runs.
			throw new ArgumentException("unknown command " + a[0]);
		}
		// key, press, hit, touch and enter fall through to here. The scripts therefore get one
		// frame to react before the screen is printed, and that frame is the one that sees a key
		// press.
		Engine.Frame(Step);
		return true;
	}

	// The screen in a line or two; what was asked of the ad service and the host is shown once.
	public static string Show()
	{
		List<string> parts = new List<string> { Application.loadedLevelName };
		GameObject ui = GameObject.Find("UI");
		if (ui)
			parts.Add(string.Join(" ", ui.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name)));
		GameObject player = GameObject.Find("Player");
		if (player)
			parts.Add(string.Format(CultureInfo.InvariantCulture, "level {0}, clock {1}, health {2:F3}, targets {3}, helicopter at {4}",
				GlobalInfo.levelnumber, Find("UI/Clock").GetComponent<UILabel>().text, Find("UI/Health").GetComponent<UISlider>().value,
				GameManager.childCount, player.transform.position));
		// Requests to the ad service are listed before requests to the host.
		List<string> asked = ConsoliAds.Instance.asked.Concat(Application.asked).ToList();
		if (asked.Count > 0)
			parts.Add("asked: " + string.Join(", ", asked));
		ConsoliAds.Instance.asked.Clear();
		Application.asked.Clear();
		// Engine.Frame empties the draw, gizmo and blit lists at its start, so these show the last
		// frame only and repeat unchanged after a line that ran no frame. Only the x and y of each
		// draw rectangle are shown.
		List<string> drawn = GUI.drawn.Select(d => d.image.name + " at " + new Vector2(d.position.x, d.position.y)).ToList();
		if (Gizmos.drawn.Count > 0)
			drawn.Add(Gizmos.drawn.Count + " gizmo spheres");
		if (Graphics.blits.Count > 0)
			drawn.Add(Graphics.blits.Count + " image effects");
		if (drawn.Count > 0)
			parts.Add("drawn: " + string.Join(", ", drawn));
		return string.Join(" | ", parts);
	}

	/// <summary>
	/// Position and yaw are set after parenting, so they are relative to the parent, or to the
	/// world for a root object. Make(..., 900, 40, -330, 180) gives a spot at (900, 40, -330)
	/// turned to face -z. The active flag is set last.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0, float yaw = 0)
	{
		GameObject g = new GameObject(name);
		g.transform.parent = parent?.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		g.transform.localRotation = Quaternion.Euler(0, yaw, 0);
		g.SetActive(active);
		return g;
	}

	// A prefab: out of the scene; its copies remove themselves after a few seconds.
	static GameObject Prefab(string name, string tag = "Untagged")
	{
		// Collider and AutoDestruct are added before Engine.Prefab takes the object and its
		// children out of the scene. The prefab itself then gets no Update, so its own
		// AutoDestruct never counts down.
		GameObject g = Make(name);
		g.tag = tag;
		g.AddComponent<Collider>();
		g.AddComponent<AutoDestruct>();
		Engine.Prefab(g);
		return g;
	}

	static void MainScene()
	{
		GameObject ui = Make("UI");
		GUIController gui = Make("GUI").AddComponent<GUIController>();
		gui.MainMenu = Make("MainMenu", ui);
		gui.ExitMenu = Make("ExitMenu", ui, false);
		gui.LevelSelect = Make("LevelSelect", ui, false);
		gui.LoadingMenu = Make("Loading", ui, false);
		// The level buttons are named 1 to 4. Find sees them only once LevelSelect is switched on,
		// as for example UI/LevelSelect/2.
		for (int i = 1; i <= 4; i++)
			Make(i.ToString(), gui.LevelSelect).AddComponent<UIButton>();
		gui.lockImage = Enumerable.Range(1, 4).Select(i => Make("Lock" + i, gui.LevelSelect)).ToArray();
		gui.soundt = Make("SoundOn", ui);
		gui.soundf = Make("SoundOff", ui);
		gui.musict = Make("MusicOn", ui);
		gui.musicf = Make("MusicOff", ui);
		GameObject title = Make("Title", ui);
		title.AddComponent<GuiScale>();
		Make("Logo", title).AddComponent<GUITexture>().pixelInset = new Rect(300, 300, 200, 100);
		GUIText caption = Make("Caption", title).AddComponent<GUIText>();
		caption.pixelOffset = new Vector2(400, 60);
		caption.fontSize = 20;
	}

	static void Level()
	{
		// Of the UI built here, only IntroUICamera, HUD, Kills, Clock and Health start active.
		GameManager gm = Make("GameManager").AddComponent<GameManager>();
		GameObject ui = Make("UI");
		gm.uiCamera = Make("UICamera", ui, false);
		gm.uiCamera1 = Make("IntroUICamera", ui);
		gm.MainMenu = Make("HUD", ui);
		gm.touch = Make("Touch", ui, false);
		gm.PasueMenu = Make("Paused", ui, false);
		gm.missionCom = Make("MissionComplete", ui, false);
		gm.complete = Make("GameComplete", ui, false);
		gm.missionFaild = Make("Failed", ui, false);
		gm.missionFaild1 = Make("FailedCivilianShot", ui, false);
		gm.missionFaild2 = Make("FailedTimeUp", ui, false);
		gm.missionFaild3 = Make("FailedShipArrived", ui, false);
		// Both fades are named Fade; a path such as UI/Paused/Fade tells them apart.
		gm.sprite = Make("Fade", gm.PasueMenu);
		gm.nextsprite = Make("Fade", gm.missionCom);
		gm.killLabel = Make("Kills", ui);
		gm.timelabel = Make("Clock", ui).AddComponent<UILabel>();
		gm.myhealth = Make("Health", ui).AddComponent<UISlider>();
		gm.brifinglabel = Enumerable.Range(1, 4).Select(i => Make("Briefing" + i, ui, false)).ToArray();
		foreach (GameObject label in gm.brifinglabel)
			label.AddComponent<AudioSource>();
		gm.listener = Make("Listener");
		gm.exppos = Make("ExplosionSpot").transform;
		// Each of these arrays has four entries, as there are four Mission objects below.
		gm.count = new[] { 1, 2, 2, 4 };
		gm.Leveltime = new[] { 120f, 150f, 180f, 240f };
		gm.cameraTime = new[] { 5f, 5f, 6f, 6f };
		gm.cameraflag = new bool[4];
		// The first heli and camera spots keep yaw 0; the other three of each are turned 180
		// degrees to face -z.
		gm.MyHeliPos = new[] { Make("HeliSpot1", null, true, 900, 60, -100).transform, Make("HeliSpot2", null, true, 900, 40, -330, 180).transform,
			Make("HeliSpot3", null, true, 950, 50, -500, 180).transform, Make("HeliSpot4", null, true, 900, 50, -450, 180).transform };
		gm.Camerapos = new[] { Make("CameraSpot1", null, true, 900, 80, -250).transform, Make("CameraSpot2", null, true, 900, 60, -150, 180).transform,
			Make("CameraSpot3", null, true, 950, 70, -300, 180).transform, Make("CameraSpot4", null, true, 900, 70, -250, 180).transform };

		GameObject cam = Make("Main Camera");
		// Camera.main looks for this tag. While this Camera is live, Engine.Frame sends
		// OnRenderImage to every live component on this object each frame.
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CameraSmoothFollow>().enabled = false;
		Texture ramp = new Texture { name = "Ramp" };
		ColorCorrectionEffect color = cam.AddComponent<ColorCorrectionEffect>();
		color.shader = new Shader { name = "ColorCorrection" };
		color.textureRamp = ramp;
		cam.AddComponent<EdgeDetectEffect>().shader = new Shader { name = "EdgeDetect" };
		GrayscaleEffect gray = cam.AddComponent<GrayscaleEffect>();
		gray.shader = new Shader { name = "Grayscale" };
		gray.textureRamp = ramp;

		GameObject player = Make("Player");
		player.tag = "MyHelicopter";
		PlayerControl pc = player.AddComponent<PlayerControl>();
		pc.touchCtrl = player.AddComponent<TouchController>();
		pc.forwardForce = 50;
		pc.sideForce = 500;
		pc.smoke = Make("Smoke", player, false);
		pc.helipar = Prefab("Debris");
		pc.waterpar = Prefab("Splash");
		player.AddComponent<Indicator>().Crosshair = new Texture { name = "Crosshair" };
		player.AddComponent<RadarSystem>().enabled = false;
		player.AddComponent<AudioSource>().enabled = false;
		// With gravity off, the player moves only by the velocity its forces build up.
		player.AddComponent<Rigidbody>().useGravity = false;
		GameObject weapon = Make("weapon", player);
		// The gun keeps WeaponLauncher's default fireRate of 0.1 s. The missile fires at most once
		// a second, because Shoot ignores calls before its next allowed time.
		Make("Bullet", weapon).AddComponent<WeaponLauncher>().projectile = Prefab("Shell", "bullet");
		WeaponLauncher missile = Make("Missile", weapon).AddComponent<WeaponLauncher>();
		missile.projectile = Prefab("Rocket", "missile");
		missile.fireRate = 1;

		Make("Building", null, true, 1000, 30, -100).tag = "Building";
		Make("Water", null, true, 900, -1, -400).tag = "water";
		Make("LandingPad", null, true, 850, 0, -120).tag = "landing";

		// This one bullet prefab, with its Spark prefab, is shared by every gunman built below.
		GameObject bullet = Prefab("GunmanBullet");
		bullet.AddComponent<Rigidbody>().useGravity = false;
		bullet.AddComponent<AntiHeliBullet1>().spark = Prefab("Spark");
		// All four missions start inactive, so nothing under them runs or is found until a mission
		// is switched on.
		GameObject[] missions = gm.Missions = Enumerable.Range(1, 4).Select(i => Make("Mission" + i, null, false)).ToArray();

		GameObject loop = Make("Waypoints", missions[0], true, 900, 0, -40);
		loop.AddComponent<TankWaypointEditor>();
		// Mission1 sits at the origin unturned, so the points lie at (900, 0, -40), (940, 0, -40)
		// and (940, 0, 0) in the world. The Truck starts on the first point, the CivilianTruck on
		// the third, and both share this array.
		Transform[] points = { Make("Point1", loop).transform, Make("Point2", loop, true, 40).transform, Make("Point3", loop, true, 40, 0, 40).transform };
		GameObject truck = Make("Truck", missions[0], true, 900, 0, -40);
		truck.AddComponent<NavMeshAgent>();
		truck.AddComponent<Animation>();
		// A disabled AutoDestruct is not live to Engine.Frame, so it does not count down until it
		// is enabled.
		truck.AddComponent<AutoDestruct>().enabled = false;
		truck.AddComponent<TruckBehaviour>().wayPoints = points;
		GameObject car = Make("CivilianTruck", missions[0], true, 940, 0, 0);
		car.AddComponent<NavMeshAgent>();
		AiTruckBehaviour ai = car.AddComponent<AiTruckBehaviour>();
		ai.wayPoints = points;
		ai.AiTruckbody = Make("TruckBody", car);
		// A kinematic Rigidbody never moves its object.
		ai.AiTruckbody.AddComponent<Rigidbody>().isKinematic = true;
		GameObject civilian = Make("Civilian", missions[0], true, 880, 0, -60);
		civilian.AddComponent<Animator>();
		civilian.AddComponent<CivilianBehaviour>();
		Make("Hole", missions[0], true, 900, 10, -60).AddComponent<HoleBehaviour>();

		Boat(missions[1], "Boat", 880, -400, bullet);
		Ship(missions[2], "Ship", 950, -600, bullet);
		// Mission4 reuses the names Boat and Ship, so a path such as Mission4/Boat keeps Find
		// unambiguous.
		Boat(missions[3], "Boat", 800, -420, bullet);
		Ship(missions[3], "Ship", 1000, -650, bullet);
		Make("RangeAlarm", missions[3], true, 900, 20, -500).AddComponent<IsRand>();
	}

	// A boat sails along its right axis, so it is turned to sail toward +z.
	static void Boat(GameObject mission, string name, float x, float z, GameObject bullet)
	{
		// Euler(0, -90, 0) turns the right axis (1, 0, 0) into (0, 0, 1).
		GameObject boat = Make(name, mission, true, x, 0, z, -90);
		boat.tag = "Boat";
		BoatBehaviour b = boat.AddComponent<BoatBehaviour>();
		b.fire = Make("Fire", boat, false);
		b.par = Prefab("Explosion");
		Gunman(name + "Gunman", boat, bullet);
	}

	static void Ship(GameObject mission, string name, float x, float z, GameObject bullet)
	{
		GameObject ship = Make(name, mission, true, x, 0, z);
		ship.tag = "Ship";
		ship.AddComponent<AutoDestruct>().enabled = false;
		ShipBeahviour s = ship.AddComponent<ShipBeahviour>();
		s.smoke = Make("Smoke", ship, false);
		s.fire = Make("Fire", ship, false);
		s.fire1 = Make("Fire2", ship, false);
		Gunman(name + "Gunman", ship, bullet);
	}

	static void Gunman(string name, GameObject vessel, GameObject bullet)
	{
		// The gunman stands 2 units above its vessel's origin, and its muzzle sits 1.5 up and 0.5
		// ahead of the gunman.
		GameObject g = Make(name, vessel, true, 0, 2, 0);
		g.tag = "Terro";
		g.AddComponent<Animator>();
		g.AddComponent<AutoDestruct>().enabled = false;
		TerroBehaviour t = g.AddComponent<TerroBehaviour>();
		t.bullet = bullet;
		t.cannonSP = Make("Muzzle", g, true, 0, 1.5f, 0.5f).transform;
	}
}
