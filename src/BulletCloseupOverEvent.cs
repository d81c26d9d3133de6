using UnityEngine;

/// <summary>
/// Called when the close-up bullet reaches the site it was fired at.
/// </summary>
public delegate void BulletCloseupOverEvent (Vector3 hitPosition, ShootingSite hitTarget);
