// The start, doing the engine's part: one scene holding every script of src/, and a visit printed step by step.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Each construction clears Host and the two static counters, builds every object the scripts read
/// and fills their fields; nothing runs until Play or Press steps Host.
/// </summary>
public class BuildingScene
{
	/// <summary>
	/// Play turns a span into Math.Round(span / Frame) steps, so 0.25 s is 5 frames and 0.02 s is
	/// none.
	/// </summary>
	public const float Frame = 0.05f;
	/// <summary>
	/// A mask selects a layer as 1 &lt;&lt; layer, e.g. 1 &lt;&lt; 8 = 256, and Physics.Raycast
	/// keeps an object only where (mask &gt;&gt; layer &amp; 1) is 1.
	/// </summary>
	public const int UILayer = 5, RepairLayer = 8;
	public GameObject worker, water, piston, center, guide, paintHand, paintTrail, hook, hotspot, button, digRig, overview, digHome, mouth;
	public UI_UpdateStar stars;
	public Camera digCamera;
	public mouthVis lips;

	public BuildingScene()
	{
		// The counters below live outside Host, so each scene resets them itself, or one test's
		// stage and hit count would carry into the next.
		Host.Clear();
		CameraOverView.cameraState = 0;
		C_Dig_Pipe.hitTimes = 0;
		// At (0, 0, -10) with no rotation, a mouse point (x, y) becomes a ray from (x, y, -10)
		// along +z, so pressing at an object's x and y hits it.
		var main = Make("Main Camera", null, new Vector3(0, 0, -10));
		Camera.main = main.AddComponent<Camera>();
		main.AddComponent<CameraOverView>();

		worker = Make("Worker");
		var repair = worker.AddComponent<C_Dig_RepairLittleBuilder>();
		var pipeSound = worker.AddComponent<C_Dig_BrokenPipe>();
		pipeSound.brokenPipeAudioSource = worker.AddComponent<AudioSource>();
		pipeSound.waterLoop = new AudioClip { name = "waterLoop" };
		repair.repairMan = worker.AddComponent<Animator>();
		// Only layer 8, the layer of the worker and pipe boxes below.
		repair.layer_repairMan.value = 1 << RepairLayer;
		water = Make("Water");
		repair.waterEmitter = water.AddComponent<ParticleEmitter>();
		Clickable("C01c_LittleBuilder_6YCollider", RepairLayer, new Vector3(0, 3, 0));
		Clickable("C05a_pipe", RepairLayer, new Vector3(3, 3, 0)).AddComponent<C_Dig_Pipe>();

		// The target is 5 along +z and the lookVector object is at (1, 0, 0); the test expects
		// forward (0, 0, 1) and up (1, 0, 0).
		piston = Make("Piston", null, new Vector3(0, -5, 0));
		piston.AddComponent<Hydraulics>();
		var aim = piston.AddComponent<P_HydraulicsLookAt>();
		aim.target = Make("Shovel", null, new Vector3(0, -5, 5)).transform;
		aim.lookVector = Make("PistonUp", null, new Vector3(1, 0, 0)).transform;

		// This is 10 along +x from the main camera; the test expects it to face (-1, 0, 0),
		// towards the camera, by 0.25 s.
		center = Make("Center", null, new Vector3(10, 0, -10));
		center.AddComponent<UI_Center_POSLookAt>();

		guide = Make("PaintGuide");
		var paint = guide.AddComponent<UI_Guide_Paint>();
		// As the guide's child the hand stops running whenever the guide is inactive; the trail is
		// a separate root with its own active flag.
		paint.handgm = paintHand = Make("PaintHand", guide);
		// The renderer holds the very Material named startStateMat, at alpha 0, so a change
		// through either reference shows in both.
		paintHand.AddComponent<Renderer>().material = paint.startStateMat = new Material { name = "paintStart", color = new Color(1, 1, 1, 0) };
		paint.endStateMat = new Material { name = "paintEnd" };
		paintTrail = Make("PaintTrail");
		paint.paintRenderPath = paintTrail.AddComponent<TrailRenderer>();

		// The test expects the roof hint hand to start at this position.
		hook = Make("F02_Crane:Hook", null, new Vector3(2, 6, 0));
		var hands = Make("Hands").AddComponent<UI_HandControl>();
		hands.timecount = 10;
		hands.brickHand_brick = Hand("brickHand_brick", 1);
		hands.brickHand_cement = Hand("brickHand_cement", 1);
		hands.dighand_move = Hand("dighand_move", 2);
		hands.digHand_tap = Hand("digHand_tap", 2);
		hands.roofHand_move = Hand("roofHand_move", 3);
		hands.roofHand_tap = Hand("roofHand_tap", 3);
		hands.cement_move = Hand("cement_move", 5);
		hands.cement_tap = Hand("cement_tap", 5);

		hotspot = Clickable("Hotspot", UILayer, new Vector3(-3, 3, 0));
		hotspot.AddComponent<Renderer>().material = new Material { name = "hotspot" };
		hotspot.AddComponent<UI_HotsPot>();

		button = Clickable("Button", UILayer, new Vector3(-3, 0, 0));
		button.AddComponent<Renderer>().material = new Material { name = "button" };
		var press = button.AddComponent<UI_ButtonAnimation>();
		// The test expects x and z to reach 1.3 while the button is pressed, with y unchanged, and
		// to return on release.
		press.largeScale = 1.3f;
		press.layerUI.value = 1 << UILayer;
		// This is the button's own collider; once the down arrow disables it, Raycast skips it and
		// presses no longer grow the button.
		press.target = button.collider;

		stars = Make("Stars").AddComponent<UI_UpdateStar>();
		// Star0 to Star2 in order; Show{n}Star is expected to enable the first n.
		stars.star = Enumerable.Range(0, 3).Select(i => Make("Star" + i, stars.gameObject).AddComponent<Renderer>()).ToArray();

		digRig = Make("DigRig", null, new Vector3(0, 20, 0));
		var dig = digRig.AddComponent<dig_CameraControl>();
		// The test expects this local z of 20 to become 82 at the overview and 20 again at home.
		dig.digCamera = digCamera = Make("DigCamera", digRig, new Vector3(0, 0, 20)).AddComponent<Camera>();
		dig.overviewPosition = overview = Make("Overview", null, new Vector3(10, 30, -10));
		overview.transform.rotation = Quaternion.Euler(new Vector3(30, 90, 0));
		dig.digCameraHome = digHome = Make("DigHome", null, new Vector3(0, 20, 0));

		mouth = Make("Mouth");
		mouth.AddComponent<Renderer>().material = new Material { name = "mouth" };
		lips = mouth.AddComponent<mouthVis>();
		// Markers and textures share indices, mouth0 to mouth5; the tests expect the first raised
		// marker to pick its texture.
		lips.vis = Enumerable.Range(0, 6).Select(i => Make("vis" + i, mouth).transform).ToArray();
		lips.mouthTexture = Enumerable.Range(0, 6).Select(i => new Texture2D { name = "mouth" + i }).ToArray();
	}

