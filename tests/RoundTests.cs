/*
 * End-to-end checks of a hunting round, run through the built host as the menu tests are. Hunt
 * goes from the start screen, through Go on the level map and Start on the task screen, into the
 * round of the highest open level, then types the given lines. BothTasks is the task label of a
 * level with a deer task and a wolf task. Its "\\n" is a backslash followed by n, matching a label
 * whose line break is printed on one output line.
 */
using System.Linq;
using Xunit;
using static Play;

public class RoundTests
{
	const string BothTasks = "Target:Deer  Count:{0}/1  Head Kill\\nTarget:Wolf  Count:{1}/1  Head Kill";

	/// <summary>From the start screen into the round of the highest open level.</summary>
	static string Hunt (string save, params string[] lines)
	{
		return Run (save, new[] { "click StartButton", "click GoButton", "click StartButton" }.Concat (lines).ToArray ());
	}

	[Fact]
	public void RoundStartShowsTheTaskThenTheHudTargetsAndShooter ()
	{
		// The first show is the task screen, with an award of 100 and no alert bar. The second
		// show is the round, which lists target positions.
		string run = Run (Save (), "click StartButton", "click GoButton", "show", "click StartButton", "show");
		string o = Output (run, "show", 0);
		Assert.Equal ("Target:Deer  Count:0/1  Head Kill", Shown (o, "TaskInfoUI/TaskLabel"));
		Assert.Equal ("100", Shown (o, "AwardLabel"));
		Assert.Null (Shown (o, "AlertBar"));
		o = Output (run, "show");
		Assert.Contains ("Deer:(0.0, 0.0, 20.0)", o);
		Assert.Contains ("Wolf:(7.3, 0.0, 20.8)", o);
		Assert.Null (Shown (o, "AwardLabel"));
		Assert.Equal ("Target:Deer  Count:0/1  Head Kill", Shown (o, "GameUI/TaskLabel"));
	}

	[Fact]
	public void WithNoLevelOrWeaponChosenTheFirstOfEachIsPlayed ()
	{
		// RunScene opens Hunt directly with no level or weapon stored, so the first level is
		// played and the shot sound names Sniper.
		string run = RunScene (Save (), "Hunt", "click StartButton", "show", "click FireButton");
		Assert.Contains ("Deer Head", Shown (Output (run, "show"), "SightLabel"));
		Assert.Contains ("[sound] Sniper Fire", Output (run, "click FireButton"));
	}

	[Fact]
	public void HudShowsTaskSightAndAlertBarThatBlinksWhenFull ()
	{
		// The alert bar fills with round time: 0.50 after 15 seconds and full after 31. When full,
		// its sprite colour no longer has alpha 1.000, which is the blink checked.
		string run = Hunt (Save (), "show", "wait 15", "show", "wait 16", "show");
		Assert.Equal ("Deer Head", Shown (Output (run, "show", 0), "SightLabel"));
		Assert.Equal ("0.00", Shown (Output (run, "show", 0), "slider AlertBar"));
		Assert.Equal ("0.50", Shown (Output (run, "show", 1), "slider AlertBar"));
		string full = Output (run, "show");
		Assert.Contains ("slider UI Root/GameUI/AlertBar (0.0, 330.0, 0.0) 1.00", full);
		Assert.DoesNotContain ("1.000)", Shown (full, "sprite AlertBar"));
	}

