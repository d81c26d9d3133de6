// Stands in for the game's scene and prefab files, which are not written: the scenes and assets that the scripts
// expect, built in code with the game's own authoring calls wherever it has one. Art and sounds are blank.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game's assets and scenes in code from a few helpers. Register must run before any
/// scene loads, because the scenes read these assets back through Resources.Load.
/// </summary>
public static class Content
{
	/// <summary>
	/// A cache of clips by name, so each name gets one clip and is registered only once, however
	/// often Clip is asked for it.
	/// </summary>
	static readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip> ();

	/// <summary>A blank one-second clip, also in Resources under its name.</summary>
	static AudioClip Clip (string name)
	{
		if (!clips.ContainsKey (name)) {
			// The clip has 44100 samples, one channel and a rate of 44100 Hz, so it lasts one
			// second.
			clips [name] = AudioClip.Create (name, 44100, 1, 44100, false);
			// Registered under the bare name, so a Resources lookup of that exact name finds this
			// clip.
			EngineHost.RegisterResource (name, clips [name]);
		}
		return clips [name];
	}

	/// <summary>
	/// The position is local to the parent. With a null parent it is a world position.
	/// </summary>
	static GameObject Make (string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject (name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3 (x, y, z);
		return go;
	}

	static T Add<T> (string name, Transform parent, float x, float y) where T : Component
	{
		// New components always start at z = 0, the plane the UI layout below uses.
		return Make (name, parent, x, y, 0).AddComponent<T> ();
	}

	static UILabel Label (string name, Transform parent, float x, float y, string text)
	{
		UILabel label = Add<UILabel> (name, parent, x, y);
		label.text = text;
		return label;
	}

	static UIEventListener Button (string name, Transform parent, float x, float y, string labelName, string caption)
	{
		UIEventListener button = Add<UIEventListener> (name, parent, x, y);
		Label (labelName, button.transform, 0, 0, caption);
		return button;
	}

	static T Tween<T> (GameObject go, float duration) where T : UITweener
	{
		T tween = go.AddComponent<T> ();
		tween.duration = duration;
		// Disabled so that Update does not start the tween right away. With from and to still
		// zero, it would pull the object to the origin before ResetToPlay turns it on.
		tween.enabled = false;
		return tween;
	}

	public static void Register ()
	{
		// Only the asset builds below run with assetMode set. It is cleared before the scenes are
		// registered.
		EngineHost.assetMode = true;
		// These names must match the names later passed to Resources lookups character for
		// character, including their spelling.
		foreach (string sound in new[] { "GameMusice", "UI Button Click", "UI Level Button", "Soundtrack_Nebula One", "GORE Splat Hit Bubbles (mono)" })
			Clip (sound);
		GameObject blood = new GameObject ("HitBlood");
		blood.AddComponent<AutoHideObject> ().time = 1;
		EngineHost.RegisterResource ("Effects/HitBlood", blood);
		EngineHost.RegisterResource ("Shooter", Shooter ());
		EngineHost.RegisterResource ("WeaponList", Weapons ().gameObject);
		EngineHost.RegisterResource ("GameLevelPool", Levels ().gameObject);
		EngineHost.assetMode = false;

		// Each scene is stored as a method that builds its objects; Init holds only the InitGame
		// object.
		EngineHost.RegisterScene ("Init", () => new GameObject ("InitGame").AddComponent<InitGame> ());
		EngineHost.RegisterScene ("Start", StartScene);
		EngineHost.RegisterScene ("SelectLevel", SelectLevelScene);
		EngineHost.RegisterScene ("Hunt", HuntScene);
	}

	#region Assets
	static GameObject Shooter ()
	{
		GameObject shooter = new GameObject ("Shooter");
		shooter.AddComponent<ShooterController> ();
		ShooterSound sound = shooter.AddComponent<ShooterSound> ();
		sound.defualtFootstep01 = Clip ("Footstep01");
		sound.defualtFootsetp02 = Clip ("Footstep02");
		// The camera sits 1.6 units above the shooter's root. The weapon camera is its child at
		// zero offset, so it follows every turn of the view.
		GameObject view = Make ("ShooterCamera", shooter.transform, 0, 1.6f, 0);
		view.AddComponent<ShooterCamera> ();
		Tween<TweenRotation> (view, 0.2f);
		Make ("WeaponCamera", view.transform, 0, 0, 0).AddComponent<ShooterWeaponCamera> ();
		return shooter;
	}

	static WeaponList Weapons ()
	{
		WeaponList list = new GameObject ("WeaponList").AddComponent<WeaponList> ();
		// Sniper is owned from the start and has no price. Hunter costs 200 gold and fires every 1
		// s against Sniper's 1.5 s.
		list.AddWeapon (new WeaponData { weaponName = "Sniper", isBuy = true, shooterWeapon = Weapon ("Sniper", 1.5f), weaponModel = new GameObject ("SniperModel") });
		list.AddWeapon (new WeaponData { weaponName = "Hunter", weaponPrice = 200, shooterWeapon = Weapon ("Hunter", 1), weaponModel = new GameObject ("HunterModel") });
		return list;
	}

	static GameObject Weapon (string name, float fireInterval)
	{
		GameObject go = new GameObject (name);
		ShooterWeapon weapon = go.AddComponent<ShooterWeapon> ();
		go.AddComponent<AudioSource> ();
		Tween<TweenPosition> (go, 0.3f);
		Tween<TweenRotation> (go, 0.3f);
		weapon.stooterWeaponAnimator = go.AddComponent<Animation> ();
		// Each clip is blank but added under its name, so playing a clip by any of these names
		// finds one.
		foreach (string clip in new[] { "Idle", "Move", "Zoom Idle", "Zoom Move", "Zoom To", "Zoom From", "Fire", "Reload" })
			weapon.stooterWeaponAnimator.AddClip (new AnimationClip (), clip);
		weapon.fireInterval = fireInterval;
		// Sound names come from the weapon name; for example, "Sniper" gives "Sniper Fire" and
		// "Sniper Reload".
		weapon.fireSound = Clip (name + " Fire");
		weapon.reloadSound = Clip (name + " Reload");
		weapon.zoomSound = Clip ("Zoom");
		weapon.muzzle = Make ("Muzzle", go.transform, 0, 0, 1);
		weapon.muzzleFlash = new GameObject ("MuzzleFlash");
		weapon.muzzleFlash.AddComponent<vp_MuzzleFlash> ();
		weapon.bullet = new GameObject ("Bullet");
		weapon.bullet.AddComponent<ShooterWeaponBullet> ();
		Tween<TweenPosition> (weapon.bullet, 0.5f);
		// The weapon is moved into each pose just before its matching Set call. The default pose
		// is set last, so the object ends at (0.3, -0.3, 0.5).
		go.transform.localPosition = new Vector3 (0, -0.2f, 0.4f);
		weapon.SetZoomTran ();
		go.transform.localPosition = new Vector3 (0.3f, -0.3f, 0.5f);
		weapon.SetDefaultTran ();
		return go;
	}

	static AnimationClip Motion (Animation animation, string name)
	{
		// Returns the same clip it adds, so a field and the Animation share one object under that
		// name.
		AnimationClip clip = new AnimationClip ();
		animation.AddClip (clip, name);
		return clip;
	}

	/// <summary>Facing +z: the head in front, the body behind, each site a sphere.</summary>
	static ShootingTarget Target (string name, ShootingTarget.TargetType type)
	{
		GameObject go = new GameObject (name);
		ShootingTargetAnimation animation = go.AddComponent<ShootingTargetAnimation> ();
		go.AddComponent<ShootingTargetController> ();
		go.AddComponent<AudioSource> ();
		// ShootingTarget is fetched, not added. One of the components added above must bring it,
		// or target is null and the next line throws.
		ShootingTarget target = go.GetComponent<ShootingTarget> ();
		target.type = type;
		target.deathSound = Clip (name + " Death");
		Animation clips = animation.animationCom = go.AddComponent<Animation> ();
		animation.standingAnimations = new[] { Motion (clips, "Idle"), Motion (clips, "Eat") };
		animation.walkAnimation = Motion (clips, "Walk");
		animation.runAwayAnimation = Motion (clips, "Run");
		animation.alertAnimation = Motion (clips, "Alert");
		animation.attackAnimation = new[] { Motion (clips, "Attack") };
		animation.hitAnimation = Motion (clips, "Hit");
		animation.deathAnimation = Motion (clips, "Death");
		// Head, Lung, Heart, Body, Neck: centre and radius.
		float[,] sites = { { 1.6f, 0.8f, 0.2f }, { 1.1f, 0.25f, 0.12f }, { 0.85f, 0.25f, 0.12f }, { 1, -0.4f, 0.35f }, { 1.3f, 0.55f, 0.12f } };
		target.sites = new ShootingSite[5];
		for (int i = 0; i < 5; i++) {
			// The row index is cast to the enum, so the rows must follow the enum's order. Each
			// site object is named after its enum value.
			ShootingSite.SiteType siteType = (ShootingSite.SiteType)i;
			GameObject site = Make (siteType.ToString (), go.transform, 0, sites [i, 0], sites [i, 1]);
			site.tag = "ShootingSite";
			site.AddComponent<SphereCollider> ().radius = sites [i, 2];
			target.sites [i] = site.AddComponent<ShootingSite> ();
			target.sites [i].type = siteType;
		}
		return target;
	}

	static void BornPoint (GameLevelData level, ShootingTarget target, Vector3 position, params Vector3[] runAway)
	{
		// The point is already in the level's list when the lines below run.
		GameObject point = level.AddBornPoint ();
		point.transform.position = position;
		// Turned 180 degrees, the point faces −z, back toward a shooter at the origin.
		point.transform.eulerAngles = new Vector3 (0, 180, 0);
		ShootingTargetBornPoint bornPoint = point.GetComponent<ShootingTargetBornPoint> ();
		// After AddBornPoint the count includes the new point, so the id is its index; the first
		// point gets 0.
		bornPoint.id = level.pointCount - 1;
		bornPoint.AddTarget (target);
		bornPoint.runAwayPositions.AddRange (runAway);
	}

	/// <summary>
	/// The shooter stands at the origin facing +z. The deer's head lies straight ahead; the wolf's head 20
	/// degrees to the right at the same height. Each task is a target, a site and a count.
	/// </summary>
	static void Level (GameLeveGroup group, ShootingTarget deer, ShootingTarget wolf, params object[] tasks)
	{
		// Named from the group and the next number, as in "Forest1". levelID is the count before
		// adding, which is the level's index in the group.
		GameLevelData level = new GameObject (group.groupName + (group.levelCount + 1)).AddComponent<GameLevelData> ();
		level.Init ();
		level.SetShooterPoint (new GameObject ("ShooterPose").transform);
		level.shooterLeftTran.position = new Vector3 (-5, 0, 0);
		level.shooterRightTran.position = new Vector3 (5, 0, 0);
		level.SceneName = group.inSceneName;
		level.inGroup = group;
		level.levelID = group.levelCount;
		// Only the first level of the first group starts open.
		level.isOpen = group.groupID == 0 && level.levelID == 0;
		level.GameTime = 30;
		// For example, group 0 level 1 gives 100 × 2 = 200, and group 1 level 0 also gives 200.
		level.AwardGold = 100 * (group.groupID + level.levelID + 1);
		// The point faces −z, so the deer's head at local (0, 1.6, 0.8) lands at (0, 1.6, 19.2),
		// straight ahead.
		BornPoint (level, deer, new Vector3 (0, 0, 20), new Vector3 (0, 0, 40), new Vector3 (30, 0, 60));
		// Here the head lands at (7.2794, 1.6, 20). Since 7.2794 / 20 = tan 20°, that is the
		// stated 20 degrees to the right.
		BornPoint (level, wolf, new Vector3 (7.2794f, 0, 20.8f), new Vector3 (20, 0, 40));
		// Tasks are read in threes, so the length must be a multiple of three. A wrong type throws
		// on the cast.
		for (int i = 0; i < tasks.Length; i += 3) {
			GameTaskObject task = level.AddTask ((ShootingTarget)tasks [i]);
			task.hitSite = (ShootingSite.SiteType)tasks [i + 1];
			task.hitCount = (int)tasks [i + 2];
		}
		group.AddLevel (level);
	}

	static GameLevelPool Levels ()
	{
		ShootingTarget deer = Target ("Deer", ShootingTarget.TargetType.NoDanger), wolf = Target ("Wolf", ShootingTarget.TargetType.Offensive);
		GameLevelPool pool = new GameObject ("GameLevelPool").AddComponent<GameLevelPool> ();
		string[] names = { "Forest", "Snow" };
		// Groups are added first and then filled in by index, so each groupID equals the group's
		// place in the pool.
		for (int g = 0; g < names.Length; g++) {
			pool.AddGroup ();
			GameLeveGroup group = pool.GetGroup (g);
			group.groupName = names [g];
			group.inSceneName = "Hunt";
			group.inPool = pool;
			group.groupID = g;
		}
		// Forest gets two levels and Snow gets one. The second Forest level adds a wolf head shot
		// to the deer's.
		Level (pool.GetGroup (0), deer, wolf, deer, ShootingSite.SiteType.Head, 1);
		Level (pool.GetGroup (0), deer, wolf, deer, ShootingSite.SiteType.Head, 1, wolf, ShootingSite.SiteType.Head, 1);
		Level (pool.GetGroup (1), deer, wolf, deer, ShootingSite.SiteType.Head, 1);
		return pool;
	}
	#endregion

	#region Scenes
	static void StartScene ()
	{
		Transform root = new GameObject ("UI Root").transform;
		UI_StartUI start = Add<UI_StartUI> ("StartUI", root, 0, 0);
		start.startButton = Button ("StartButton", start.transform, 0, -100, "Label", "Start");
		start.gameObject.AddComponent<StartSceneQuit> ();
	}

	static void SelectLevelScene ()
	{
		Transform root = new GameObject ("UI Root").transform;
		UI_WeaponListUI shop = Add<UI_WeaponListUI> ("WeaponPanel", root, 0, 0);
		shop.weaponList = (WeaponList)Resources.Load ("WeaponList", typeof(WeaponList));
		shop.weaponNameLabel = Label ("WeaponName", shop.transform, 0, 200, "");
		shop.weaponPriceLabel = Label ("WeaponPrice", shop.transform, 0, 160, "");
		shop.playerGoldLabel = Label ("PlayerGold", shop.transform, 400, 300, "");
		shop.previousWeaponButton = Button ("PreviousButton", shop.transform, -400, 0, "Label", "<");
		shop.nextWeaponButton = Button ("NextButton", shop.transform, 400, 0, "Label", ">");
		shop.buyButton = Button ("BuyButton", shop.transform, -100, -200, "Label", "Buy");
		shop.selectButton = Button ("SelectButton", shop.transform, 100, -200, "Label", "Select");

		UI_SelectMapLevel map = Add<UI_SelectMapLevel> ("LevelMap", root, 0, 0);
		UIScrollView view = Add<UIScrollView> ("ScrollView", map.transform, 0, 0);
		Transform grid = Add<UICenterOnChild> ("Grid", view.transform, 0, 0).transform;
		GameLevelPool pool = (GameLevelPool)Resources.Load ("GameLevelPool", typeof(GameLevelPool));
		// One page and one dot per group, in group order.
		map.pages = new GameObject[pool.groupCount];
		map.pagePoints = new UISprite[pool.groupCount];
		for (int g = 0; g < pool.groupCount; g++) {
			GameLeveGroup group = pool.GetGroup (g);
			// Pages sit 1280 apart along x, so page g sits at 1280 × g.
			UIDragScrollView page = Add<UIDragScrollView> ("Page" + (g + 1), grid, 1280 * g, 0);
			page.scrollView = view;
			map.pages [g] = page.gameObject;
			// Dots sit 40 apart starting at −20, so the two groups give −20 and 20.
			map.pagePoints [g] = Add<UISprite> ("Dot" + (g + 1), map.transform, 40 * g - 20, -250);
			for (int l = 0; l < group.levelCount; l++) {
				// Level buttons sit 200 apart starting at −300, which gives −300 and −100 for two
				// levels.
				UI_TaskObjectButtonInfo info = Add<UI_TaskObjectButtonInfo> ("Level" + (l + 1), page.transform, 200 * l - 300, 0);
				// As with the targets, this component is fetched, so the button-info component
				// must bring it.
				UI_TaskSelectObject level = info.GetComponent<UI_TaskSelectObject> ();
				level.levelPool = pool;
				level.curLevelGroup = group;
				level.curLevelData = group.GetLevel (l);
				level.levelGroupID = group.groupID;
				level.levelID = l;
				info.gameObject.AddComponent<UIEventListener> ();
				Label ("Label", info.transform, 0, 0, "");
				Add<UISprite> ("Lock", info.transform, 0, 0);
			}
		}

		UI_SelectLevelUI panel = Add<UI_SelectLevelUI> ("LevelPanel", root, 0, 0);
		panel.curSelectGroupName = Label ("GroupName", panel.transform, -400, 250, "");
		panel.goldLabel = Label ("Gold", panel.transform, 400, 250, "");
		panel.taskInfo = Label ("TaskInfo", panel.transform, 400, 0, "");
		panel.taskAwardGold = Label ("AwardGold", panel.transform, 400, -150, "");
		panel.backButton = Button ("BackButton", panel.transform, -500, -250, "Label", "Back");
		panel.goButton = Button ("GoButton", panel.transform, 500, -250, "Label", "Go");
		Add<UISprite> ("BottomBar", root, 0, -330).gameObject.AddComponent<UIMatchAD> ();
	}

	static void HuntScene ()
	{
		new GameObject ("GameManger").AddComponent<GameManger> ();
		Transform root = new GameObject ("UI Root").transform;
		TaskInfoUI task = Add<TaskInfoUI> ("TaskInfoUI", root, 0, 0);
		task.taskStr = Label ("TaskLabel", task.transform, 0, 100, "");
		task.awardGoldLabel = Label ("AwardLabel", task.transform, 0, 0, "");
		task.startButton = Button ("StartButton", task.transform, 0, -200, "Label", "Start");

		GameUI game = Add<GameUI> ("GameUI", root, 0, 0);
		game.gameTaskLabel = Label ("TaskLabel", game.transform, -400, 300, "");
		game.sightTargetInfoLabel = Label ("SightLabel", game.transform, 0, 50, "");
		game.alertBar = Add<UISlider> ("AlertBar", game.transform, 0, 330);
		game.alertBar.gameObject.AddComponent<UISprite> ();
		// The alpha tween runs from 0.2 to TweenAlpha's default of 1 over half a second.
		game.alertBarTween = Tween<TweenAlpha> (game.alertBar.gameObject, 0.5f);
		game.alertBarTween.from = 0.2f;
		Transform bar = Add<UISprite> ("ButtonBar", game.transform, 0, -300).transform;
		bar.gameObject.AddComponent<UIMatchAD> ();
		game.puashButton = Button ("PauseButton", bar, -600, 0, "Label", "Pause");
		game.hyperopiaButton = Button ("ZoomButton", bar, 300, 0, "Label", "Zoom");
		game.fireButton = Button ("FireButton", bar, 550, 0, "Label", "Fire");
		game.leftMoveButton = Button ("LeftButton", bar, -300, 0, "Label", "<");
		game.rightMoveButton = Button ("RightButton", bar, -150, 0, "Label", ">");

		GameOverUI over = Add<GameOverUI> ("GameOverUI", root, 0, 0);
		over.goldLabel = Label ("GoldLabel", over.transform, 0, 200, "");
		over.uiTip = Label ("TipLabel", over.transform, 0, 120, "");
		over.hitInfo = Label ("HitInfo", over.transform, 0, 0, "");
		over.backButton = Button ("BackButton", over.transform, -200, -250, "Label", "Back");
		// The caption starts empty. The line below keeps the button's only label so its text can
		// be set later.
		over.continueButton = Button ("ContinueButton", over.transform, 200, -250, "ContinueLabel", "");
		over.continueButtonLabel = over.continueButton.GetComponentInChildren<UILabel> ();
	}
	#endregion
}
