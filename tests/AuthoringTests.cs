/*
 * In-process xUnit checks of the game's level, task, shop and save classes, built from bare
 * GameObjects on the stub engine. The constructor points PlayerPrefs at a fresh temporary file and
 * then clears it. The clear matters because PlayerPrefs caches its entries in a static dictionary
 * after the first read, so a new path alone would still show the last test's values. The engine
 * collection stops these tests from running in parallel with each other, since they share that
 * static state.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The rules that the authoring calls' comments state.</summary>
[Collection ("engine")]
public class AuthoringTests
{
	public AuthoringTests ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS", Play.Save ());
		PlayerPrefs.DeleteAll ();
	}

	static T Make<T> (string name) where T : Component
	{
		return new GameObject (name).AddComponent<T> ();
	}

	[Fact]
	public void LevelsRunThroughTheirGroupThenTheNextGroupAndEndAfterTheLast ()
	{
		GameLevelPool pool = Make<GameLevelPool> ("Pool");
		for (int g = 0; g < 2; g++) {
			pool.AddGroup ();
			Assert.Equal (0, pool.GetGroup (g).groupID);
			Assert.Null (pool.GetGroup (g).inPool);
			pool.GetGroup (g).groupID = g;
			pool.GetGroup (g).inPool = pool;
			// Group 0 gets two levels and group 1 gets one. Each level is added twice, and a
			// levelCount of 2 shows that the repeat is dropped.
			for (int l = 0; l < 2 - g; l++) {
				GameLevelData level = Make<GameLevelData> ("Level");
				level.inGroup = pool.GetGroup (g);
				level.levelID = l;
				pool.GetGroup (g).AddLevel (level);
				pool.GetGroup (g).AddLevel (level);
			}
		}
		GameLevelData first = pool.GetGroup (0).GetLevel (0), last = pool.GetGroup (1).GetLevel (0);
		Assert.Equal (2, pool.GetGroup (0).levelCount);
		// nextLevel steps through the group and then on to the next group's first level. The last
		// level of the last group has none.
		Assert.Same (pool.GetGroup (0).GetLevel (1), first.nextLevel);
		Assert.Same (last, first.nextLevel.nextLevel);
		Assert.Null (last.nextLevel);
		Assert.Null (pool.GetGroup (2));
		Assert.Null (pool.GetGroup (0).GetLevel (2));
	}

	[Fact]
	public void BornPointsAndTasksFollowTheirRules ()
	{
		GameLevelData level = Make<GameLevelData> ("Level");
		ShootingTarget deer = Make<ShootingTarget> ("Deer"), wolf = Make<ShootingTarget> ("Wolf");
		GameObject first = level.AddBornPoint (), second = level.AddBornPoint ();
		Assert.Equal ("BornPoint0", first.name);
		Assert.Equal ("BornPoint1", second.name);
		ShootingTargetBornPoint point = first.GetComponent<ShootingTargetBornPoint> ();
		point.AddTarget (deer);
		point.AddTarget (wolf);
		// A born point holds one target, so the wolf added after the deer is not kept.
		Assert.Equal (1, point.targetCount);
		second.GetComponent<ShootingTargetBornPoint> ().AddTarget (Make<ShootingTarget> ("Deer"));
		// The second point's deer is a separate object with the same name, yet it counts with deer
		// for a total of 2.
		Assert.True (level.HaveTargetInLevel (deer, 2));
		Assert.False (level.HaveTargetInLevel (deer, 3));
		Assert.False (level.HaveTargetInLevel (wolf));
		level.DeleteBornPoint (point);
		Assert.True (first == null);
		// New points are named from the current count, so after the delete BornPoint1 is given
		// again beside the existing one.
		Assert.Equal ("BornPoint1", level.AddBornPoint ().name);

		GameTaskObject task = level.AddTask (deer);
		Assert.Same (deer, level.GetTask (0).target);
		Assert.Null (level.GetTask (1));
		level.RemoveTask (task);
		Assert.Equal (0, level.taskCount);

		level.Init ();
		Transform pose = level.shooterTran;
		// Calling Init twice and then SetShooterPoint reuses one shooter transform, which stays a
		// child of the level.
		level.Init ();
		Assert.Same (pose, level.shooterTran);
		level.SetShooterPoint (Make<Transform> ("Aim").transform);
		Assert.Same (pose, level.shooterTran);
		Assert.Same (level.transform, pose.parent);
	}

	[Fact]
	public void AllTargetsDeadOrGoneOnlyWhenNoShownTargetRemains ()
	{
		GameLevelData level = Make<GameLevelData> ("Level");
		// True with no points and with a point that shows nothing. Only a shown target that is
		// neither GetAway nor Death makes it false.
		Assert.True (level.allTargetDeathOrGetAway);
		ShootingTargetBornPoint point = level.AddBornPoint ().GetComponent<ShootingTargetBornPoint> ();
		Assert.True (level.allTargetDeathOrGetAway);
		point.showTarget = Make<ShootingTarget> ("Deer");
		Assert.False (level.allTargetDeathOrGetAway);
		point.showTarget.state = ShootingTarget.TargetState.GetAway;
		Assert.True (level.allTargetDeathOrGetAway);
		point.showTarget.state = ShootingTarget.TargetState.Death;
		Assert.True (level.allTargetDeathOrGetAway);
	}

	[Fact]
	public void OpenLevelSavesUnderGroupTimesHundredPlusLevelAndLoadingOnlyOpens ()
	{
		GameLeveGroup group = new GameLeveGroup { groupID = 2 };
		GameLevelData level = Make<GameLevelData> ("Level"), copy = Make<GameLevelData> ("Copy"), other = Make<GameLevelData> ("Other");
		level.inGroup = copy.inGroup = other.inGroup = group;
		level.levelID = copy.levelID = 5;
		other.levelID = 6;
		// The key is groupID * 100 + levelID, so group 2, level 5 gives "205".
		level.OpenLevel ();
		Assert.Equal ("Open", PlayerPrefs.GetString ("205"));
		copy.LoadOpenInfo ();
		Assert.True (copy.isOpen);
		// LoadOpenInfo sets isOpen from a saved entry but never clears it: level 6 has no entry,
		// so it stays false, or stays true once set.
		other.LoadOpenInfo ();
		Assert.False (other.isOpen);
		other.isOpen = true;
		other.LoadOpenInfo ();
		Assert.True (other.isOpen);
	}

	[Fact]
	public void GoldNeverFallsBelowZeroAndPurchasesAreSavedFlagsThatLoadOnlySets ()
	{
		PlayerData.playerGold = 50;
		// Gold is clamped at zero, so 50 - 80 gives 0, not -30.
		PlayerData.playerGold -= 80;
		Assert.Equal (0, PlayerData.playerGold);
		PlayerData.playerGold = 30;
		PlayerData.Save ();
		PlayerData.playerGold = 5;
		PlayerData.Load ();
		Assert.Equal (30, PlayerData.playerGold);

		WeaponData bought = new WeaponData { weaponName = "Rifle" }, same = new WeaponData { weaponName = "Rifle" };
		// ToBuy saves the purchase under the weapon name without setting isBuy here. Another
		// WeaponData named Rifle reads it back on Load.
		bought.ToBuy ();
		Assert.False (bought.isBuy);
		same.Load ();
		Assert.True (same.isBuy);
		WeaponData given = new WeaponData { weaponName = "Gift", isBuy = true };
		given.Load ();
		Assert.True (given.isBuy);
	}

	[Fact]
	public void ListsSkipRepeatsButReplaceKeepsThem ()
	{
		WeaponList weapons = Make<WeaponList> ("Weapons");
		WeaponData rifle = new WeaponData ();
		weapons.AddWeapon (rifle);
		// Adding the same object twice keeps one copy, while Replace takes the list as given,
		// duplicates included.
		weapons.AddWeapon (rifle);
		Assert.Equal (1, weapons.weaponCount);
		Assert.Null (weapons.GetWeapon (1));

		ShootingTargetList targets = Make<ShootingTargetList> ("Targets");
		ShootingTarget deer = Make<ShootingTarget> ("Deer");
		targets.Add (deer);
		targets.Add (deer);
		Assert.Equal (1, targets.Count);
		targets.Replace (new System.Collections.Generic.List<ShootingTarget> { deer, deer });
		Assert.Equal (2, targets.Count);
		Assert.Null (targets.GetData (2));
	}

	[Fact]
	public void RandomPositionsStayWithinHalfTheRangeAndTakeTheTerrainHeight ()
	{
		for (int i = 0; i < 200; i++) {
			// With ranges 4, 2 and 0, each axis varies by at most half its range: x in 8..12, y in
			// -1..1, and z stays at 5.
			Vector3 p = GameTool.GetRandomInRangePosition (new Vector3 (10, 0, 5), 4, 2, 0);
			Assert.InRange (p.x, 8, 12);
			Assert.InRange (p.y, -1, 1);
			Assert.Equal (5, p.z);
		}
		Terrain ground = Make<Terrain> ("Ground");
		ground.transform.position = new Vector3 (0, 3, 0);
		Vector3 q = GameTool.GetRangeRandomPositionInTerrainHight (new Vector3 (0, 10, 0), 4);
		// The terrain is destroyed before the asserts, so a failure leaves no active terrain for
		// later tests that look one up.
		UnityEngine.Object.DestroyImmediate (ground.gameObject);
		Assert.Equal (3, q.y);
		Assert.InRange (q.x, -2, 2);
	}
}
