// The host's part: lays out a small level with the game's classes as a scene would, plays the player's
// input on it and prints what the player would see and hear.
using System;
using System.IO;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// The flying robot faces a gate, then a laser's beam; the BotRock, over a gutter, is on its left, the light
/// robot on its right. The light robot faces a door's mechanism, a grate's on its right, the saw robot on its
/// left. The saw robot faces a crate, the Mainframe on its right.
/// </summary>
public class Level
{
	public GameObject hud;
	public ProgressBar hackingBar;
	public StartScreen startScreen;
	public FlyingBot flying;
	public LightBot lightBot;
	public SawBot saw;
	public Mainframe mainframe;
	public BotControl rock;
	public Door door;
	public Grates grate;
	public GameObject crate;
	public CheckPoints checkPoints;
	public CheckPointGate gate;
	public Laser laser;
	public Renderer lamp;

	public Level() {
		Engine.Clear();
		hud = Make("HackingHUD", null, 0, 0, 0);
		hud.SetActive(false);
		hackingBar = Bar("HackingBar", hud.transform);

		flying = Robot<FlyingBot>("FlyingBot", 0, 0, 0);
		flying.mouseLook = new MouseLook();
		flying.myRigidbody = flying.GetComponent<Rigidbody>();
		flying.forward = flying.cam.transform;
		flying.lines = new[] { Make("Beam1", flying.transform, -0.4f, 0, 0).AddComponent<LineRenderer>(), Make("Beam2", flying.transform, 0.4f, 0, 0).AddComponent<LineRenderer>() };
		Make("Propeller", flying.transform, 0, 0.6f, 0).AddComponent<Propeller>();
		Drive(flying);

		lightBot = Robot<LightBot>("LightBot", 6, 0, 90);
		lightBot.zapper = Make("Zapper", lightBot.transform, 0, 0, 0.5f).AddComponent<ParticleSystem>();
		lightBot.zapper.enableEmission = false;
		lightBot.zapSound = Sound("ZapSound", lightBot.transform);
		Controller(lightBot);
		Drive(lightBot);

		saw = Robot<SawBot>("SawBot", 6, 8, 0);
		saw.blade1 = Make("Blade1", saw.transform, -0.3f, 0, 0.5f).transform;
		saw.blade2 = Make("Blade2", saw.transform, 0.3f, 0, 0.5f).transform;
		saw.sawSound = Sound("SawSound", saw.transform);
		saw.crateSound = Sound("CrateSound", saw.transform);
		saw.particles = Make("SawParticles", saw.transform, 0, 0, 0.5f).AddComponent<ParticleSystem>();
		saw.particles.enableEmission = false;
		Controller(saw);

		mainframe = Robot<Mainframe>("Mainframe", 12, 8, 270);
		mainframe.message = Make("Message", null, 0, 3, 0);
		mainframe.happy = Make("HappyFace", null, 0, 3, 0);
		mainframe.sad = Make("SadFace", null, 0, 3, 0);
		mainframe.message.SetActive(false);
		mainframe.happy.SetActive(false);

		rock = Make("BotRock", null, -4, 1, 0).AddComponent<BotControl>();
		rock.gameObject.AddComponent<Collider>();
		rock.gameObject.AddComponent<Rigidbody>();

		startScreen = Make("StartScreen", null, 0, 0, 0).AddComponent<StartScreen>();
		startScreen.progressBar = Bar("StartBar", startScreen.transform);
		startScreen.firstBot = flying;

		door = Make("Door", null, 12, 1, 0).AddComponent<Door>();
		door.gameObject.AddComponent<AudioSource>();
		door.leftDoor = Make("DoorLeft", door.transform, 0, 0, -0.5f).transform;
		door.rightDoor = Make("DoorRight", door.transform, 0, 0, 0.5f).transform;
		Mechanism("DoorMechanism", 7.5f, 0, door);
		grate = Make("Grate", null, 6, 1, -5).AddComponent<Grates>();
		Mechanism("GrateMechanism", 6, -1.5f, grate);

		crate = Make("Crate", null, 6, 1, 11);
		crate.AddComponent<Collider>();
		crate.AddComponent<Rigidbody>();

		checkPoints = Make("CheckPoints", null, 0, 0, 0).AddComponent<CheckPoints>();
		checkPoints.bots = new[] { flying.transform, lightBot.transform, saw.transform, mainframe.transform, rock.transform };
		gate = Trigger("CheckPointGate", 0, 1, 3, new Vector3(2, 2, 1)).AddComponent<CheckPointGate>();
		gate.cp = checkPoints;
		Trigger("Gutter", -8, -0.3f, 0, new Vector3(4, 1.4f, 4)).AddComponent<Gutter>();

		laser = Make("Laser", null, 3, 1, 6, 270).AddComponent<Laser>();
		laser.line = laser.gameObject.AddComponent<LineRenderer>();
		laser.particles = Make("LaserParticles", null, 0, 0, 0).transform;
		Make("Wall", null, -3, 1, 6).AddComponent<Collider>().size = new Vector3(1, 4, 4);

		var light = Make("BlinkingLight", null, 0, 5, 0);
		lamp = light.AddComponent<Renderer>();
		light.AddComponent<Flash>();
	}