	[Fact]
	public void FireCountsALiveSiteOnceAndNothingAtADeadTargetThenWinsAcrossGroups ()
	{
		// "1 Open" makes the deer-and-wolf level the highest open one, so the round has both
		// tasks.
		string save = Save ("1 Open");
		string run = Hunt (save, "click FireButton", "click FireButton", "show",
			"wait 2", "drag 0 -10 20", "click FireButton", "show",
			"wait 2", "drag 0 -10 20", "drag 10 0 20", "show", "click FireButton", "wait 3", "show", "click ContinueButton", "show");
		// first holds everything before the first show, where a second fire click gives no second
		// shot sound.
		string first = run.Substring (0, run.IndexOf ("> show"));
		Assert.Equal (1, Count (first, "[sound] Sniper Fire"));
		Assert.Contains ("Hit:Head", first);
		Assert.Contains ("[sound] Deer Death", first);
		Assert.Equal (string.Format (BothTasks, 1, 0), Shown (Output (run, "show", 0), "TaskLabel"));

		// Firing at the dead deer still sounds the shot but prints no hit and leaves the counts at
		// 1 and 0.
		Assert.Contains ("[sound] Sniper Fire", Output (run, "click FireButton", 2));
		Assert.DoesNotContain ("GameManger Hit!", Output (run, "click FireButton", 2));
		Assert.Equal (string.Format (BothTasks, 1, 0), Shown (Output (run, "show", 1), "TaskLabel"));

		Assert.Equal ("Wolf Head", Shown (Output (run, "show", 2), "SightLabel"));
		string win = Output (run, "show", 3);
		Assert.Equal ("You Win", Shown (win, "TipLabel"));
		Assert.StartsWith ("Head Kill:2", Shown (win, "HitInfo"));
		Assert.Equal ("Next", Shown (win, "ContinueLabel"));
		// Next leads to Snow's first level, with a deer task and an award of 200, and the map now
		// centres on Snow.
		Assert.Equal ("Target:Deer  Count:0/1  Head Kill", Shown (Output (run, "show"), "TaskInfoUI/TaskLabel"));
		Assert.Equal ("200", Shown (Output (run, "show"), "AwardLabel"));
		Assert.Equal ("[Snow]", Shown (Run (save, "click StartButton", "show"), "GroupName"));
	}

	[Fact]
	public void AMissCountsNothingButSoundsTheAlarm ()
	{
		// Dragging away from the targets clears the sight. The shot starts the looping alarm music
		// and counts no kill.
		string run = Hunt (Save (), "drag 100 0 10", "show", "click FireButton", "click PauseButton", "show");
		Assert.Null (Shown (Output (run, "show", 0), "SightLabel"));
		Assert.Contains ("[sound] Soundtrack_Nebula One (loop)", Output (run, "click FireButton"));
		Assert.DoesNotContain ("GameManger Hit!", run);
		Assert.StartsWith ("Head Kill:0", Shown (Output (run, "show"), "HitInfo"));
	}

	[Fact]
	public void ZoomTogglesThePoseSlowsTheDragAndDropsAfterAShot ()
	{
		// While zoomed, a drag of 10 0 20 leaves the sight empty, but 10 0 47 reaches the wolf.
		// The second zoom click prints Zoom From, and the shot prints it again within a second.
		string run = Hunt (Save (), "click ZoomButton", "drag 10 0 20", "show", "drag 10 0 47", "show", "click ZoomButton", "click ZoomButton", "wait 1", "click FireButton", "wait 1");
		Assert.Contains ("[sound] Zoom", Output (run, "click ZoomButton", 0));
		Assert.Null (Shown (Output (run, "show", 0), "SightLabel"));
		Assert.Equal ("Wolf Head", Shown (Output (run, "show", 1), "SightLabel"));
		Assert.Contains ("Zoom From", Output (run, "click ZoomButton", 1));
		Assert.Contains ("[sound] Zoom", Output (run, "click ZoomButton", 1));
		Assert.Contains ("Zoom From", Output (run, "wait 1"));
	}

	[Fact]
	public void HoldingAMoveButtonWalksWithFootstepsUntilReleased ()
	{
		string run = Hunt (Save (), "show", "hold LeftButton", "wait 1", "release LeftButton", "wait 2", "show");
		// At least two footsteps sound while the button is held and none after release. The walk
		// also takes the sight off the deer.
		Assert.True (Count (Output (run, "hold LeftButton") + Output (run, "wait 1"), "[sound] Footstep") >= 2);
		Assert.Equal (0, Count (Output (run, "wait 2"), "[sound] Footstep"));
		Assert.Null (Shown (Output (run, "show"), "SightLabel"));
	}

	[Fact]
	public void AShotAlertsTheTargetsWhichEscapeAndTheRoundIsLost ()
	{
		// After the alerting shot, the task is still unmet 9 seconds on. Ten more seconds end the
		// round lost, with an interstitial ad, and Restart reopens the same task.
		string run = Hunt (Save (), "drag 100 0 10", "click FireButton", "wait 9", "show", "wait 10", "show", "click ContinueButton", "show");
		Assert.Equal ("Target:Deer  Count:0/1  Head Kill", Shown (Output (run, "show", 0), "TaskLabel"));
		string lost = Output (run, "show", 1);
		Assert.Equal ("You Lose", Shown (lost, "TipLabel"));
		Assert.Equal ("Restart", Shown (lost, "ContinueLabel"));
		Assert.Contains ("[ad] ShowInterstitialAd", Output (run, "wait 10"));
		Assert.Equal ("Target:Deer  Count:0/1  Head Kill", Shown (Output (run, "show"), "TaskInfoUI/TaskLabel"));
	}

