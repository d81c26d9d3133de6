/*
 * Animates and poses the first-person weapon to mirror ShooterController. Each frame Update picks
 * a clip for the shooter's state and zoom. When the zoom flag changes, it tweens the weapon
 * between two stored local poses. Init must run after the weapon is parented under the weapon
 * camera, since it reads that camera and the shooter from its parents.
 */
using System;
using UnityEngine;

public class ShooterWeapon : MonoBehaviour
{
		private ShooterController shooter;
		
		private Camera _weaponCamera;

		public Camera weaponCamera {
				get{ return _weaponCamera;}
		}		
		
		/// <summary>
		/// A serializable local pose, editable in the inspector and used as a tween target.
		/// </summary>
		[Serializable]
		public class WeaponTranform
		{
				public Vector3 position;
				public Vector3 eulerAngles;
				public Vector3 scale;
		}
		
		public enum WeaponType
		{
				SniperRifle,
				Shotgun
		}
		
		public WeaponType type;
		
		private ShooterState curShooterState;
		private bool isInZoom = false;
		
		public float fireInterval = 1.5f;
		public int ATK = 60;
		
		public Animation stooterWeaponAnimator;
	
		public WeaponTranform defaultTran;
		public WeaponTranform zoomTran;
	
		public GameObject muzzle;
		public GameObject muzzleFlash;
		public GameObject bullet;

		/// <summary>
		/// True only when zoomed and both pose tweens have finished; isDefault is the same test for
		/// the unzoomed pose.
		/// </summary>
		public bool isZoom {
				get { 
						if (isInZoom && !tweenPosition.enabled && !tweenRotation.enabled)
								return true;
						return false;
				}
		}
		
		public bool isDefault {
				get{ 
						if (!isInZoom && !tweenPosition.enabled && !tweenRotation.enabled)
								return true;
						return false;
				}
		}

		public AudioClip fireSound;
		public AudioClip reloadSound;
		public AudioClip zoomSound;
	
		private TweenPosition tweenPosition;
		private TweenRotation tweenRotation;
		
		private Transform myTran;
		
		public void Init ()
		{
				myTran = transform;
				shooter = GetComponentInParent<ShooterController> ();
				_weaponCamera = transform.parent.GetComponent<ShooterWeaponCamera> ().GetComponent<Camera>();

				tweenPosition = GetComponent<TweenPosition> ();
				tweenRotation = GetComponent<TweenRotation> ();

				// Copying the shooter's zoom flag here means Update sees no change at first and
				// plays no zoom transition.
				curShooterState = shooter.getState;
				isInZoom = shooter.isZoom;
				
				DoDefaultTran ();
		}
		
		// Update is called once per frame
		void Update ()
		{
				
				switch (shooter.getState) {
				case ShooterState.Idle:
								
					
						if (shooter.isZoom) {
								PlayAnimation ("Zoom Idle");			
						} else {
								PlayAnimation ("Idle");	
						}
						curShooterState = shooter.getState;
						break;
				
				case ShooterState.Move:
					
						if (shooter.isZoom) {
								PlayAnimation ("Zoom Move");
						} else {
								PlayAnimation ("Move");	
						}
						curShooterState = shooter.getState;
					
						break;
				
				case ShooterState.Fire:
						
						// Falls back to Idle once the Fire clip ends. PlayAnimation skips the clip
						// that is already set, so this switch is what lets the next Fire clip play
						// again.
						if (!stooterWeaponAnimator.isPlaying) {
								PlayAnimation ("Idle");	
						}
						curShooterState = shooter.getState;
						break;
				
					
				
				case ShooterState.Reload:
				
						// Reload plays only once the weapon rests in its default pose, so it waits
						// for any zoom-out tween to finish.
						if (isDefault) {
								stooterWeaponAnimator.Play ("Reload");
								curShooterState = shooter.getState;
								Debug.Log ("Play Reload!");
						}
				
						break;
				}
				
				// Each change in the shooter's zoom flag triggers one transition. When unzooming
				// during Fire or Reload, the pose still returns but the clip and sound are
				// skipped.
				if (isInZoom != shooter.isZoom) {
						isInZoom = shooter.isZoom;
						if (shooter.isZoom) {
								PlayAnimation ("Zoom To");		
								PlayAudio (zoomSound, true);
								DoZoomTran ();
						} else {
								if (shooter.getState != ShooterState.Fire &&
										shooter.getState != ShooterState.Reload) {
										PlayAnimation ("Zoom From");
										PlayAudio (zoomSound, true);
								}
								Debug.Log ("Zoom From");
								DoDefaultTran ();
						}
				}
		}
		
