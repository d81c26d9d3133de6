/*
 * Serializable gun settings: model, prefab, fire interval and shake amount.
 */
using System;
using UnityEngine;

[Serializable]
public class GunData {
    public GameObject gunModel;
    public GameObject gunPrefab;
    public float fireSpaceTime = 0.5f;
    public float shake = 0.2f;
}
