/*
 * An invisible hit zone of a ShootingTarget. Hits are passed on, with the zone's type, to whatever
 * subscribes to hitEvent.
 */
using UnityEngine;

public class ShootingSite : MonoBehaviour
{
		public enum SiteType
		{
				Head,
				Lung,
				Heart,
				Body,
				Neck
		}
	
		public SiteType type;
		public delegate void HitDelegate (Vector3 hitPosition, ShootingSite.SiteType siteType);
		public HitDelegate hitEvent;

		private ShootingTarget _shootingTarget;
	
		public ShootingTarget shootingTarget {
				get {
						// Start may not have run yet when a raycast reaches this site, so the
						// getter runs it itself.
						if (_shootingTarget == null)
								Start ();
						return _shootingTarget;
				}
		}
		// Use this for initialization
		void Start ()
		{
				_shootingTarget = GetComponentInParent<ShootingTarget> ();
				// Hiding the mesh keeps the zone invisible.
				if (GetComponent<MeshRenderer> () != null)
						GetComponent<MeshRenderer> ().enabled = false;
		}
	
		public void DoHit (Vector3 hitPosition)
		{
				if (hitEvent != null) {
						hitEvent (hitPosition, type);
				}
		}
}
