/*
 * Holds the design data for one shooting level and the checks made on it during play. A level
 * keeps a shooter start pose, left and right move points, a list of goals and a list of target
 * spawn points, all made as child objects of this component. The Add methods for the three helper
 * points create each one only the first time. The GameLeveGroup class below links levels into an
 * ordered group which, through GameLevelPool, gives the next level even across group boundaries.
 * Open state is saved in PlayerPrefs under a key built from the group and level ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameLevelData : MonoBehaviour {
    [HideInInspector]
    public string SceneName;
    [HideInInspector]
    public GameLeveGroup inGroup;
    [HideInInspector]
    public int levelID;
    [HideInInspector]
    public bool isOpen;
    [HideInInspector, SerializeField]
    private GameObject shooterPoint;
    [HideInInspector, SerializeField]
    private GameObject shooterLeftMovePoint;
    [HideInInspector, SerializeField]
    private GameObject shooterRightMovePoint;
    [HideInInspector]
    public int GameTime;
    [HideInInspector]
    public int AwardGold;
    [SerializeField, HideInInspector]
    private List<GameTaskObject> tasks = new List<GameTaskObject> ();
    [SerializeField, HideInInspector]
    private List<ShootingTargetBornPoint> bornPoints = new List<ShootingTargetBornPoint> ();

    public Transform shooterTran {
        get { return shooterPoint.transform; }
    }

    public Transform shooterLeftTran {
        get { return shooterLeftMovePoint.transform; }
    }

    public Transform shooterRightTran {
        get { return shooterRightMovePoint.transform; }
    }

    public int taskCount {
        get { return tasks.Count; }
    }

    public int pointCount {
        get { return bornPoints.Count; }
    }

    public GameLevelData nextLevel {
        get { return inGroup.GetNextLevel(levelID); }
    }

    /// <summary>
    /// True when no spawn point shows a live target. Points showing no target are skipped, so a
    /// level with no points, or with nothing spawned, counts as finished at once.
    /// </summary>
    public bool allTargetDeathOrGetAway {
        get {
            for (int i = 0; i < pointCount; i ++) {
                if (GetBornPoint(i).showTarget != null && !GetBornPoint(i).showTarget.isGetAwayOrDeath) {
                    return false;
                }
            }
            
            return true;
        }
    }

    public bool HaveTargetInLevel(ShootingTarget targetObj) {
        return HaveTargetInLevel(targetObj, 1);
    }

    /// <summary>
    /// Counts spawn points, not target copies: with count 2 it returns true as soon as a second
    /// point reports holding targetObj, and stops scanning there.
    /// </summary>
    public bool HaveTargetInLevel(ShootingTarget targetObj, int count) {
        int haveCount = 0;
        for (int i = 0; i < pointCount; i ++) {
            ShootingTargetBornPoint thisPoint = GetBornPoint(i);
            if (thisPoint != null && thisPoint.HaveTarget(targetObj)) {
                haveCount ++;
                if (haveCount >= count) {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Makes sure the three helper points exist; calling it again creates nothing new because each
    /// Add method reuses a stored object.
    /// </summary>
    public void Init() {
        AddShooterPoint();
        AddShooterMovePoint(true);
        AddShooterMovePoint(false);
    }
    #region ShooterPoint
    /// <summary>
    /// Creates the ShooterPoint child only when none is stored yet, then returns the stored one, so
    /// repeated calls share one object.
    /// </summary>
    public GameObject AddShooterPoint() {
        if (shooterPoint == null) {
            GameObject newShooterPoint = new GameObject();
            newShooterPoint.name = "ShooterPoint";
            newShooterPoint.transform.parent = transform;
            shooterPoint = newShooterPoint;
        }
        return shooterPoint.gameObject;
    }

    /// <summary>
    /// Copies only world position and rotation from targetTransform; the point stays a child of
    /// this level.
    /// </summary>
    public void SetShooterPoint(Transform targetTransform) {
        shooterPoint = AddShooterPoint();
        shooterPoint.transform.position = targetTransform.position;
        shooterPoint.transform.rotation = targetTransform.rotation;
    }
    #endregion

    #region ShooterMovePoint
    public GameObject AddShooterMovePoint(bool isLeft) {
        if (isLeft) {
            if (shooterLeftMovePoint == null) {
                GameObject newPoint = new GameObject();
                newPoint.name = "LeftMovePoint";
                newPoint.transform.parent = transform;
                shooterLeftMovePoint = newPoint;
            }
            return shooterLeftMovePoint;
        }
        else {
            if (shooterRightMovePoint == null) {
                GameObject newPoint = new GameObject();
                newPoint.name = "RightMovePoint";
                newPoint.transform.parent = transform;
                shooterRightMovePoint = newPoint;
            }
            return shooterRightMovePoint;
        }
    }
    #endregion

    #region Task
    /// <summary>
    /// The new goal's hitCount and hitSite are left at default values, so callers set them on the
    /// returned object.
    /// </summary>
    public GameTaskObject AddTask(ShootingTarget addTarget) {
        GameTaskObject newTaskData = new GameTaskObject();
        newTaskData.target = addTarget;
        tasks.Add(newTaskData);
        return newTaskData;
    }

    /// <summary>
    /// Returns null past the end of the list instead of throwing.
    /// </summary>
    public GameTaskObject GetTask(int inex) {
        if (inex < tasks.Count) {
            return tasks[inex];
        }
        return null;
    }

    public void RemoveTask(GameTaskObject data) {
        if (tasks.Contains(data)) {
            tasks.Remove(data);
        }
    }
    #endregion

    #region BornPoint
    /// <summary>
    /// The name comes from the count before adding, so the first point is BornPoint0. After a
    /// removal a number can repeat: with two points, remove one and the next is named BornPoint1
    /// again.
    /// </summary>
    public GameObject AddBornPoint() {
        GameObject addObj = new GameObject();
        ShootingTargetBornPoint target = addObj.AddComponent<ShootingTargetBornPoint>();
        addObj.transform.parent = transform;
        addObj.name = "BornPoint" + bornPoints.Count;
        bornPoints.Add(target);
        return addObj;
    }

    /// <summary>
    /// Only unlinks the point from the list; its GameObject stays in the scene. DeleteBornPoint
    /// also destroys it.
    /// </summary>
    public void RemoveBornPoint(ShootingTargetBornPoint point) {
	    if (bornPoints.Contains(point)) {
		    bornPoints.Remove(point);
	    }
    }

    public void DeleteBornPoint(ShootingTargetBornPoint point) {
	    if (bornPoints.Contains(point)) {
		    RemoveBornPoint(point);
		    // DestroyImmediate removes the object at once, which also works outside play mode.
		    GameObject.DestroyImmediate(point.gameObject);
	    }
    }

    public ShootingTargetBornPoint GetBornPoint(int inex) {
	    if (inex < pointCount) {
		    return bornPoints[inex];
	    }
	    return null;
    }

    /// <summary>
    /// Asks each spawn point to spawn its target for play; unlike LoadDataInEditor, it does not
    /// skip null entries or move the result.
    /// </summary>
    public void LoadDataInGame() {
	    foreach (ShootingTargetBornPoint p in bornPoints) {
		    p.LoadTarget();
	    }
    }

    public void LoadDataInEditor() {
	    foreach (ShootingTargetBornPoint p in bornPoints) {
		    if (p != null) {
				GameObject obj = p.LoadTarget();
				if (obj != null) {
					obj.transform.position = p.transform.position;
					obj.transform.rotation = p.transform.rotation;
					// HideAndDontSave keeps the preview object out of the hierarchy and out of
					// saved scenes.
					obj.hideFlags = HideFlags.HideAndDontSave;
				}
		    }
	    }
    }

    /// <summary>
    /// Destroys the target each point currently shows; the points themselves and the list stay.
    /// </summary>
    public void DeleteAllPointTarget() {
        foreach (ShootingTargetBornPoint p in bornPoints) {
            if (p != null && p.showTarget != null) {
                GameObject.DestroyImmediate(p.showTarget.gameObject);
            }
        }
    }
    #endregion

    /// <summary>
    /// Key example: groupID 2 and levelID 5 give the key "205", stored with the value "Open".
    /// </summary>
    public void OpenLevel() {
        isOpen = true;
        PlayerPrefs.SetString((inGroup.groupID * 100 + levelID).ToString(), "Open");
    }

    public void LoadOpenInfo() {
        // In the editor the saved flag is ignored and isOpen keeps its serialized value.
        if (Application.isEditor) {
            return;
        }
        if (PlayerPrefs.GetString((inGroup.groupID * 100 + levelID).ToString()) == "Open") {
            isOpen = true;
        }
    }
}    
#region GameLeveGroup
/// <summary>
/// Ordered list of levels that makes up one group; stored inside GameLevelPool's serialized groups
/// list.
/// </summary>
[Serializable]
public class GameLeveGroup {
    public string groupName;
    public string inSceneName;
    public GameLevelPool inPool;
    public int groupID;
    public List<GameLevelData> levels = new List<GameLevelData> ();

    public int levelCount {
        get { return levels.Count; }
    }

    /// <summary>
    /// Ignores a level already in the list, so each level appears at most once.
    /// </summary>
    public void AddLevel(GameLevelData data) {
	    if (!levels.Contains (data)) {
		    levels.Add (data);
	    }
    }

    public void Remove(GameLevelData data) {
	    if (levels.Contains (data)) {
		    levels.Remove (data);
	    }
    }

    public GameLevelData GetLevel(int inex) {
	    if (inex < levelCount) {
		    return levels[inex];
	    }
	    return null;
    }

    /// <summary>
    /// levelNumber is used as a list index. With 3 levels, 0 or 1 give the next entry, while 2
    /// hands over to the pool, which returns the first level of the following group, or null after
    /// the last group.
    /// </summary>
    public GameLevelData GetNextLevel(int levelNumber) {
        if (levelNumber < levelCount - 1) {
            return GetLevel(levelNumber + 1);
        }
        return inPool.GetNextGroupFirstLevel(groupID);
    }
}
#endregion
