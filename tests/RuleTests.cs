/*
 * Each test plays a sequence from JobTests, then moves objects or changes settings directly to
 * reach one edge case at a time.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static JobTests;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests
{
	[Fact]
	public void StartBarDrainsThreeTimesAsFastAsItFills() {
		var level = Play("30 mouse1", "5");
		// Holding for 30 frames fills half the bar, then 5 frames released drain 3 × 5/60 = 0.25,
		// leaving 0.25; 10 more frames drain it to 0.
		Assert.Equal(0.25f, level.startScreen.progressBar.progress, 2);
		level.Play("10");
		Assert.Equal(0, level.startScreen.progressBar.progress);
	}

	[Fact]
	public void HackBarEmptiesWhenLetGoOrLookingAway() {
		// Two 40-frame holds split by one released frame never reach the 62 frames a hack needs;
		// MouseX=-30 then turns the view 120 degrees in 2 frames.
		var level = Play("61 mouse1", "15 MouseX=3", "40 mouse1", "1", "40 mouse1");
		Assert.False(level.lightBot.isActive);
		level.Play("2 mouse1 MouseX=-30");
		Assert.False(level.hud.activeSelf);
		Assert.Equal(0, level.hackingBar.progress);
		level = Play(toLight.Concat(new[] { "15 MouseX=-3", "40 mouse1", "1", "40 mouse1" }).ToArray());
		Assert.False(level.saw.isActive);
	}

	[Fact]
	public void RobotNeverHacksItsOwnBody() {
		var level = Play("61 mouse1", "15 MouseX=3", "1");
		// With the camera moved 3 behind the flyer, its view ray starts outside the flyer's own
		// box and enters it first.
		level.flying.cam.transform.localPosition = new Vector3(0, 0, -3);
		level.hackingBar.progress = 0.99f;
		level.Play("1 mouse1");
		Assert.False(level.hud.activeSelf);
		Assert.True(level.flying.isActive);
	}

	[Fact]
	public void HeldObjectFollowsAfterControlMovesOn() {
		var level = Play("61 mouse1", "15 MouseX=-3", "1 mouse0", "30 MouseX=3", "62 mouse1");
		Assert.True(level.lightBot.isActive);
		level.flying.transform.position = new Vector3(0, 5, 0);
		level.Play("90");
		// The rock stays 1 below the flyer even after control has passed to the light robot.
		Near(new Vector3(0, 4, 0), level.rock.transform.position);
	}

	[Fact]
	public void ZapReachesOnlyWithinRange() {
		var level = Play(toLight);
		level.lightBot.zapRange = 0.9f;
		level.Play("1 mouse0");
		level.Play("60");
		Assert.True(level.lightBot.zapSound.isPlaying);
		Assert.False(level.door.open);
	}

	[Fact]
	public void SawCutsOnlyACrateWithinFiveUnits() {
		var level = Play(toSaw);
		// Six units in front of the saw robot at z = 8 is out of reach; the renamed crate back in
		// range is not cut either, so the name matters.
		level.crate.transform.position = new Vector3(6, 1, 14);
		level.Play("1 mouse0");
		level.Play("1");
		level.crate.transform.position = new Vector3(6, 1, 11);
		level.crate.name = "Crates";
		level.Play("1 mouse0");
		Assert.True(level.crate);
		Assert.Equal(0, level.saw.particles.emitted);
	}

	[Fact]
	public void BotRockIsSparedByGutterAndLaser() {
		var level = Play("61 mouse1", "6 Vertical=1");
		level.rock.transform.position = new Vector3(0, 1, 6);
		level.Play("1");
		level.rock.transform.position = new Vector3(-8, 0, 0);
		level.Play("1");
		Near(new Vector3(0, 1, 1), level.flying.transform.position);
		// A robot in the beam rewinds every robot, the rock included, to its start.
		level.lightBot.transform.position = new Vector3(0, 1, 6);
		level.Play("1");
		Near(new Vector3(0, 1, 0), level.flying.transform.position);
		Near(new Vector3(-4, 1, 0), level.rock.transform.position);
	}
}
