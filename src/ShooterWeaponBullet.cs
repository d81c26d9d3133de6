/*
 * Moves a closeup bullet to a ShootingSite with a position tween, then reports arrival through the
 * callback passed to Fire.
 */
using UnityEngine;

public class ShooterWeaponBullet : MonoBehaviour
{
		TweenPosition tweenPosition;
		private BulletCloseupOverEvent closeupOverEvent;
	
		Vector3 hitPosition;
		ShootingSite hitTarget;

		public void Fire (BulletCloseupOverEvent closeupOver, Vector3 _hitPosition, ShootingSite _hitTarget)
		{
				// The tween is fetched here too, because the bullet is fired right after
				// Instantiate, before Start has run.
				tweenPosition = GetComponent<TweenPosition> ();
				closeupOverEvent = closeupOver;
				hitPosition = _hitPosition;
				hitTarget = _hitTarget;
				tweenPosition.from = transform.position;
				tweenPosition.to = hitTarget.transform.position;
				tweenPosition.ResetToPlay ();
	
		}
	
		// Use this for initialization
		void Start ()
		{
				tweenPosition = GetComponent<TweenPosition> ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				// A finished tween disables itself. The callback then runs and the bullet is
				// deactivated, which stops Update, so the callback fires once.
				if (!tweenPosition.enabled && closeupOverEvent != null) {
						closeupOverEvent (hitPosition, hitTarget);
						AudionManger.inter.Play ("GORE Splat Hit Bubbles (mono)");
						gameObject.SetActive (false);
				}
		}
}
