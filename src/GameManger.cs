/*
 * Runs one shooting round through a singleton reached by static members. Awake picks the level and
 * weapon, falling back to the first entries of the resource lists, then spawns a copy of the level
 * and the shooter. Update then steps a state machine from Loading through the task preview, Wait
 * and Countdown to Gaming and GameOver. During play, a one-second timer coroutine and the static
 * Hit methods both lead to DoShootTargetToAlert, which alerts the shown targets once and later
 * sends them running. Hits also advance goal counters and kill tallies, and GameOver pays the
 * level's gold on a win before showing the end screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManger : MonoBehaviour {
    #region 单例模式
    /// <summary>
    /// Set in Awake; the static members use it to start coroutines and to reach instance fields, so
    /// they need a live GameManger.
    /// </summary>
    private static GameManger inter;
    #endregion
    #region 数据
    /// <summary>
    /// The level chosen through SetLevelData; the round itself works on inSceneLevelData, a spawned
    /// copy.
    /// </summary>
    private static GameLevelData curLevelData;
    /// <summary>
    /// Returns the spawned copy, not curLevelData.
    /// </summary>
    public static GameLevelData getCurLevelData {
        get { 
            return inSceneLevelData;
        }
    }

    private static GameLevelData inSceneLevelData;
    private static WeaponData _curUseWeapon;
    public static WeaponData curUseWeapon {
        get { return _curUseWeapon; }
    }
    /// <summary>
    /// Static, so it is kept across Awake calls; a new shooter is spawned only while this is null.
    /// </summary>
    public static ShooterController mainShooter;
    #endregion
    #region State
    private static GameState _state = GameState.Loading;
    public static GameState state {
        get { return _state; }
    }
    public static GameKillInfo killInfo = new GameKillInfo();
    /// <summary>
    /// Five lines, one per hit site in the order head, neck, lung, heart, body, joined by newlines
    /// with none after the last.
    /// </summary>
    public static string killInfoString {
        get {
            string str = string.Empty;
            str += "Head Kill:" + killInfo.head + "\n";
            str += "Neck Kill:" + killInfo.neck + "\n";
            str += "Lung Kill:" + killInfo.lung + "\n"; 
            str += "Heart Kill:" + killInfo.heart + "\n";
            str += "Body Kill:" + killInfo.body;
            return str;
        }
    }
    #endregion
    #region 游戏开始前的准备
    private GameObject taskInfoParentObject;
    #endregion
    #region 游戏时
    private int curGameTime;
    /// <summary>
    /// Fraction of the round elapsed: 30 ticks of a GameTime of 120 give 0.25.
    /// </summary>
    public static float GameTimeValue {
        get {
            return inter.curGameTime * 1.0f / inSceneLevelData.GameTime;
        }
    }
    public static string GameTimeStr {
        get { 
            return "GameTime:" + inter.curGameTime + "/" + inSceneLevelData.GameTime;
        }
    }
    /// <summary>
    /// One line per goal, giving the target name, current and required hits and the site, with a
    /// newline between lines but none after the last.
    /// </summary>
    public static string GameTaskInfoStr {
        get {
            string str = string.Empty;
            for (int i = 0; i < inSceneLevelData.taskCount; i ++) {
                GameTaskObject info = inSceneLevelData.GetTask(i);
                str += "Target:" +info.target.name + "  Count:" + info.curHitCount + "/" + info.hitCount + "  " + info.hitSite.ToString() + " Kill";
                if (i < inSceneLevelData.taskCount - 1) {
                    str += "\n";
                }
            }
            return str;
        }
    }
    private static bool isShoot = false;///////////是否点击了愤怒的靶子 ---》引起所有靶子攻击
    #endregion
    #region 其他
    //靶子坏后发出的声音（就算没有被击中）的询问时间（因为有时候外面警报响的时候，你不击中靶子他们可能就走了，这样的话就要等一段时间，再设置他们为逃跑）
    private static float alertTime = 10f;
    #endregion
    public static bool isNull {
        get {
            if (inter != null) {
                return true;
            }
            return false;
        }
    }
    #region 方法
    /// <summary>
    /// Only read in Awake, so it must be called before the round's GameManger wakes; a later call
    /// still changes which level's AwardGold GameOver pays.
    /// </summary>
    public static void SetLevelData(GameLevelData level) {
        curLevelData = level;
    }

    /// <summary>
    /// Awake reads this and loads the first weapon from the WeaponList resource only when none was
    /// set.
    /// </summary>
    public static void SetWeaponData(WeaponData weapon) {
        _curUseWeapon = weapon;
    }
    #endregion

    #region 杀死记录
    public class GameKillInfo {
        public int head;
        public int lung;
        public int heart;
        public int body;
        public int neck;
    }

    #endregion

    /// <summary>
    /// Clears the per-round static state (isShoot, killInfo), because static fields keep their
    /// values from the previous round.
    /// </summary>
    void Awake() {
        inter = this;
        isShoot = false;
        killInfo = new GameKillInfo();
        if (curLevelData == null) {
            // Fallback when no level was chosen: the first level of the first group in the
            // GameLevelPool resource.
            GameLevelPool pool = (GameLevelPool)Resources.Load("GameLevelPool", typeof(GameLevelPool));
            if (pool != null) {
                curLevelData = pool.GetGroup(0).GetLevel(0);
            }
        }
        if (curUseWeapon == null) {
            WeaponList list = (WeaponList)Resources.Load("WeaponList", typeof(WeaponList));
            if (list != null) {
                _curUseWeapon = list.GetWeapon(0);
                Debug.Log(_curUseWeapon.shooterWeapon.name);
            }
        }
        // The round reads and changes the spawned copy (hit counts, spawned targets), not
        // curLevelData itself.
        GameObject copyLevel = Instantiate(curLevelData.gameObject) as GameObject;
        inSceneLevelData = copyLevel.GetComponent<GameLevelData>();
        if (mainShooter == null) {
            GameObject shooter = Instantiate(Resources.Load("Shooter", typeof(GameObject))) as GameObject;
            mainShooter = shooter.GetComponent<ShooterController>();
        }
        _state = GameState.Loading;
    }

    void Start() {
    }

    /// <summary>
    /// Loading builds the task preview and moves to ShowTask, which waits until HideTask sets Wait.
    /// Wait shows the game UI and moves to Countdown, which on the next frame starts the timer and
    /// spawns targets before entering Gaming. Gaming ends the round as a loss once no live target
    /// remains.
    /// </summary>
    void Update() {
        switch (_state) {
        case GameState.Loading:
            _state = GameState.ShowTask;
            ShowTask();
            TaskInfoUI.Show();
            break;
        case GameState.ShowTask:
            break;
        case GameState.Wait:
            _state = GameState.Countdown;
            GameUI.Show ();
            break;
        case GameState.Countdown:
            StartCoroutine(GameTiming());
            LoadGameData();
            _state = GameState.Gaming;
            break;
        case GameState.Gaming:
            if (inSceneLevelData.allTargetDeathOrGetAway) {
                GameOver();
            }
            break;
        case GameState.GameOver:

            break;
        }
    }

    /// <summary>
    /// Builds a separate preview from a fixed-pose camera and one copy of each goal's target, all
    /// under a TaskInfo parent so that HideTask can remove them with one Destroy.
    /// </summary>
    private void ShowTask() {
        if (taskInfoParentObject == null) {
            taskInfoParentObject = new GameObject();
            taskInfoParentObject.name = "TaskInfo";
        }
        if (inSceneLevelData != null) {
            GameObject obj = new GameObject();
            Camera cam = obj.AddComponent<Camera>();
            obj.transform.position = new Vector3(-3, 2, 4);
            obj.transform.eulerAngles = new Vector3(8, 143, 0);
            obj.transform.parent = taskInfoParentObject.transform;
            obj.name = "TaskInfoCamera";

            // Renders every layer except layer 5.
            cam.cullingMask = ~(1 << 5);
            for (int i = 0; i < inSceneLevelData.taskCount; i ++) {
                GameTaskObject info = inSceneLevelData.GetTask(i);
                if (info.target != null) {
                    GameObject target = Instantiate(info.target.gameObject) as GameObject;
                    target.transform.parent = taskInfoParentObject.transform;
                    // Copies are spaced 1.5 units apart along x: goal 0 at 0 and goal 2 at 3.
                    target.transform.position = new Vector3(i * 1.5f, 0, 0);
                }
            }
        }
    }

    /// <summary>
    /// Moves the state to Wait only when the preview parent exists.
    /// </summary>
    public static void HideTask() {
        if (inter.taskInfoParentObject != null) {
            Destroy(inter.taskInfoParentObject.gameObject);
            _state = GameState.Wait;
        }
    }

    /// <summary>
    /// Spawns every point's target, moves the shooter to the level's start pose and gives it the
    /// left and right move points before Init.
    /// </summary>
    private void LoadGameData() {
        if (curLevelData != null) {
            inSceneLevelData.LoadDataInGame();
            if (mainShooter != null) {
                mainShooter.transform.position = inSceneLevelData.shooterTran.position;
                mainShooter.transform.rotation = inSceneLevelData.shooterTran.rotation;
                mainShooter.leftPoint = inSceneLevelData.shooterLeftTran;
                mainShooter.rightPoint = inSceneLevelData.shooterRightTran;
                mainShooter.gameObject.SetActive(true);
                mainShooter.Init();
            }
        }
    }

    /// <summary>
    /// Adds one tick per second. Once the count reaches GameTime, each tick calls
    /// DoShootTargetToAlert, and the isShoot flag makes that a single alert. The loop ends on the
    /// first tick after the state becomes GameOver.
    /// </summary>
    private IEnumerator GameTiming() {
        while (true) {
            yield return new WaitForSeconds(1);
            curGameTime ++;
            if (curGameTime >= inSceneLevelData.GameTime) {
                DoShootTargetToAlert();
            }
            if (_state == GameState.GameOver) {
                break;
            }
        }
    }

    #region Hit
    /// <summary>
    /// This overload only triggers the alert and records nothing else.
    /// </summary>
    public static void Hit(Vector3 hitPosition, string hitObjTag) {
        if (!string.IsNullOrEmpty(hitObjTag)) {
        }
        DoShootTargetToAlert();
    }

    /// <summary>
    /// Every hit first alerts the targets; then each goal whose site and target name match the hit
    /// gains one hit.
    /// </summary>
    public static void Hit(Vector3 hitPosition, ShootingSite hitTarget) {
        DoShootTargetToAlert();
        Debug.Log("GameManger Hit!");
        if (hitTarget != null) {
            ShootingSite.SiteType siteType = hitTarget.type;
            bool isFinish = true;
            for (int i = 0; i < inSceneLevelData.taskCount; i ++) {
                GameTaskObject thisTask = inSceneLevelData.GetTask(i);
                if (thisTask.hitSite == siteType && thisTask.target.name == hitTarget.shootingTarget.name) {
                    thisTask.curHitCount ++;
                }
                // isFinish stays true only if every goal, matched or not, has reached its count,
                // so a level with no goals finishes on any site hit.
                if (thisTask.curHitCount < thisTask.hitCount) {
                    isFinish = false;
                }
            }
            // A finishing hit hands over to the shooter's close-up instead of calling DoHit on the
            // site.
            if (isFinish) {
                _state = GameState.TaskComCloseup;
                mainShooter.Closeup(hitPosition, hitTarget);
            }
            else {
                hitTarget.DoHit(hitPosition);
            }
            // The tally counts every site hit that reaches this method, whether or not it served a
            // goal.
            switch (hitTarget.type) {
            case ShootingSite.SiteType.Head:
                    killInfo.head ++;
                break;
            case ShootingSite.SiteType.Lung:
                    killInfo.lung ++;
                break;
            case ShootingSite.SiteType.Heart:
                    killInfo.heart ++;
                break;
            case ShootingSite.SiteType.Neck:
                    killInfo.neck ++;
                break;
            case ShootingSite.SiteType.Body:
                    killInfo.body ++;
                break;
            }
        }
    }

    //当击中一个靶子的时候，发出这个方法来通知游戏里所有的靶子对Player进行攻击
    public static void DoShootTargetToAlert() {
        // isShoot lets the alert run only once per round; Awake clears it.
        if (!isShoot) {
            inter.StartCoroutine(inter.ShootTargetToAlert());
        }
    }

    /// <summary>
    /// Alerts every active shown target and moves the timer to the end of the round. After
    /// alertTime seconds, it sends each target that is still active to its spawn point's run-away
    /// positions.
    /// </summary>
    private IEnumerator ShootTargetToAlert() {
        isShoot = true;
        AudionManger.inter.Play("Soundtrack_Nebula One", true);
        for (int i = 0; i < inSceneLevelData.pointCount; i ++) {
            ShootingTarget thisTarget = inSceneLevelData.GetBornPoint(i).showTarget;
            if (thisTarget != null && thisTarget.gameObject.activeSelf) {
                thisTarget.GetComponent<ShootingTargetController>().ToAlert();
            }
        }
        // Marks the round time as spent, as if the timer had reached GameTime.
        curGameTime = inSceneLevelData.GameTime;
        yield return new WaitForSeconds(alertTime);
        for (int i = 0; i < inSceneLevelData.pointCount; i ++) {
            ShootingTarget thisTarget = inSceneLevelData.GetBornPoint(i).showTarget;
            if (thisTarget != null && thisTarget.gameObject.activeSelf) {
                thisTarget.GetComponent<ShootingTargetController>().ToRunAway(inSceneLevelData.GetBornPoint(i).runAwayPositions.ToArray());
            }
        }
    }
    #endregion

    /// <summary>
    /// The overload with no parameters, which Update calls when all targets are gone, counts as a
    /// loss with no delay.
    /// </summary>
    public static void GameOver() {
        GameOver(false, 0);
    }

    public static void GameOver(bool isWin) {
        GameOver(isWin, 0);
    }

    /// <summary>
    /// Sets GameOver at once, which stops Update's checks and the timer loop. A win adds the chosen
    /// level's AwardGold and saves it, and the end screen is shown after time seconds.
    /// </summary>
    public static void GameOver(bool isWin, float time) {
        ADManger.ShowInterstitial();
        Debug.Log("Is Win:" + isWin);
        _state = GameState.GameOver;
        if (isWin) {
            PlayerData.playerGold += curLevelData.AwardGold;
            PlayerData.Save();
        }
        inter.StartCoroutine(inter.GameOverShowUI(isWin, time));
    }

    private IEnumerator GameOverShowUI(bool isWin, float time) {
        yield return new WaitForSeconds(time);
        GameOverUI.ShowGameOverUI(isWin);
    }
}
