// The start, doing Unity's part: it builds the scenes as their files would hold them, with blank
// placeholder textures and clips, and plays the frames with the input read from standard input.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Starts the intro, then turns each line of standard input into frames until Quit is called or
	/// the input ends; an empty line still plays one frame.
	/// </summary>
	public static void Main (){
		Start("intro");
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null) Line(line);
	}

	/// <summary>
	/// The builders are registered again and the log and quit flag reset, but Time.time and
	/// Time.frameCount go on from earlier runs. LoadLevel only marks the scene: Step(0) plays one
	/// frame, and at its end Load builds the scene and wakes it, so Start and Update first run on
	/// the next step.
	/// </summary>
	public static void Start (string scene){
		Application.scenes["intro"] = IntroScene;
		Application.scenes["main"] = MainScene;
		Application.scenes["end"] = EndScene;
		Application.quit = false;
		Application.log.Clear();
		Application.LoadLevel(scene);
		Application.Step(0);
	}

	/// <summary>
	/// Words are read in turn: x= and y= set the mouse move for every frame of the line, a number
	/// sets its length in seconds, a KeyCode name spelt as in the enum is held for the whole line,
	/// and other words are skipped. For example "Mouse0 0.5" holds Mouse0 for 25 frames of 0.02
	/// seconds. A later number replaces an earlier one, and a malformed x= or y= value throws.
	/// </summary>
	public static void Line (string line){
		float seconds = 0, mouseX = 0, mouseY = 0;
		List<KeyCode> keys = new List<KeyCode>();
		foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries)) {
			if (word.StartsWith("x=")) mouseX = float.Parse(word.Substring(2));
			else if (word.StartsWith("y=")) mouseY = float.Parse(word.Substring(2));
			else if (float.TryParse(word, out float number)) seconds = number;
			else if (Enum.TryParse(word, out KeyCode key)) keys.Add(key);
		}
		Input.Set(mouseX, mouseY, keys.ToArray());
		Application.Step(seconds);
	}

	/// <summary>
	/// The constructor adds the object to Application.objects; the parent is set before
	/// localPosition, so x, y and z are relative to it.
	/// </summary>
	static GameObject Make (string name, Transform parent = null, float x = 0, float y = 0, float z = 0){
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, z);
		return made;
	}

	static Texture2D Texture (string name) => new Texture2D { name = name };

	static AudioClip Clip (string name) => new AudioClip { name = name, length = 1 };

	/// <summary>
	/// Each sound has its own object named like its clip, so it is logged as "sound musicA musicA";
	/// only those with playOnAwake play when the scene is enabled.
	/// </summary>
	static AudioSource Sound (string name, bool playOnAwake = false){
		AudioSource source = Make(name).AddComponent<AudioSource>();
		source.clip = Clip(name);
		source.playOnAwake = playOnAwake;
		return source;
	}

	static Fade AddFade (GameObject holder, int type){
		Fade fade = holder.AddComponent<Fade>();
		fade.black = Texture("black");
		fade.type = type;
		return fade;
	}

	/// <summary>
	/// Thrusters start hidden, so their Flame gets no Awake, OnEnable or Update until shown.
	/// </summary>
	static GameObject Thruster (string name, Transform pod){
		GameObject thruster = Make(name, pod);
		thruster.AddComponent<Flame>();
		thruster.SetActive(false);
		return thruster;
	}

	// A control angle degrees to the right of straight ahead, with a handle
	static Controls Control (string name, Interactive type, Transform buttons, float angle){
		// At radius 1.5, angle 0 gives (0, 0, 1.5), 45 about (1.06, 0, 1.06) and -90 gives (-1.5,
		// 0, 0), in the buttons' space. The sphere collider added next is what Physics.Raycast
		// hits.
		GameObject control = Make(name, buttons, 1.5f * Mathf.Sin(angle * Mathf.Deg2Rad), 0, 1.5f * MathF.Cos(angle * Mathf.Deg2Rad));
		control.AddComponent<SphereCollider>();
		// The handle is the control's only child; the tests read the lever's and switch's turn
		// from it.
		Make("handle", control.transform);
		Controls controls = control.AddComponent<Controls>();
		controls.controlType = type;
		return controls;
	}

	static void IntroScene (){
		GameObject intro = Make("intro");
		intro.AddComponent<Intro>();
		Fade fade = AddFade(intro, 1);
		fade.nextSceneOnFadeOut = true;
		fade.nextSceneName = "main";
		Menu menu = intro.AddComponent<Menu>();
		menu.titleObject = Make("title");
		menu.menuTexture = Texture("menu");
	}

	static void EndScene (){
		GameObject end = Make("end");
		end.AddComponent<End>().endTex = Texture("end");
		AddFade(end, 0);
	}

	static void MainScene (){
		RenderSettings.skybox = new Material();
		// The pod starts where fallStart is, at y 120; fallEnd is 20 lower.
		GameObject podObject = Make("pod", null, 0, 120, 0);
		Transform podTransform = podObject.transform;
		podObject.AddComponent<Rigidbody>();
		Pod pod = podObject.AddComponent<Pod>();
		pod.fallStart = Make("fallStart", null, 0, 120, 0).transform;
		pod.fallEnd = Make("fallEnd", null, 0, 100, 0).transform;
		pod.meteor = Make("meteor", null, 60, 80, 300);
		pod.meteorTarget = Make("meteorTarget", null, -60, 40, 300).transform;
		(pod.meteors = Make("meteors")).SetActive(false);
		pod.musicA = Sound("musicA", true);
		pod.musicB = Sound("musicB");
		pod.windSound = Sound("wind", true);
		pod.rattleSound = Sound("rattle", true);
		pod.alarmSound = Sound("alarm");
		pod.controlsSound = Sound("controls");
		pod.rain = Sound("rain");
		pod.splash = Sound("splash");
		pod.bubble = Sound("bubble");
		pod.titleObject = Make("title");
		pod.pressSpace = Make("pressSpace");
		pod.reticleTexture = Texture("reticle");
		pod.menuTexture = Texture("menu");
		pod.sea = Make("sea");
		pod.splashDown = Make("splashDown").AddComponent<ParticleSystem>();
		pod.atmosphere = Make("atmosphere");
		pod.atmosphere.AddComponent<Renderer>().material = new Material();
		(pod.atmosphereB = Make("atmosphereB")).SetActive(false);
		pod.sunLight = Make("sun").transform;
		pod.sunLight.gameObject.AddComponent<Light>();
		pod.sunEndColor = new Color(1, 0.6f, 0.4f);
		pod.ambientEndColor = new Color(0.3f, 0.3f, 0.4f);
		pod.jupiter = Make("jupiter").transform;
		pod.jupiter.gameObject.AddComponent<Rotate>().rotation = new Vector3(0, 2, 0);
		GameObject scenery = Make("scenery");
		scenery.AddComponent<LookAtCamera>();
		Bounce bounce = scenery.AddComponent<Bounce>();
		bounce.amount = new Vector3(0, 10, 0);
		bounce.speed = 1;

		// The camera is the scene's only Camera, so Camera.main finds it, and it turns with player
		// and pod.
		pod.playerTransform = Make("player", podTransform).transform;
		GameObject camera = Make("camera", pod.playerTransform);
		camera.AddComponent<Camera>();
		camera.AddComponent<BloomAndLensFlares>();
		// This is the Fade that StartGame reaches through Camera.main at the splashdown.
		AddFade(camera, 0);

		pod.rightThruster = Thruster("rightThruster", podTransform);
		pod.leftThruster = Thruster("leftThruster", podTransform);
		pod.forwardThruster = Thruster("forwardThruster", podTransform);
		pod.backwardThruster = Thruster("backwardThruster", podTransform);
		pod.buttons = Make("buttons", podTransform);
		pod.buttons.AddComponent<AudioSource>();
		// Control sounds play through this AudioSource, which is why the log names buttons for
		// them.
		pod.buttons.AddComponent<ControlsSounds>().sounds = new[] {
			Clip("button"), Clip("switchOn"), Clip("switchOff"), Clip("knob"), Clip("lever"), Clip("misc") };
		Transform buttons = pod.buttons.transform;
		Controls button = Control("button", Interactive.Button, buttons, 0);
		button.specialFunction = "Rocket";
		button.targetObject = pod.rightThruster;
		button.sound = Clip("rocket");
		Control("lever", Interactive.Lever, buttons, 45);
		Control("knob", Interactive.Knob, buttons, 90);
		Control("switch", Interactive.Switch, buttons, -45);
		Controls misc = Control("misc", Interactive.Misc, buttons, -90);
		misc.specialFunction = "Lamp";
		misc.targetObject = Make("lamp", podTransform);
		misc.targetObject.AddComponent<Light>();
		// Hidden, the five controls and their colliders stay out of FindObjectsOfType, Raycast and
		// Update until StartGame shows buttons.
		pod.buttons.SetActive(false);

		GameObject lightning = pod.lightning = Make("lightning");
		lightning.AddComponent<AudioSource>();
		Lightning strikes = lightning.AddComponent<Lightning>();
		strikes.podScript = pod;
		strikes.lightningSounds = new[] { Clip("thunder1"), Clip("thunder2") };
		strikes.bigLightning = Clip("bigLightning");
		pod.radioSound = Make("radio").AddComponent<RadioPlayer>();
		pod.radioSound.gameObject.AddComponent<AudioSource>();
		pod.radioSound.radioClips = new[] { Clip("radio0"), Clip("radio1"), Clip("radio2") };
	}
}
