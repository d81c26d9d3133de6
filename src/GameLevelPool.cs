/*
 * Stores the ordered list of level groups on a component that GameManger loads as a resource, and
 * lets a group find the first level of the group after it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameLevelPool : MonoBehaviour {
    [HideInInspector, SerializeField]
    private List<GameLeveGroup> groups = new List<GameLeveGroup>();

    public int groupCount {
        get { return groups.Count; }
    }

    public string[] groupNames {
        get {
            string[] names = new string[groupCount];
            for (int i = 0; i < names.Length; i ++) {
                names[i] = groups[i].groupName;
            }
            return names;
        }
    }

    public void AddGroup() {
        GameLeveGroup group = new GameLeveGroup();
        if (!groups.Contains(group)) {
            groups.Add(group);
        }
    }

    public void RemoveGroup(GameLeveGroup data) {
	    if (groups.Contains (data)) {
		    groups.Remove (data);
	    }
    }

    /// <summary>
    /// Returns null when the index is past the end.
    /// </summary>
    public GameLeveGroup GetGroup(int inex) {
	    if (inex < groupCount) {
		    return groups[inex];
	    }
	    return null;
    }

    /// <summary>
    /// groupNumber is used as a list index. With 3 groups, 0 gives group 1's first level and 2
    /// gives null, which ends the chain of levels.
    /// </summary>
    public GameLevelData GetNextGroupFirstLevel(int groupNumber) {
        if (groupNumber < groupCount -1) {
            return GetGroup(groupNumber + 1).GetLevel(0);
        }
        else {
            return null;
        }
    }
}
