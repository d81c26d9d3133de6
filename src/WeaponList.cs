/*
 * Component holding the serialized weapon list; GameManger loads it from resources and takes its
 * first entry when no weapon was chosen.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponList : MonoBehaviour {

    [HideInInspector, SerializeField]
    private List<WeaponData> weaponList = new List<WeaponData>();

    public int weaponCount {
        get {
            return weaponList.Count;
        }
    }

    /// <summary>
    /// Ignores a weapon already in the list.
    /// </summary>
    public void AddWeapon(WeaponData weapon) {
        if (!weaponList.Contains(weapon)) {
            weaponList.Add(weapon);
        }
    }

    public void RemoveWeapon(WeaponData weapon) {
        if (weaponList.Contains(weapon)) {
            weaponList.Remove(weapon);
        }
    }

    /// <summary>
    /// Returns null when the index is past the end.
    /// </summary>
    public WeaponData GetWeapon(int inex) {
        if (inex < weaponCount) {
            return weaponList[inex];
        }
        return null;
    }
}
