/*
 * Serializable shop entry for a weapon; its bought state is saved in PlayerPrefs under a key made
 * from its name.
 */
using System;
using UnityEngine;

[Serializable]
public class WeaponData {
    public string weaponName;
    public int weaponPrice;
    public bool isBuy;
    public GameObject shooterWeapon;
    public GameObject weaponModel;

    /// <summary>
    /// Writes only the saved flag; isBuy changes on the next Load.
    /// </summary>
    public void ToBuy() {
        PlayerPrefs.SetString("BuyWeapon:" + weaponName, "Buy");
    }

    /// <summary>
    /// Only ever sets isBuy to true; a missing key leaves it unchanged.
    /// </summary>
    public void Load() {
        if (PlayerPrefs.GetString("BuyWeapon:" + weaponName) == "Buy") {
            isBuy = true;
        }
    }
}
