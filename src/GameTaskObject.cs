/*
 * One level goal: hitCount hits on target's hitSite, with progress kept in curHitCount.
 */
using System;
using UnityEngine;

[Serializable]
public class GameTaskObject {
    public ShootingTarget target;

    public int hitCount;
    public int curHitCount;
    public ShootingSite.SiteType hitSite;
}
