/*
 * Tests drive the game only through Program.Start and Program.Line and then read the report log,
 * GUI.color and the objects' fields. Play feeds a comma-separated script to Line one piece at a
 * time, and Main builds the main scene first and returns its Pod. Assertions on log positions rely
 * on the order in which sounds, shows, hides and loads are reported.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays a scene of the start's. The engine's state is static: they run one at a time.
public class GameTests
{
	// What was seen and heard, but for the thunder, which comes at random
	static string[] Log => Application.log.Where(line => !line.Contains("thunder")).ToArray();

	/// <summary>
	/// For "Space, 2.9" Line gets "Space", one frame with Space held, then " 2.9", 145 frames with
	/// no keys; Line's split drops the leading space.
	/// </summary>
	static void Play (string lines){
		foreach (string line in lines.Split(',')) Program.Line(line);
	}

	static Pod Main (string lines){
		Program.Start("main");
		Play(lines);
		return Object.FindObjectOfType<Pod>();
	}

	[Fact]
	public void IntroGoesFullScreenFadesInAndOutAndLoadsMain (){
		Program.Start("intro");
		// Log[0] is "load intro", so index 1 is the built scene's first report.
		Assert.Equal("resolution 1920x1080 full screen", Log[1]);
		Play("2");
		Assert.Equal(0, GUI.color.a, 3);
		Play("1.1");
		Assert.Equal(1, GUI.color.a, 3);
		Assert.Contains("load main", Log);
	}

	[Fact]
	public void SpaceHidesTheTitleAndStartsTheDescent (){
		Pod pod = Main("");
		Assert.True(pod.titleObject.activeSelf && pod.pressSpace.activeSelf);
		// Space is held in two separate lines and so counts as pressed twice; the single musicB
		// report shows the second press did not start the descent again.
		Play("Space, Space, 1");
		Assert.False(pod.titleObject.activeSelf || pod.pressSpace.activeSelf);
		Assert.True(pod.buttons.activeSelf);
		Assert.Single(Log, "sound musicB musicB");
		Assert.Equal(1, pod.phase);
		Assert.Equal(new[] { "gui black", "gui black reticle" }, Log.Where(line => line.StartsWith("gui")));
		Assert.Equal(0, pod.musicA.volume);
	}

	[Fact]
	public void TheDescentFollowsTravelDistance (){
		Pod pod = Main("Space, 2.9");
		Assert.DoesNotContain("sound radio radio0", Log);
		// Radio 0 comes between 2.9 and 3.1 seconds after Space; 57 more seconds bring
		// travelDistance to about 0.5.
		Play("0.2, 57");
		Assert.Contains("sound radio radio0", Log);
		float travel = pod.travelDistance;
		Material atmosphere = pod.atmosphere.GetComponent<Renderer>().material;
		Assert.Equal(0.5f, travel, 2);
		Assert.Equal(new[] { travel, travel + 0.1f, travel * 10, travel * 0.8f, travel * 0.5f }, new[] { RenderSettings.skybox.GetFloat("_Blend"),
			atmosphere.GetFloat("_Trans"), atmosphere.GetFloat("_Speed"), pod.windSound.volume, pod.rattleSound.volume });
		BloomAndLensFlares bloom = Camera.main.GetComponent<BloomAndLensFlares>();
		// Single frames, at most 500, until a strike drops the threshold below 0; the newest log
		// line is then its thunder.
		for (int frame = 0; bloom.bloomThreshhold > 0 && frame < 500; frame++) Play("");
		Assert.True(bloom.bloomThreshhold < 0);
		Assert.Contains("thunder", Application.log.Last());
		Play("1");
		Assert.Equal(0.5f, bloom.bloomThreshhold, 1);
	}

	[Fact]
	public void TheSeaRisesToTheSplashdownAndTheEnd (){
		// travelDistance reaches 1 about 120 seconds after Space, so phase 2 begins between 119.9
		// and 120.1 seconds.
		Pod pod = Main("Space, 119.9");
		Assert.Equal(1, pod.phase);
		Play("0.2");
		Assert.Equal(2, pod.phase);
		Assert.Contains("sound lightning bigLightning", Log);
		while (pod.phase == 2) Play("");
		Assert.Equal(pod.fallEnd.position.y, pod.transform.position.y);
		Assert.Equal(new[] { "particles splashDown", "sound splash splash", "sound bubble bubble", "stop rain" }, Log.TakeLast(4));
		Play("0.1");
		Assert.Equal(1, GUI.color.a, 3);
		Play("2");
		Assert.Equal(0, GUI.color.a, 3);
		Assert.Equal(99, pod.sea.transform.localPosition.y);
		Assert.NotEqual(0, pod.transform.rotation.x);
		Play("6");
		Assert.Contains("load end", Log);
	}

	[Fact]
	public void TheEndScreenGoesBackToTheIntroOnAnyKey (){
		Program.Start("end");
		Play("1");
		Assert.Contains("gui black end", Log);
		Assert.DoesNotContain("load intro", Log);
		Play("W");
		Assert.Contains("load intro", Log);
	}

	[Fact]
	public void TheMouseLooksAndTheRightButtonZooms (){
		// The x value is the mouse move in each of the line's 50 frames; the next line has none,
		// so the view stops turning.
		Pod pod = Main("Space, x=0.45 1, 3");
		Assert.Equal(45, pod.playerTransform.localEulerAngles.y, 0);
		Play("y=0.2 1, 3");
		Assert.Equal(340, Camera.main.transform.localEulerAngles.x, 0);
		Play("Mouse1 1");
		Assert.Equal(40, Camera.main.fov);
		Play("");
		Assert.Equal(70, Camera.main.fov);
	}

	[Fact]
	public void TheCockpitControlsWorkUnderTheReticle (){
		Main("Space, 3, Mouse0, Mouse0");
		Controls[] controls = Object.FindObjectsOfType<Controls>();
		// FindObjectsOfType keeps creation order, so the indexes follow Program: button, lever,
		// knob, switch, misc, and handle belongs to the switch.
		Transform button = controls[0].transform, lever = controls[1].transform.Cast<Transform>().Single(), handle = controls[3].transform.Cast<Transform>().Single();
		Assert.Equal(1.485f, button.localPosition.z, 3);
		Play("0.5, Mouse0 0.5");
		Assert.Equal(1.5f, button.localPosition.z, 3);
		Assert.Equal(new[] { "sound buttons button", "sound buttons rocket", "show rightThruster", "sound buttons button", "hide rightThruster" }, Log.TakeLast(5));
		int seen = Log.Length;
		Play("x=0.45 1, 3, Mouse0");
		Assert.Equal(300, lever.localEulerAngles.x, 3);
		Play("Mouse0, x=0.45 1, 3, Mouse0, Mouse0, x=-1.35 1, 3, Mouse0");
		Assert.Equal(0, lever.localRotation.x, 3);
		Assert.Equal(60, controls[2].transform.localEulerAngles.z, 3);
		Assert.Equal(300, handle.localEulerAngles.x, 3);
		Play("Mouse0, x=-0.45 1, 3, Mouse0, Mouse0, x=-0.9 1, 3, Mouse0");
		Assert.Equal(0, handle.localRotation.x, 3);
		// Takes each report's third word, as "lever" from "sound buttons lever" or "off" from
		// "light lamp off".
		Assert.Equal("lever lever knob knob switchOn switchOff misc off misc on", string.Join(" ", Log.Skip(seen).Select(line => line.Split(' ')[2])));
	}

	[Fact]
	public void EscapeOpensTheMenuInPodAndInMenu (){
		foreach (string scene in new[] { "intro", "main" }) {
			Program.Start(scene);
			Play("R, Return, W, Escape");
			// The only load so far is the one Start made.
			Assert.Single(Log, line => line.StartsWith("load"));
			Assert.DoesNotContain(Log, line => line == "Quit" || line.EndsWith("window"));
			Assert.Equal(new[] { "hide title", "gui black menu" }, Log.TakeLast(2));
			Play("W, W, Escape");
			Assert.Equal(new[] { "resolution 800x600 window", "resolution 1920x1080 full screen", "show title", "gui black" }, Log.TakeLast(4));
			Play("Escape, R");
			Assert.Equal(2, Log.Count(line => line.StartsWith("load")));
		}
		Main("Space, Escape, Escape, Return");
		Assert.DoesNotContain("show title", Log);
		Play("Escape, Return");
		Assert.True(Application.quit);
	}

	[Fact]
	public void TheSceneryMoves (){
		Pod pod = Main("Space, Mouse0 0.52");
		Transform flame = pod.rightThruster.transform, scenery = Object.FindObjectOfType<Bounce>().transform;
		Assert.Equal(0, flame.localScale.z);
		Play("");
		Assert.InRange(flame.localScale.z, 0.001f, 0.3f);
		float turned = pod.jupiter.eulerAngles.y;
		Play("1");
		Assert.InRange(flame.localScale.x, 0.3f, 1.3f);
		Assert.Equal(turned + 2, pod.jupiter.eulerAngles.y, 3);
		Assert.Equal(Mathf.Sin(Time.time), scenery.localPosition.y, 3);
		Vector3 toCamera = Camera.main.transform.position - scenery.position;
		Assert.Equal(1, Vector3.Dot(scenery.forward, toCamera * (1 / toCamera.magnitude)), 3);
	}
}