		public void Fire ()
		{
				PlayAnimation ("Fire", 0.5f);
				PlayAudio (fireSound, false);
				
				if(muzzleFlash != null)
				{
						// The flash sits on the muzzle at zero offset and takes the weapon's
						// layer, so the same camera draws it.
						GameObject flash = Instantiate(muzzleFlash) as GameObject;
						flash.transform.parent = muzzle.transform;
						flash.transform.localPosition = Vector3.zero;
						flash.transform.localEulerAngles = Vector3.zero;
						flash.layer = gameObject.layer;
						
						if(flash.GetComponent<vp_MuzzleFlash>() != null)
						{
								flash.GetComponent<vp_MuzzleFlash>().Shoot();
						}					
				}
		}

		#region AnimationMethods
		void PlayAnimation (string name)
		{
				PlayAnimation (name, 1);
		}
		
		void PlayAnimation (string name, float speed)
		{
				AnimationClip clip = stooterWeaponAnimator.GetClip (name);
				// Asking for the clip that is already set does nothing, so per-frame calls don't
				// restart it; unknown names are ignored.
				if (clip != null && stooterWeaponAnimator.clip != clip) {
						stooterWeaponAnimator.clip = clip;
						stooterWeaponAnimator.CrossFade (name, 0.2f);
						stooterWeaponAnimator.GetComponent<Animation>()[name].speed = speed;
				}
		}
		#endregion
		
		void PlayAudio (AudioClip clip, bool isOne)
		{
				if (clip == null)
						return;
		
				// With isOne, a sound already playing is not cut off.
				if (isOne && GetComponent<AudioSource> ().isPlaying)
						return;
		
				GetComponent<AudioSource> ().clip = clip;
				GetComponent<AudioSource> ().Play ();
		}

		#region OperationWeaponTranform

		public void SetDefaultTran ()
		{
				SetDefaultTran (transform);
		}
		
		/// <summary>
		/// Copies the given transform's local pose into defaultTran; SetZoomTran does the same for
		/// zoomTran.
		/// </summary>
		public void SetDefaultTran (Transform defaultTransform)
		{
				defaultTran.position = defaultTransform.localPosition;
				defaultTran.eulerAngles = defaultTransform.localEulerAngles;
				defaultTran.scale = defaultTransform.localScale;
		}
		
		public void DoDefaultTran ()
		{
				// Position and rotation tween from the weapon's current pose, while scale snaps at
				// once.
				tweenPosition.from = transform.localPosition;
				tweenPosition.to = defaultTran.position;
				tweenPosition.ResetToPlay ();
		
				tweenRotation.from = transform.localEulerAngles;
				tweenRotation.to = defaultTran.eulerAngles;
				tweenRotation.ResetToPlay ();
		
				transform.localScale = defaultTran.scale;
		}
		
		public void SetZoomTran ()
		{
				SetZoomTran (transform);
		}
		
		public void SetZoomTran (Transform zoomTransform)
		{
				zoomTran.position = zoomTransform.localPosition;
				zoomTran.eulerAngles = zoomTransform.localEulerAngles;
				zoomTran.scale = zoomTransform.localScale;
		}
		
		public void DoZoomTran ()
		{
				tweenPosition.from = transform.localPosition;
				tweenPosition.to = zoomTran.position;
				tweenPosition.ResetToPlay ();
		
				tweenRotation.from = transform.localEulerAngles;
				tweenRotation.to = zoomTran.eulerAngles;
				tweenRotation.ResetToPlay ();
		
				transform.localScale = zoomTran.scale;
		}
		
		public void ShowWeapon ()
		{
				weaponCamera.enabled = true;
		}
		
		public void HideWeapon ()
		{
				weaponCamera.enabled = false;
		}

		#endregion
}
