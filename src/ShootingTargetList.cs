/*
 * Component holding a serialized list of shooting targets, which Add keeps free of duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootingTargetList : MonoBehaviour {

    [HideInInspector, SerializeField]
    private List<ShootingTarget> targetList = new List<ShootingTarget>();

    public int Count {
        get {
            return targetList.Count;
        }
    }

    public void Add(ShootingTarget obj) {
        if (!targetList.Contains(obj)) {
            targetList.Add(obj);
        }
    }

    public void Remove(ShootingTarget obj) {
        if (targetList.Contains(obj)) {
            targetList.Remove(obj);
        }
    }

    /// <summary>
    /// Returns null past the end instead of throwing.
    /// </summary>
    public ShootingTarget GetData(int inex) {
        if (inex < Count) {
            return targetList[inex];
        }
        return null;
    }

    /// <summary>
    /// Clears the list, then appends newList as given, so duplicates inside newList are kept,
    /// unlike with Add.
    /// </summary>
    public void Replace(List<ShootingTarget> newList) {
        Clear();
        targetList.AddRange(newList);
    }

    public void Clear() {
        targetList.Clear();
    }
}