	public static GameObject Make(string name, GameObject parent = null, Vector3 position = default)
	{
		var made = new GameObject(name);
		made.transform.parent = parent?.transform;
		made.transform.localPosition = position;
		return made;
	}

	static GameObject Clickable(string name, int layer, Vector3 position)
	{
		var made = Make(name, null, position);
		made.layer = layer;
		made.AddComponent<Collider>();
		return made;
	}

	// A hint hand prefab, kept out of the scene.
	static GameObject Hand(string name, int state)
	{
		var hand = Make(name);
		var tutorial = hand.AddComponent<UI_Tutorial>();
		tutorial.sceneState = state;
		tutorial.time = 0.8f;
		tutorial.fadeOutTime = 3;
		tutorial.startPosition = tutorial.handStarPosition = Make("start", hand, new Vector3(0, 2, 0)).transform;
		tutorial.EndPosition = Make("end", hand, new Vector3(0, 2, 4)).transform;
		tutorial.handMain = Make("handMain", hand, new Vector3(0, -5, 0));
		tutorial.handMesh = Make("handMesh", tutorial.handMain);
		tutorial.handMesh.AddComponent<Renderer>().material = tutorial.startStateMat = new Material { name = "H01_Hand", color = new Color(1, 1, 1, 0) };
		tutorial.moveStateMat = new Material { name = "H01_Hand_move" };
		tutorial.endStateMat = new Material { name = "H01_Hand_end" };
		tutorial.handAn = tutorial.handMesh.AddComponent<Animator>();
		tutorial.tapParticle = Make("tapParticle", hand).AddComponent<ParticleSystem>();
		tutorial.TrailRenderOBJ = Make("trail", tutorial.handMain);
		tutorial.TrailRenderOBJ.SetActive(false);
		// KeepOut marks only the objects under the hand at the time of the call, so it comes after
		// every child; until Instantiate copies them in, none of their scripts run.
		Host.KeepOut(hand);
		return hand;
	}

	/// <summary>
	/// Find matches only running objects, so the kept-out prefab is never returned; the result is
	/// null before a clone exists and after one is destroyed.
	/// </summary>
	public static UI_Tutorial FindHand(string prefab) => GameObject.Find(prefab + "(Clone)")?.GetComponent<UI_Tutorial>();

	/// <summary>
	/// Every step gets the same mouse point and held keys, so a key held through Play goes down
	/// only in its first frame.
	/// </summary>
	public void Play(float seconds, Vector3 mouse = default, params KeyCode[] held)
	{
		for (var i = 0; i < Math.Round(seconds / Frame); i++)
			Host.Step(Frame, mouse, held);
	}

	public void Press(KeyCode key, Vector3 mouse = default)
	{
		// The key is held for one frame (GetKeyDown) and released the next (GetKeyUp), so a Press
		// uses 0.1 s.
		Play(Frame, mouse, key);
		Play(Frame, mouse);
	}
}

