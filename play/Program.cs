// The start: does the host's part. It builds a scene in code, as the Unity scene would, and plays
// the player's input from typed commands, one a line (README.md).
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Printed when the scene name is not known and when a command is not known or lacks a usable
	/// argument.
	/// </summary>
	const string Usage = "usage: dotnet run --project play -- magazine|spell|bottle|bazooka [flash] [vibrate]\n"
		+ "commands: tap NAME | press NAME | drag DX | release | key K | walk NAME | wait SECONDS | screen";
	/// <summary>
	/// At 0.02 seconds a frame, each command that falls through the switch advances the game by 0.1
	/// seconds.
	/// </summary>
	const int FramesPerCommand = 5;

	/// <summary>
	/// Reads commands until input ends and returns 0; an unknown scene prints the usage and returns
	/// 1 without reading any input.
	/// </summary>
	public static int Main(string[] args)
	{
		if (!Start(args))
		{
			Console.WriteLine(Usage);
			return 1;
		}
		string line;
		while ((line = Console.ReadLine()) != null)
			Command(line);
		return 0;
	}

	/// <summary>Builds the scene named first, switches on the settings named after it, and runs the first second.</summary>
	public static bool Start(params string[] args)
	{
		// With no arguments the scene is the empty string, which is not in the list, so Start
		// returns false.
		string scene = args.Length > 0 ? args[0] : "";
		if (Array.IndexOf(new[] { "magazine", "spell", "bottle", "bazooka" }, scene) < 0)
			return false;

		// Engine.Reset does not touch the static shot and settings flags, so they are cleared or
		// set here; otherwise a second Start would carry them over.
		Engine.Reset();
		shake.fire = false;
		// Index 0 is the scene itself, so a flag counts only when it comes after the scene, in
		// either order.
		instant.flash = Array.IndexOf(args, "flash") > 0;
		instant.vibrate = Array.IndexOf(args, "vibrate") > 0;

		// Creating the Camera makes it Camera.main. At z -10 and x, y 0, world point (0, 0) falls
		// at screen point (400, 240).
		Part("Main Camera", 0, 0, typeof(Camera), typeof(shake), typeof(fpscount)).transform.position = new Vector3(0, 0, -10);
		Part("GameControl", 0, 0, typeof(GameControl));
		Part("aud1", 0, 0, typeof(AudioSource)).GetComponent<AudioSource>().clip = Clip("slide back");
		Part("aud2", 0, 0, typeof(AudioSource)).GetComponent<AudioSource>().clip = Clip("slide forward");
		// The trigger box is one unit wide, so it covers x 9.5 to 10.5. The controller at 20 and
		// the dog at 22 stay outside it until a walk command moves them in.
		var zone = Part("zone", 10, 0, typeof(BoxCollider), typeof(audioPlayer));
		zone.GetComponent<BoxCollider>().isTrigger = true;
		var player = zone.GetComponent<audioPlayer>();
		player.sound1 = Clip("song1");
		player.sound2 = Clip("song2");
		player.sound3 = Clip("song3");
		Part("First Person Controller", 20, 0, typeof(BoxCollider));
		Part("dog", 22, 0, typeof(BoxCollider));

		if (scene == "bazooka")
			Bazooka();
		else
			Weapon(scene);
		Command("wait 1");
		return true;
	}

	static void Weapon(string scene)
	{
		// Each tappable part has its own BoxCollider at its own x and y, so a press on its screen
		// point hits only that part.
		var body = Part("weapon", 0, 2, typeof(AudioSource), typeof(BodyControl)).GetComponent<BodyControl>();
		body.bulletFullNum = 10;
		body.fireRate = 0.2f;
		body._magazine = Part("magazine", -1, 2, typeof(AudioSource), typeof(Animator), typeof(Renderer));
		body._trigger = Part("trigger", -2, -1, typeof(BoxCollider), typeof(AudioSource), typeof(Animator));
		body._recoil = Part("recoil", 1, 2, typeof(AudioSource), typeof(Animator));
		body._button = Part("button", 2, -1, typeof(BoxCollider), typeof(SpriteRenderer));
		body.effShoot = Part("muzzle", 2, 2, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		body.effShell = Part("shells", 3, 2, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		body.audioTrigger = Clip("click");
		body.audioMagazine = Clip("open");
		body.audioMagazineClose = Clip("close");
		body.audioRecoil = Clip("recoil");
		body.audioLock = Clip("lock");
		body.audioShoot = Clip("shot");

		// At 100 pixels to a unit, a drag of -80 moves the pointer 0.8 units; the slide's limits
		// are 0 and -0.5.
		if (scene == "magazine")
		{
			body._rotate = Part("lock", 2, 1, typeof(BoxCollider), typeof(AudioSource), typeof(Animator));
			body._laserBm = Part("laser", -2, 1, typeof(Renderer));
			body._pump = Part("slide", 0, 0, typeof(BoxCollider), typeof(Animator), typeof(dragObj));
			var slide = body._pump.GetComponent<dragObj>();
			slide.XlockMin = 0;
			slide.XlockMax = -0.5f;
			return;
		}
		body.pumpa = true;
		body.Spell = scene == "spell";
		body.bottle = scene == "bottle";
		body.JSc = Part("JSc", -1, 1, typeof(Renderer), typeof(UVScroller));
		if (body.bottle)
			body.canister = Part("canister", 1, 1, typeof(SpriteRenderer));
	}

	static void Bazooka()
	{
		var bazooka = Part("bazooka", 0, 2, typeof(BazControl)).GetComponent<BazControl>();
		bazooka._trigger = Part("trigger", -2, -1, typeof(BoxCollider), typeof(AudioSource), typeof(Animator));
		bazooka._button = Part("button", 2, -1, typeof(BoxCollider), typeof(Animator));
		bazooka._shell = Part("shell", 0, 0, typeof(BoxCollider), typeof(AudioSource), typeof(Animator));
		bazooka.effShoot = Part("muzzle", 2, 2, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		bazooka.audioTrigger = Clip("click");
		bazooka.audioShell = Clip("blast");
	}

	/// <summary>
	/// The components are added before the position is set, so none of them sees its place while it
	/// is being created.
	/// </summary>
	static GameObject Part(string name, float x, float y, params Type[] components)
	{
		var part = new GameObject(name, components);
		part.transform.position = new Vector3(x, y, 0);
		return part;
	}

	static AudioClip Clip(string name) => new AudioClip { name = name };

	/// <summary>At most two decimals, and no minus sign on a value that rounds to zero.</summary>
	static string Numbers(params float[] values) => string.Join(", ", values.Select(v => (Math.Round(v, 2) + 0).ToString()));

	/// <summary>Plays one typed command, then a few frames.</summary>
	public static void Command(string line)
	{
		// Splitting into at most two parts keeps spaces in the argument, so "walk First Person
		// Controller" finds that object.
		string[] words = line.Trim().Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : "";
		GameObject target = GameObject.Find(arg);
		bool isNumber = float.TryParse(arg, out float number);
		switch (words[0])
		{
			// The press and the release each run their own five frames, so a tap lasts ten frames,
			// or 0.2 seconds.
			case "tap":
				Command("press " + arg);
				Command("release");
				return;
			case "press":
				// A name that is no object of the scene presses empty space, at the screen's corner.
				Input.mousePosition = target == null ? new Vector3(0, 0, 0) : Camera.main.WorldToScreenPoint(target.transform.position);
				// The engine clears mouseDown after one frame, but mouseHeld stays on until a
				// release, so the pressed object is sent OnMouseDrag on every frame in between.
				Input.mouseDown = Input.mouseHeld = true;
				break;
			case "drag" when isNumber:
				// Moves the pointer in screen pixels. The object hit at the press stays the
				// pressed one.
				Input.mousePosition.x += number;
				break;
			case "release":
				Input.mouseUp = true;
				Input.mouseHeld = false;
				break;
			case "key" when arg != "":
				// The key is cleared after the first frame, so GetKeyDown matches it on one frame
				// only.
				Input.key = arg;
				break;
			case "walk" when target != null:
				// On the next frame the trigger check sends OnTriggerEnter to the zone once. It
				// does not send it again while the object stays inside.
				target.transform.position = GameObject.Find("zone").transform.position;
				break;
			case "wait" when isNumber:
				// Runs frames until the summed 0.02-second steps reach the number, so "wait 1"
				// runs about 50 frames and "wait 0" runs none. It then returns without the five
				// extra frames.
				for (float waited = 0; waited < number; waited += Time.deltaTime)
					Engine.Frame();
				return;
			case "screen":
				// Reports the state as it stands and runs no frames; the labels come from the last
				// frame's OnGUI.
				foreach (string label in Engine.Labels)
					Engine.Say("label: " + label);
				foreach (var renderer in Engine.Active<Renderer>())
				{
					// A SpriteRenderer keeps its own colour apart from its material, so the
					// sprite's colour is read when there is one.
					Color colour = (renderer as SpriteRenderer)?.color ?? renderer.material.color;
					Engine.Say(renderer.name + " colour " + Numbers(colour.r, colour.g, colour.b, colour.a));
				}
				GameObject jsc = GameObject.Find("JSc");
				if (jsc != null)
					Engine.Say("JSc texture offset " + Numbers(jsc.GetComponent<Renderer>().material.mainTextureOffset.x));
				Vector3 at = Camera.main.transform.position;
				Engine.Say("Main Camera at " + Numbers(at.x, at.y, at.z));
				return;
			// A guard that fails, such as "drag abc" or a walk to an unknown name, also lands
			// here, prints the usage and runs no frames.
			default:
				Console.WriteLine(Usage);
				return;
		}
		for (int i = 0; i < FramesPerCommand; i++)
			Engine.Frame();
	}
}