	static GameObject Make(string name, Transform parent, float x, float y, float z, float yaw = 0) {
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, z);
		g.transform.localEulerAngles = new Vector3(0, yaw, 0);
		return g;
	}

	static ProgressBar Bar(string name, Transform parent) {
		var bar = Make(name, parent, 0, 0, 0).AddComponent<ProgressBar>();
		bar.bar = Make(name + "Fill", bar.transform, 0, 0, 0).transform;
		return bar;
	}

	static AudioSource Sound(string name, Transform parent) => Make(name, parent, 0, 0, 0).AddComponent<AudioSource>();

	/// <summary>
	/// A robot with its body, a rigidbody but for the Mainframe, music and camera; the camera stays off until it is hacked.
	/// </summary>
	T Robot<T>(string name, float x, float z, float yaw) where T : BotControl, new() {
		var g = Make(name, null, x, 1, z, yaw);
		g.AddComponent<Collider>();
		if (typeof(T) != typeof(Mainframe)) g.AddComponent<Rigidbody>();
		var bot = g.AddComponent<T>();
		bot.cam = Make(name + "Camera", g.transform, 0, 0, 0);
		bot.cam.SetActive(false);
		bot.hackingHUD = hud;
		bot.hackingBar = hackingBar;
		bot.music = Sound(name + "Music", g.transform);
		return bot;
	}

	static void Controller(BotControl bot) {
		bot.fpsController = bot.gameObject.AddComponent<RigidbodyFirstPersonController>();
		bot.fpsController.cam = bot.cam.transform;
		bot.fpsController.enabled = false;
	}

	static void Drive(BotControl bot) {
		var drive = bot.gameObject.AddComponent<DriveSound>();
		drive.rb = bot.GetComponent<Rigidbody>();
		drive.sound = Sound(bot.name + "DriveSound", bot.transform);
	}

	static void Mechanism(string name, float x, float z, Door door) {
		var g = Make(name, null, x, 1, z);
		g.AddComponent<Collider>();
		g.AddComponent<DoorMechanism>().door = door;
	}

	static GameObject Trigger(string name, float x, float y, float z, Vector3 size) {
		var g = Make(name, null, x, y, z);
		var c = g.AddComponent<Collider>();
		c.size = size;
		c.isTrigger = true;
		return g;
	}

	/// <summary>
	/// One line of input: a frame count, then what is held for those frames: mouse0, mouse1, key names
	/// such as R, and axes such as Vertical=1 or MouseX=3 (for "Mouse X").
	/// </summary>
	public void Play(string line) {
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		int frames = int.Parse(words[0]);
		Input.held.Clear();
		Input.axes.Clear();
		for (int i = 1; i < words.Length; i++)
		{
			var pair = words[i].Split('=');
			if (pair.Length == 2) Input.axes[pair[0].Replace("Mouse", "Mouse ")] = float.Parse(pair[1]);
			else Input.held.Add(words[i]);
		}
		for (int i = 0; i < frames; i++) Engine.Frame();
	}

	/// <summary>
	/// What the player sees and hears: the time, the active robot, then a line for each live object.
	/// </summary>
	public void Print(TextWriter output) {
		var active = Array.Find(new[] { flying, lightBot, saw, mainframe, rock }, b => b.isActive);
		output.WriteLine($"time {Time.time:F2} s, active: {(active ? active.name : "none")}");
		foreach (var g in Engine.objects)
		{
			var t = g.transform;
			var line = $"  {g.name}{(g.activeInHierarchy ? "" : " (off)")} at {t.position} y {t.eulerAngles.y:F0} scale {t.localScale.x:F2}";
			if (g.GetComponent(typeof(AudioSource)) is AudioSource a) line += $", sound {(a.isPlaying ? "playing" : "silent")} pitch {a.pitch:F2}";
			if (g.GetComponent(typeof(Renderer)) is Renderer r) line += r.enabled ? ", shown" : ", hidden";
			if (g.GetComponent(typeof(ParticleSystem)) is ParticleSystem p) line += $", particles {(p.enableEmission ? "emitting" : "off")}, {p.emitted} emitted";
			if (g.GetComponent(typeof(LineRenderer)) is LineRenderer l) line += $", beam {l.points[0]} to {l.points[1]}";
			output.WriteLine(line);
		}
	}
}