	[Fact]
	public void TheTimeLimitAlertsTooAndBackOpensSelectLevel ()
	{
		// The alarm starts between 29 and 31 seconds, and the loss follows within 20 more.
		string run = Hunt (Save (), "wait 29", "wait 2", "wait 20", "click BackButton", "show");
		Assert.DoesNotContain ("Soundtrack_Nebula One", Output (run, "wait 29"));
		Assert.Contains ("[sound] Soundtrack_Nebula One (loop)", Output (run, "wait 2"));
		Assert.Contains ("Is Win:False", Output (run, "wait 20"));
		Assert.Contains ("scene SelectLevel", Output (run, "show"));
	}

	[Fact]
	public void WinAddsTheAwardUnlocksTheNextLevelAndPlaysIt ()
	{
		string save = Save ();
		// The win pays the 100 award. A new run on the same save file shows the gold kept and
		// Level2 opened.
		string run = Hunt (save, "click FireButton", "wait 1", "show", "wait 2", "show", "click ContinueButton", "show");
		string fire = Output (run, "click FireButton") + Output (run, "wait 1");
		Assert.Contains ("[sound] GORE Splat Hit Bubbles (mono)", fire);
		Assert.Contains ("[sound] Deer Death", fire);
		Assert.Null (Shown (Output (run, "show", 0), "TipLabel"));
		string win = Output (run, "show", 1);
		Assert.Equal ("You Win", Shown (win, "TipLabel"));
		Assert.Equal ("100", Shown (win, "GoldLabel"));
		Assert.Contains ("[ad] ShowInterstitialAd", run);
		Assert.Equal (string.Format (BothTasks, 0, 0), Shown (Output (run, "show"), "TaskInfoUI/TaskLabel"));

		string again = Output (Run (save, "click StartButton", "show"), "show");
		Assert.Equal ("100", Shown (again, "PlayerGold"));
		Assert.Equal ("Level2", Shown (again, "Page1/Level2/Label"));
	}

	[Fact]
	public void AfterTheLastLevelContinueReadsBack ()
	{
		// "100 Open" makes Snow's first level the highest open one. As it is the last level,
		// Continue reads Back and returns to the map.
		string run = Hunt (Save ("100 Open"), "click FireButton", "wait 3", "show", "click ContinueButton", "show");
		Assert.Equal ("Back", Shown (Output (run, "show", 0), "ContinueLabel"));
		Assert.Contains ("scene SelectLevel", Output (run, "show"));
	}

	[Fact]
	public void PauseStopsTimeAndPlayResumes ()
	{
		// The 10 seconds waited while paused do not count. After resuming, the bar reads 0.10,
		// which is 3 seconds of the 30 that fill it.
		string run = Hunt (Save (), "wait 3", "click PauseButton", "wait 10", "show", "click ContinueButton", "show");
		string paused = Output (run, "show", 0);
		Assert.Equal ("Game Pause", Shown (paused, "TipLabel"));
		Assert.Equal ("Play", Shown (paused, "ContinueLabel"));
		Assert.Equal ("0", Shown (paused, "GoldLabel"));
		Assert.StartsWith ("Head Kill:0", Shown (paused, "HitInfo"));
		Assert.Null (Shown (paused, "AlertBar"));
		string resumed = Output (run, "show");
		Assert.Equal ("0.10", Shown (resumed, "slider AlertBar"));
		Assert.Null (Shown (resumed, "TipLabel"));
	}

	[Fact]
	public void TheBannerIsHiddenInTheRoundAndTheBarStaysDown ()
	{
		string run = Run (Save (), "click StartButton", "click GoButton", "click StartButton", "show");
		// The task screen shows the banner and starting the round hides it, while the round's bar
		// stays at -300.
		Assert.Contains ("[ad] banner Show\n[ad] banner Hide", Output (run, "click StartButton", 1));
		Assert.Equal ("(0.0, -300.0, 0.0)", Position (Output (run, "show"), "ButtonBar"));
	}
}
