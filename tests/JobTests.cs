/*
 * Each test builds a fresh Level, whose constructor calls Engine.Clear, so time, input and the
 * scene start from zero, then feeds input lines through Level.Play and checks fields of the
 * level's objects. The shared sequences chain the hacks: 61 frames holding mouse1 pass the start
 * screen, 15 frames at MouseX=3 turn the view 90 degrees right (3 × 2 degrees a frame), and 62
 * frames holding mouse1 hack the robot in view, going from flying to light, saw and Mainframe.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in keeps the scene, Time and Input in static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job that the game offers, played on the example's level with input lines as the player types them.
/// </summary>
public class JobTests
{
	internal static readonly string[] toLight = { "61 mouse1", "15 MouseX=3", "62 mouse1" };
	/// <summary>
	/// Turning back 90 degrees from the light robot, which faces +x from (6, 0), points it along +z
	/// at the saw robot at (6, 8).
	/// </summary>
	internal static readonly string[] toSaw = toLight.Concat(new[] { "15 MouseX=-3", "62 mouse1" }).ToArray();
	internal static readonly string[] toMainframe = toSaw.Concat(new[] { "15 MouseX=3", "62 mouse1" }).ToArray();

	internal static Level Play(params string[] lines) {
		var level = new Level();
		foreach (var line in lines) level.Play(line);
		return level;
	}

	internal static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.05f, $"{actual}, not {expected}");

	[Fact]
	public void StartScreenHacksTheFirstRobot() {
		var level = Play("55 mouse1");
		Assert.True(level.startScreen);
		level.Play("7 mouse1");
		Assert.False(level.startScreen);
		Assert.True(level.flying.isActive && level.flying.cam.activeSelf && level.flying.music.isPlaying);
	}

	[Fact]
	public void HackMovesControlToTheRobotInView() {
		var level = Play("61 mouse1", "15 MouseX=3", "30 mouse1");
		Assert.True(level.hud.activeSelf);
		Assert.False(level.lightBot.isActive);
		level.Play("32 mouse1");
		Assert.True(level.lightBot.isActive && level.lightBot.cam.activeSelf && level.lightBot.fpsController.enabled && level.lightBot.music.isPlaying);
		Assert.False(level.flying.isActive || level.flying.cam.activeSelf || level.flying.music.isPlaying);
	}

	[Fact]
	public void FlyingMovesAlongForwardAndTurnsWithTheMouse() {
		var level = Play("61 mouse1", "30 Vertical=1");
		Near(new Vector3(0, 1, 5), level.flying.transform.position);
		// A kinematic body is not moved by Engine.Frame, so the flyer stays put while the velocity
		// set next shows whether turning rotates it.
		level.flying.myRigidbody.isKinematic = true;
		level.flying.myRigidbody.velocity = new Vector3(0, 0, 1);
		level.Play("15 MouseX=3");
		Assert.Equal(90, level.flying.transform.eulerAngles.y, 1);
		Near(new Vector3(1, 0, 0), level.flying.cam.transform.forward);
		Near(new Vector3(1, 0, 0), level.flying.myRigidbody.velocity);
		// With timeScale 0, deltaTime is 0, so the unchanged yaw shows that turning is scaled by
		// deltaTime; Engine.Clear sets timeScale back to 1 for the next test.
		Time.timeScale = 0;
		level.Play("15 MouseX=3");
		Assert.Equal(90, level.flying.transform.eulerAngles.y, 1);
	}

	[Fact]
	public void ClickGrabsCarriesAndDrops() {
		// Turning left points the flyer at the BotRock at (-4, 1, 0); the 60 empty frames carry it
		// with nothing held.
		var level = Play("61 mouse1", "15 MouseX=-3", "1 mouse0", "60");
		var rock = level.rock.GetComponent<Rigidbody>();
		Assert.True(rock.isKinematic);
		Near(new Vector3(0, 0, 0), rock.transform.position);
		Assert.All(level.flying.lines, l => Near(rock.transform.position, l.points[1]));
		level.Play("1 mouse0");
		Assert.False(level.flying.grabbed || rock.isKinematic);
		// One frame after the drop, each beam collapses to its own start point.
		level.Play("1");
		Assert.All(level.flying.lines, l => Near(l.points[0], l.points[1]));
	}

	[Fact]
	public void ZapOpensTheDoorAndRemovesTheGrate() {
		var level = Play(toLight.Append("1 mouse0").ToArray());
		Assert.True(level.lightBot.zapSound.isPlaying && level.lightBot.zapper.enableEmission);
		Assert.True(level.door.GetComponent<AudioSource>().isPlaying);
		level.Play("40");
		Assert.True(level.lightBot.zapper.enableEmission);
		level.Play("60");
		Assert.False(level.lightBot.zapper.enableEmission);
		// After 100 frames each door half has slid out to about 4.5 from the middle, and 150
		// frames after Close the right half is back near 0.5.
		Assert.InRange(level.door.leftDoor.localPosition.z, -4.6f, -4.3f);
		Assert.InRange(level.door.rightDoor.localPosition.z, 4.3f, 4.6f);
		level.door.Close();
		level.Play("150");
		Assert.InRange(level.door.rightDoor.localPosition.z, 0.5f, 0.6f);
		level.Play("15 MouseX=3");
		level.Play("1 mouse0");
		Assert.False(level.grate);
	}

	[Fact]
	public void SawCutsTheCrateAndSpinsItsBlades() {
		var level = Play(toSaw.Append("1 mouse0").ToArray());
		Assert.False(level.crate);
		Assert.Equal(30, level.saw.particles.emitted);
		Assert.True(level.saw.sawSound.isPlaying && level.saw.crateSound.isPlaying);
		level.Play("30");
		Assert.InRange(level.saw.blade1.localEulerAngles.y, 75, 105);
		Assert.Equal(level.saw.blade1.localEulerAngles.y, level.saw.blade2.localEulerAngles.y);
		level.Play("40");
		float stopped = level.saw.blade1.localEulerAngles.y;
		level.Play("30");
		Assert.Equal(stopped, level.saw.blade1.localEulerAngles.y);
	}

	[Fact]
	public void GateSavesAndTheRKeyRewinds() {
		var level = Play("61 mouse1", "20 Vertical=1");
		Assert.False(level.gate);
		var saved = level.checkPoints.savedSpots[0];
		// The gate spans z 2.5 to 3.5 and the flyer's unit box reaches z + 0.5, so the first frame
		// of overlap comes just past z = 2.
		Assert.InRange(saved.z, 2, 2.5f);
		level.Play("10 Vertical=1");
		level.Play("1 R");
		Near(saved, level.flying.transform.position);
	}

	[Fact]
	public void GutterRewinds() {
		var level = Play("61 mouse1", "15 MouseX=-3", "40 Vertical=1");
		level.Play("10 MouseY=-3");
		level.Play("20 Vertical=1");
		Assert.Equal(0, level.flying.transform.eulerAngles.y);
		Assert.InRange(level.flying.transform.position.x, -0.1f, 0.1f);
	}

	[Fact]
	public void LaserBeamEndsWhereItHitsAndKills() {
		var level = Play("61 mouse1");
		// The laser at (3, 1, 6) turned 270 degrees points along -x, and the wall's box spans x
		// -3.5 to -2.5, so the ray enters it at x = -2.5.
		Near(new Vector3(-2.5f, 1, 6), level.laser.line.points[1]);
		Near(new Vector3(-2.5f, 1, 6), level.laser.particles.position);
		level.Play("40 Vertical=1");
		Assert.InRange(level.flying.transform.position.z, 2, 4);
	}

	[Fact]
	public void MainframeEndsTheGame() {
		var level = Play(toMainframe);
		var mainframe = level.mainframe;
		Assert.True(mainframe.isActive && mainframe.cam.activeSelf && mainframe.music.isPlaying && mainframe.message.activeSelf && mainframe.happy.activeSelf);
		Assert.False(mainframe.sad.activeSelf || level.saw.isActive);
		level.Play("70 mouse1");
		Assert.True(mainframe.isActive);
		Assert.False(level.saw.isActive);
	}

	[Fact]
	public void DriveSoundPitchFollowsSpeed() {
		var level = Play(toLight);
		var drive = level.lightBot.GetComponent<DriveSound>();
		drive.multiplier = 2;
		level.Play("10 Vertical=1");
		Assert.Equal(8, drive.sound.pitch, 3);
	}

	[Fact]
	public void PropellerSpinsOnceASecond() {
		var level = Play("30");
		var propeller = Engine.objects.Find(g => g.name == "Propeller").transform;
		// 30 frames are half a second, which at one turn a second is 180 degrees.
		Assert.Equal(180, propeller.localEulerAngles.y, 1);
	}

	[Fact]
	public void LightBlinksEveryQuarterSecond() {
		var level = Play("20");
		// 20 frames (about 0.33 s) fall in the light's second quarter second, when it is off; 35
		// frames (about 0.58 s) fall in its third, when it is on.
		Assert.False(level.lamp.enabled);
		level.Play("15");
		Assert.True(level.lamp.enabled);
	}
}
