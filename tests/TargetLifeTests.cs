/*
 * Boots the Hunt scene in this process and drives it with host commands and single engine frames
 * to watch target behaviour: standing, wandering near the born point, dying with a short-lived
 * blood effect, and, once alerted, pausing before running off. Round prepares each test and
 * returns the target shown at one born point; Frames steps the engine until a condition holds or a
 * frame limit runs out. Both tests belong to the "engine" collection, so xUnit runs them one at a
 * time with the other tests in that collection.
 */
using System;
using UnityEngine;
using Xunit;
using State = ShootingTarget.TargetState;

/// <summary>The host's Hunt scene run in this process, to watch the targets themselves.</summary>
[Collection ("engine")]
public class TargetLifeTests
{
	static ShootingTarget Round (int point)
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS", Play.Save ());
		Host.Boot ("Hunt");
		// The player reads the task for longer than any target's first stand.
		Host.Run ("wait 17");
		Host.Run ("click StartButton");
		Host.Run ("show");
		return GameManger.getCurLevelData.GetBornPoint (point).showTarget;
	}

	static void Frames (int count, Func<bool> until)
	{
		// The condition is checked before each frame, so no frame is stepped if it already holds,
		// and the loop gives up after count frames even if it never does.
		for (int i = 0; i < count && !until (); i++)
			EngineHost.Frame ();
	}

	[Fact]
	public void TargetsStandWanderNearTheirPointAndStandAgainAndEffectsVanish ()
	{
		ShootingTarget deer = Round (0);
		ShootingTargetAnimation animation = deer.GetComponent<ShootingTargetAnimation> ();
		Vector3 born = deer.transform.position;
		Assert.Equal (State.Standing, deer.state);
		Assert.Contains (animation.animationCom.clip, animation.standingAnimations);

		// Steps at most 600 frames waiting for the deer to start walking.
		Frames (20 * 30, () => deer.state == State.Walk);
		EngineHost.Frame ();
		Assert.Same (animation.walkAnimation, animation.animationCom.clip);
		Frames (3 * 30, () => deer.state == State.Standing);
		EngineHost.Frame ();
		Assert.Equal (State.Standing, deer.state);
		Assert.Contains (animation.animationCom.clip, animation.standingAnimations);
		Vector3 moved = deer.transform.position - born;
		// The deer must have moved, stayed at its starting height, and kept within 4 units of its
		// born point on both x and z.
		Assert.True (moved.magnitude > 0 && Math.Abs (moved.x) <= 4 && Math.Abs (moved.z) <= 4 && moved.y == 0);

		ShootingTarget wolf = GameManger.getCurLevelData.GetBornPoint (1).showTarget;
		// Hitting the wolf's first site should switch it to its death clip and spawn a blood
		// effect that is gone after one wait.
		wolf.sites [0].DoHit (wolf.transform.position);
		Host.Run ("show");
		Assert.Same (wolf.GetComponent<ShootingTargetAnimation> ().deathAnimation, wolf.GetComponent<Animation> ().clip);
		Assert.NotNull (Host.Find ("HitBlood(Clone)"));
		Host.Run ("wait 1");
		Assert.Null (Host.Find ("HitBlood(Clone)"));
	}

	[Fact]
	public void AlertedTargetsStopThenRunToTheirEscapePositionsAndGetAway ()
	{
		ShootingTarget deer = Round (0);
		// The drag and shot should alert the deer, which drops its path and holds still through
		// the following nine-unit wait.
		Host.Run ("drag 100 0 10");
		Host.Run ("click FireButton");
		Assert.Equal (State.Alert, deer.state);
		Assert.False (deer.GetComponent<NavMeshAgent> ().hasPath);
		Vector3 stopped = deer.transform.position;
		Host.Run ("wait 9");
		Assert.Equal (stopped, deer.transform.position);
		Assert.Same (deer.GetComponent<ShootingTargetAnimation> ().alertAnimation, deer.GetComponent<Animation> ().clip);
		Host.Run ("wait 2");
		Assert.Equal (State.RunAway, deer.state);
		Frames (20 * 30, () => deer.state == State.GetAway);
		// Arrival at the escape position is checked as an exact position.
		Assert.Equal (new Vector3 (30, 0, 60), deer.transform.position);
	}
}
