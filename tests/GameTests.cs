/*
 * Pins the game scripts' behaviour as seen through the scene. xUnit builds a fresh BuildingScene
 * for each Fact through the readonly field, so each test starts from a cleared Host with the stage
 * and hit counter at zero. Tests set CameraOverView.cameraState, drive frames with Play and Press,
 * and read positions, active flags, material names and alphas. Near compares vectors within 0.01,
 * and Hand finds a running hint-hand clone by prefab name, giving null when none is in the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
	readonly BuildingScene s = new BuildingScene();

	/// <summary>
	/// Passes when the two vectors differ by less than 0.01 in length.
	/// </summary>
	static void Near(Vector3 want, Vector3 got) => Assert.True((want - got).magnitude < 0.01f, $"{want} != {got}");
	static float Alpha(GameObject g) => g.renderer.material.color.a;
	static UI_Tutorial Hand(string prefab) => BuildingScene.FindHand(prefab);
	/// <summary>
	/// The object's local +z in world space.
	/// </summary>
	static Vector3 Forward(GameObject g) => g.transform.rotation * new Vector3(0, 0, 1);

	[Fact]
	public void WaterOutPlaysTheLoopOnceUntilStopped()
	{
		var audio = s.worker.GetComponent<AudioSource>();
		s.worker.SendMessage("WaterOut");
		Assert.Equal("waterLoop", audio.clip.name);
		Assert.True(audio.isPlaying);
		// This is cleared by hand; a second WaterOut must not restart the loop until
		// StopWaterAudio has run.
		audio.isPlaying = false;
		s.worker.SendMessage("WaterOut");
		Assert.False(audio.isPlaying);
		s.worker.SendMessage("StopWaterAudio");
		s.worker.SendMessage("WaterOut");
		Assert.True(audio.isPlaying);
	}

	[Fact]
	public void ClickOnTheSurprisedWorkerRepairsFor03Seconds()
	{
		var worker = s.worker.GetComponent<Animator>();
		CameraOverView.cameraState = CameraState.Crane;
		worker.Play("Surprised");
		// The ray from (0, 3, -10) meets the worker's box; Press leaves 0.1 s on the clock, and
		// 0.35 s later Repair must be off again.
		s.Press(KeyCode.Mouse0, new Vector3(0, 3, 0));
		Assert.True(worker.GetBool("Repair"));
		Assert.Equal(1, C_Dig_Pipe.hitTimes);
		s.Play(0.35f);
		Assert.False(worker.GetBool("Repair"));
	}

	[Fact]
	public void IdleWorkerWalksToRepairWhileWaterRunsElseTheWaterStarts()
	{
		var worker = s.worker.GetComponent<Animator>();
		CameraOverView.cameraState = CameraState.Crane;
		worker.Play("Idle");
		// With the emitter not emitting, a pipe click starts the water audio; once it emits, the
		// same click sends the worker to WalkToRepair.
		s.Press(KeyCode.Mouse0, new Vector3(3, 3, 0));
		Assert.True(s.worker.GetComponent<AudioSource>().isPlaying);
		Assert.False(worker.GetBool("Repair"));
		s.water.GetComponent<ParticleEmitter>().emit = true;
		s.Press(KeyCode.Mouse0, new Vector3(3, 3, 0));
		Assert.True(worker.GetCurrentAnimatorStateInfo(0).IsName("WalkToRepair"));
		Assert.True(worker.GetBool("Repair"));
	}

	[Fact]
	public void WorkerIgnoresClicksOutsideTheCraneStageOrOffItsLayer()
	{
		var worker = s.worker.GetComponent<Animator>();
		worker.Play("Surprised");
		CameraOverView.cameraState = 2;
		// Two clicks must not count: the first is on the worker in stage 2, the second is in stage
		// 3 at the hotspot, whose layer 5 is outside the worker's mask 256.
		s.Press(KeyCode.Mouse0, new Vector3(0, 3, 0));
		CameraOverView.cameraState = CameraState.Crane;
		s.Press(KeyCode.Mouse0, s.hotspot.transform.position);
		Assert.False(worker.GetBool("Repair"));
		Assert.Equal(0, C_Dig_Pipe.hitTimes);
	}

	[Fact]
	public void PistonFacesItsTargetEveryFrameWithLookVectorAsUp()
	{
		// One frame passes while the shovel lies 5 along +z of the piston and PistonUp along +x.
		s.Play(0.05f);
		Near(new Vector3(0, 0, 1), Forward(s.piston));
		Near(new Vector3(1, 0, 0), s.piston.transform.rotation * new Vector3(0, 1, 0));
		// The target now sits straight above the piston, so its forward must follow to +y in the
		// next frame.
		s.piston.GetComponent<P_HydraulicsLookAt>().target.position = new Vector3(0, 5, 0);
		s.Play(0.05f);
		Near(new Vector3(0, 1, 0), Forward(s.piston));
	}

	[Fact]
	public void ButtonGrowsWhilePressedAndFadesWithTheArrows()
	{
		// A y scale of 2 shows that only x and z grow to 1.3 and come back.
		s.button.transform.localScale = new Vector3(1, 2, 1);
		s.Play(0.05f, s.button.transform.position, KeyCode.Mouse0);
		Near(new Vector3(1.3f, 2, 1.3f), s.button.transform.localScale);
		s.Play(0.05f);
		Near(new Vector3(1, 2, 1), s.button.transform.localScale);
		// Press takes 0.1 s, so each fade is checked 0.3 s after its arrow.
		s.Press(KeyCode.DownArrow);
		s.Play(0.2f);
		Assert.Equal(0, Alpha(s.button));
		Assert.False(s.button.collider.enabled);
		s.Press(KeyCode.UpArrow);
		s.Play(0.2f);
		Assert.Equal(1, Alpha(s.button));
		Assert.True(s.button.collider.enabled);
	}

	[Fact]
	public void PressOffTheButtonOrOnItsDisabledColliderKeepsItsScale()
	{
		s.Play(0.05f, s.hotspot.transform.position, KeyCode.Mouse0);
		Near(new Vector3(1, 1, 1), s.button.transform.localScale);
		// The down arrow disables the collider and Raycast skips it, so a press right on the
		// button leaves its scale.
		s.Press(KeyCode.DownArrow);
		s.Play(0.05f, s.button.transform.position, KeyCode.Mouse0);
		Near(new Vector3(1, 1, 1), s.button.transform.localScale);
	}

	[Fact]
	public void BillboardTurnsToTheMainCameraEveryFifthOfASecond()
	{
		// After three frames the billboard still faces +z; by 0.25 s it faces the camera, 10 along
		// -x, and after the camera moves to (10, 0, -20) it turns to -z within 0.2 s.
		s.Play(0.15f);
		Near(new Vector3(0, 0, 1), Forward(s.center));
		s.Play(0.1f);
		Near(new Vector3(-1, 0, 0), Forward(s.center));
		Camera.main.transform.position = new Vector3(10, 0, -20);
		s.Play(0.2f);
		Near(new Vector3(0, 0, -1), Forward(s.center));
	}

	[Fact]
	public void PaintGuideShowsInItsStageThenFadesOut()
	{
		CameraOverView.cameraState = 4;
		// The guide is hidden 3.2 s into the stage and shown by 3.7 s with the end material at
		// full alpha.
		s.Play(3.2f);
		Assert.False(s.guide.activeSelf);
		s.Play(0.5f);
		Assert.True(s.guide.activeSelf);
		Assert.Equal(("paintEnd", 1f), (s.paintHand.renderer.material.name, Alpha(s.paintHand)));
		Assert.False(s.paintTrail.activeSelf);
		s.Play(2);
		Assert.True(s.paintTrail.activeSelf);
		s.Play(3.7f);
		Assert.Equal(("paintStart", 0f), (s.paintHand.renderer.material.name, Alpha(s.paintHand)));
		Assert.True(s.paintTrail.activeSelf);
		s.Play(0.3f);
		Assert.False(s.paintTrail.activeSelf);
	}

	[Fact]
	public void PaintGuideReplaysAfter15SecondsWithTheMouseUpAndStopsAtTheOverview()
	{
		CameraOverView.cameraState = 4;
		s.Play(10);
		// The mouse is held from 10 s to 26 s, and the guide must be back on its end material
		// within 15.5 s of release.
		s.Play(16, default, KeyCode.Mouse0);
		Assert.Equal("paintStart", s.paintHand.renderer.material.name);
		s.Play(15.5f);
		Assert.Equal(("paintEnd", 1f), (s.paintHand.renderer.material.name, Alpha(s.paintHand)));
		CameraOverView.cameraState = 0;
		s.Play(3);
		Assert.Equal(0, Alpha(s.paintHand), 3);
		Assert.False(s.paintTrail.activeSelf);
	}

	[Fact]
	public void IdleHintHandsAppearAlternatingFromEachStagesFirstPrefab()
	{
		// Stage 5 begins with cement_tap, the reverse of the field order in the scene.
		foreach (var (state, first, second) in new[] { (1, "brickHand_brick", "brickHand_cement"), (2, "dighand_move", "digHand_tap"),
			(3, "roofHand_move", "roofHand_tap"), (5, "cement_tap", "cement_move") })
		{
			CameraOverView.cameraState = state;
			s.Play(0.2f);
			Assert.NotNull(Hand(first));
			s.Play(10);
			Assert.NotNull(Hand(second));
		}
	}

	[Fact]
	public void HeldMouseRestartsTheCountAndTheOverviewResetsTheBrickToggle()
	{
		CameraOverView.cameraState = 1;
		// The mouse is held until 1 s, and there is no hand 9.5 s after release but one by 10.1 s;
		// one frame of overview then makes the brick stage start again from brickHand_brick.
		s.Play(1, default, KeyCode.Mouse0);
		s.Play(9.5f);
		Assert.Null(Hand("brickHand_brick"));
		s.Play(0.6f);
		Assert.NotNull(Hand("brickHand_brick"));
		CameraOverView.cameraState = 0;
		s.Play(0.05f);
		CameraOverView.cameraState = 1;
		s.Play(0.2f);
		Assert.NotNull(Hand("brickHand_brick"));
	}

	[Fact]
	public void HotspotFadesToDarkOverSixSeconds()
	{
		s.hotspot.SendMessage("FadeToDark");
		// Alpha is between 0.1 and 0.2 halfway, and 0.097 to four places at 6 s.
		s.Play(3);
		Assert.InRange(Alpha(s.hotspot), 0.1f, 0.2f);
		s.Play(3);
		Assert.Equal(0.097f, Alpha(s.hotspot), 4);
	}

	[Fact]
	public void TutorialHandPlaysFromTheCraneHook()
	{
		CameraOverView.cameraState = CameraState.Crane;
		// Checks fall 1.8, 2.0, 2.2, 2.7, 3.3, 4.8, 5.1, 5.6 and 5.8 s into the crane stage; the
		// clone is gone between the last two.
		s.Play(1.8f);
		var hand = Hand("roofHand_move");
		Near(s.hook.transform.position, hand.startPosition.position);
		Assert.Equal(0, Alpha(hand.handMesh));
		s.Play(0.2f);
		Near(s.hook.transform.position, hand.handMain.transform.position);
		Assert.Equal(1, Alpha(hand.handMesh), 2);
		Assert.False(hand.TrailRenderOBJ.activeSelf);
		s.Play(0.2f);
		Assert.Equal("H01_Hand_move", hand.handMesh.renderer.material.name);
		Assert.True(hand.TrailRenderOBJ.activeSelf);
		s.Play(0.5f);
		Assert.True(hand.handAn.GetCurrentAnimatorStateInfo(0).IsName("Start"));
		Assert.False(hand.tapParticle.isPlaying);
		s.Play(0.6f);
		Assert.True(hand.tapParticle.isPlaying);
		s.Play(1.5f);
		Near(hand.EndPosition.position, hand.handMain.transform.position);
		s.Play(0.3f);
		Assert.Equal(("H01_Hand_end", 0f), (hand.handMesh.renderer.material.name, Alpha(hand.handMesh)));
		s.Play(0.5f);
		Assert.NotNull(Hand("roofHand_move"));
		s.Play(0.2f);
		Assert.Null(Hand("roofHand_move"));
	}

	[Fact]
	public void HeldMouseDismissesTheHandAndTheOverviewEndsIt()
	{
		CameraOverView.cameraState = 2;
		s.Play(0.2f);
		// After one held frame at 0.25 s, the hand is still there at 0.4 s and gone by 0.5 s; the
		// next comes 10 s later, and the overview removes it within a frame.
		s.Play(0.05f, default, KeyCode.Mouse0);
		s.Play(0.15f);
		Assert.NotNull(Hand("dighand_move"));
		s.Play(0.1f);
		Assert.Null(Hand("dighand_move"));
		s.Play(10);
		Assert.NotNull(Hand("digHand_tap"));
		CameraOverView.cameraState = 0;
		s.Play(0.05f);
		Assert.Null(Hand("digHand_tap"));
	}

	[Fact]
	public void ShowNStarEnablesTheFirstNStars()
	{
		// n = 0 runs first, so Show0Star must turn off stars that start enabled.
		for (var n = 0; n <= 3; n++)
		{
			s.stars.gameObject.SendMessage($"Show{n}Star");
			Assert.Equal(Enumerable.Range(0, 3).Select(i => i < n), s.stars.star.Select(r => r.enabled));
		}
	}

	[Fact]
	public void DigCameraTweensToTheOverviewAndBack()
	{
		// A left press with no mouse point and then 1 s bring the rig to the overview pose and
		// move the camera out to local z 82; the right press brings both back.
		s.Press(KeyCode.Mouse0);
		s.Play(1);
		Near(s.overview.transform.position, s.digRig.transform.position);
		Near(new Vector3(30, 90, 0), s.digRig.transform.rotation.eulerAngles);
		Near(new Vector3(0, 0, 82), s.digCamera.transform.localPosition);
		s.Press(KeyCode.Mouse1);
		s.Play(1);
		Near(s.digHome.transform.position, s.digRig.transform.position);
		Near(new Vector3(0, 0, 1), Forward(s.digRig));
		Near(new Vector3(0, 0, 20), s.digCamera.transform.localPosition);
	}

	[Fact]
	public void MouthShowsTheFirstRaisedMarkersTextureAndKeepsItWhenNoneIsRaised()
	{
		// With markers 1 and 4 raised the lower index wins, and lowering both keeps mouth1.
		s.lips.vis[1].localPosition = s.lips.vis[4].localPosition = new Vector3(0, 0.1f, 0);
		s.Play(0.05f);
		Assert.Equal("mouth1", s.mouth.renderer.material.mainTexture.name);
		s.lips.vis[1].localPosition = s.lips.vis[4].localPosition = default;
		s.Play(0.05f);
		Assert.Equal("mouth1", s.mouth.renderer.material.mainTexture.name);
	}
}