public static class Program
{
	static void Say(string what, string seen) => Console.WriteLine($"{Time.time,6:0.00} s  {what}: {seen}");
	static string Look(GameObject g) => $"{g.name} {g.renderer.material.name} alpha {g.renderer.material.color.a:0.###}";
	static string Hand(UI_Tutorial hand) => hand == null ? "gone" : $"{hand.name} at {hand.handMain.transform.position}, {Look(hand.handMesh)}, " +
		$"Start {hand.handAn.GetCurrentAnimatorStateInfo(0).IsName("Start")}, tap particle {hand.tapParticle.isPlaying}, trail {hand.TrailRenderOBJ.activeSelf}";

	public static void Main()
	{
		var s = new BuildingScene();
		var audio = s.worker.GetComponent<AudioSource>();
		var animator = s.worker.GetComponent<Animator>();
		string Dig() => $"dig rig at {s.digRig.transform.position} euler {s.digRig.transform.rotation.eulerAngles}, camera local {s.digCamera.transform.localPosition}";
		string Paint() => $"paint guide shown {s.guide.activeSelf}, {Look(s.paintHand)}, trail {s.paintTrail.activeSelf}";

		s.Play(0.25f);
		Say("start", $"piston euler {s.piston.transform.rotation.eulerAngles}, billboard euler {s.center.transform.rotation.eulerAngles}, {Paint()}");
		// The stub throws MissingMethodException when no script on the object has the method.
		s.stars.gameObject.SendMessage("Show2Star");
		Say("Show2Star", "stars enabled " + string.Join(" ", s.stars.star.Select(r => r.enabled)));
		s.hotspot.SendMessage("FadeToDark");
		s.Play(6);
		Say("FadeToDark, 6 s on", Look(s.hotspot));
		s.lips.vis[3].localPosition = new Vector3(0, 0.1f, 0);
		s.Play(BuildingScene.Frame);
		Say("mouth marker 3 raised", "mouth texture " + s.mouth.renderer.material.mainTexture.name);

		// Two frames pass with Mouse0 held on the button: the ray from (-3, 0, -10) meets its box.
		s.Play(0.1f, s.button.transform.position, KeyCode.Mouse0);
		Say("left press on the button", $"button scale {s.button.transform.localScale}");
		s.Play(0.1f);
		Say("release", $"button scale {s.button.transform.localScale}");
		s.Press(KeyCode.DownArrow);
		s.Play(0.2f);
		Say("DownArrow", $"{Look(s.button)}, collider enabled {s.button.collider.enabled}");
		s.Press(KeyCode.UpArrow);
		s.Play(0.2f);
		Say("UpArrow", $"{Look(s.button)}, collider enabled {s.button.collider.enabled}");
		s.Play(0.8f);
		Say("since that left press", Dig());
		s.Press(KeyCode.Mouse1);
		s.Play(1);
		Say("right press, 1 s on", Dig());

		s.worker.SendMessage("WaterOut");
		Say("WaterOut", $"pipe audio {audio.clip?.name} playing {audio.isPlaying}");
		s.worker.SendMessage("StopWaterAudio");
		// The stub's AudioSource has no way to end a clip, so the flag is cleared by hand.
		audio.isPlaying = false;
		Say("StopWaterAudio", $"pipe audio {audio.clip?.name}");

		CameraOverView.cameraState = CameraState.Crane;
		s.Play(0.2f);
		var roof = BuildingScene.FindHand("roofHand_move");
		Say("crane stage, 0.2 s in", $"{roof.name} start at {roof.startPosition.position}, the hook");
		// Printed 2.0, 3.2, 5.1 and 5.9 s into the crane stage.
		foreach (var wait in new[] { 1.8f, 1.2f, 1.9f, 0.8f })
		{
			s.Play(wait);
			Say($"{wait} s on", Hand(BuildingScene.FindHand("roofHand_move")));
		}
		animator.Play("Surprised");
		s.Press(KeyCode.Mouse0, new Vector3(0, 3, 0));
		Say("worker surprised, click on it", $"Repair {animator.GetBool("Repair")}, pipe hitTimes {C_Dig_Pipe.hitTimes}");
		s.Play(0.3f);
		Say("0.3 s on", $"Repair {animator.GetBool("Repair")}");
		animator.Play("Idle");
		s.Press(KeyCode.Mouse0, new Vector3(3, 3, 0));
		Say("worker idle, no water, click on the pipe", $"pipe audio {audio.clip?.name} playing {audio.isPlaying}");

		CameraOverView.cameraState = 1;
		s.Play(0.2f);
		Say("brick stage", Hand(BuildingScene.FindHand("brickHand_brick")));
		s.Play(BuildingScene.Frame, default, KeyCode.Mouse0);
		s.Play(0.2f);
		Say("mouse held, 0.2 s on", Hand(BuildingScene.FindHand("brickHand_brick")));

		CameraOverView.cameraState = 4;
		// Printed 2.8, 4.8, 8.6 and 24.1 s into the paint stage.
		foreach (var wait in new[] { 2.8f, 2, 3.8f, 15.5f })
		{
			s.Play(wait);
			Say($"paint stage, {wait} s on", Paint());
		}
		// The test expects the paint hand at alpha 0 and the trail off 3 s into the overview.
		CameraOverView.cameraState = 0;
		s.Play(3);
		Say("overview, 3 s on", Paint());
	}
}
