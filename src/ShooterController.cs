/*
 * Moves the shooter between two nav-mesh points, aims its camera by drag or touch, and fires by
 * raycasting from the screen centre. Init must run first: it enables both cameras, spawns the
 * GameManger weapon under the weapon camera and sets the flag Update waits for. Fire reports to
 * GameManger.Hit and runs FireZoom. Closeup plays a slowed bullet shot whose end calls
 * GameManger.GameOver.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof(NavMeshAgent))]
public class ShooterController : MonoBehaviour
{
		private bool isInit = false;
		private NavMeshAgent navAgent;
	
		[HideInInspector]
		public ShooterCamera shooterCamera;
		[HideInInspector]
		public ShooterWeaponCamera shooterWeaponCamera;

		private GunController gunController;

		/// <summary>
		/// leftPoint and rightPoint are set from outside and must be assigned before Shift runs.
		/// </summary>
		[HideInInspector]
		public Transform leftPoint;
		[HideInInspector]
		public Transform rightPoint;

		private Vector3 cameraStartEulerAngles;

		private Vector3 mouseDownPosition;
	
		private bool _isZoom;
		public bool isZoom {
				get { return _isZoom; }
		}
	
		private ShooterState state;
		public ShooterState getState {
				get{ return state;}
		}

		private ShooterWeapon shooterWeapon;
		public ShooterWeapon curWeapon {
				get{ return shooterWeapon;}
		}
	
		private float cameraRotateSpeed = 30;
	
		public  void Init ()
		{
				gameObject.SetActive (true);
				navAgent = GetComponent<NavMeshAgent> ();

				shooterCamera = GetComponentInChildren<ShooterCamera> ();
				shooterCamera.GetComponent<Camera>().enabled = true;
				shooterCamera.transform.localEulerAngles = Vector3.zero;
	
				shooterWeaponCamera = GetComponentInChildren<ShooterWeaponCamera> ();
				shooterWeaponCamera.GetComponent<Camera>().enabled = true;

				// With no current weapon, shooterWeapon stays null, and Fire, FireZoom and Closeup
				// all need curWeapon.
				if (GameManger.curUseWeapon != null) {
						GameObject weaponObj = Instantiate (GameManger.curUseWeapon.shooterWeapon) as GameObject;
						// The parent must be set before weapon.Init, because Init reads the
						// ShooterWeaponCamera from its parent.
						weaponObj.transform.parent = shooterWeaponCamera.transform;
						ShooterWeapon weapon = weaponObj.GetComponent<ShooterWeapon> ();
						shooterWeapon = weapon;
						if (weapon != null) {
								weapon.Init ();
								weapon.DoDefaultTran ();
						} else {
								Debug.LogError ("Not have weapon!");
						}
				}
		
				cameraStartEulerAngles = shooterCamera.transform.localEulerAngles;
	
				isInit = true;
		}
	
		// Update is called once per frame
		void Update ()
		{
				if (!isInit)
						return;
		
				// Outside Gaming, every frame halts the nav agent and sets Idle, so a shift in
				// progress stops.
				if (GameManger.state != GameState.Gaming) {
						StopShift ();
						return;
				}
		
				// sightTarget is refreshed each frame. It is null unless the centre ray hits a
				// ShootingSite-tagged collider.
				GameObject hitObject = shooterCamera.GetScreenCenterRayObject ();
				if (hitObject != null) {
						if (hitObject.tag == "ShootingSite") {
								_sightTarget = hitObject.GetComponent<ShootingSite> ();
						} else {
								_sightTarget = null;
						}
				} else {
						_sightTarget = null;
				}
				
				// Keyboard and mouse controls exist only in the editor; the touch handling below
				// runs on any platform.
				if (Application.platform == RuntimePlatform.WindowsEditor ||
						Application.platform == RuntimePlatform.OSXEditor) {
						//Shift Left
						if (Input.GetKeyDown (KeyCode.A))
								Shift (true);
						//Shift Right
						if (Input.GetKeyDown (KeyCode.D))
								Shift (false);
						//Stop Shift
						if (Input.GetKeyUp (KeyCode.D) || Input.GetKeyUp (KeyCode.A))
								StopShift ();
						//Shoot
						if (Input.GetKeyDown (KeyCode.LeftShift))
								Fire ();
						//Change Zoom
						if (Input.GetKeyDown (KeyCode.Space)) {
								Zoom ();
						}

						if (Input.GetMouseButtonDown (0)) {
								mouseDownPosition = Input.mousePosition;
						}

						// The anchor is reset after each call, so rotation follows the per-frame
						// mouse delta rather than the offset from the first press.
						if (Input.GetMouseButton (0)) {
								RotateCamera (Input.mousePosition - mouseDownPosition);
								mouseDownPosition = Input.mousePosition;
						}	
				}
		
				// Only the first touch steers, and it shares the anchor field the mouse uses.
				if (Input.touchCount > 0) {
						if (Input.GetTouch (0).phase == TouchPhase.Began) {
								mouseDownPosition = Input.GetTouch (0).position;
						}
						if (Input.GetTouch (0).phase == TouchPhase.Moved) {
								RotateCamera (Input.GetTouch (0).position - new Vector2 (mouseDownPosition.x, mouseDownPosition.y));
								mouseDownPosition = Input.GetTouch (0).position;
						}
				}
			
		}
	
		public void Shift (bool left)
		{
				if (left) {
						navAgent.SetDestination (leftPoint.position);
				} else {
						navAgent.SetDestination (rightPoint.position);
				}
				state = ShooterState.Move;
		}
	
		public void StopShift ()
		{
				navAgent.Stop ();
				state = ShooterState.Idle;
		}
	
		public void Fire ()
		{
				if (state == ShooterState.Reload || state == ShooterState.Fire)
						return;

				GameObject hitTarget = shooterCamera.GetScreenCenterRayObject ();
				if (hitTarget != null) {
						if (hitTarget.tag == "ShootingSite") {
								ShootingSite site = hitTarget.GetComponent<ShootingSite> ();
								// A site whose target is dead is reported exactly like an empty
								// shot.
								if(site.shootingTarget.state != ShootingTarget.TargetState.Death) {
										GameManger.Hit (shooterCamera.lastHitPoint, site);
										Debug.Log ("Hit:" + site.name);
								}
								else {
										GameManger.Hit (Vector3.zero, string.Empty);
								}
						} else {
								// Colliders that are not sites report their tag.
								GameManger.Hit (shooterCamera.lastHitPoint, hitTarget.tag);
						}
						
				} else {
						GameManger.Hit (Vector3.zero, string.Empty);
				}
		
				shooterCamera.PlayFireAnimation ();
				StartCoroutine (FireZoom ());
		}
	
		public ShootingSite sightTarget {
				get{ return _sightTarget;}
		}

		private ShootingSite _sightTarget;

		IEnumerator FireZoom ()
		{
				// The pre-shot state is restored after 0.3 s plus fireInterval (1.8 s with the
				// default 1.5). Any state set in the meantime is overwritten, and Fire stays
				// blocked until then.
				ShooterState backState = state;
				state = ShooterState.Fire;
				curWeapon.Fire ();
				yield return new WaitForSeconds (0.3f);
				Zoom (false);
				yield return new WaitForSeconds (curWeapon.fireInterval);
				state = backState;
		}
	
		void RotateCamera (Vector2 rotateSpeed)
		{
				// Horizontal drag turns about y and vertical drag about x, scaled by 0.1 and
				// clamped to length 1. A 30-pixel horizontal drag gives (0,-3,0), clamped to
				// (0,-1,0); at 30 fps that adds 1 degree to y, or 0.3 when zoomed. A zero drag
				// stays zero.
				Vector3 delta = new Vector3 (rotateSpeed.y, -rotateSpeed.x, 0) * 0.1f;
				delta = delta.magnitude > delta.normalized.magnitude ? delta.normalized : delta;
				float zoomFactor = 1;
				if (_isZoom)
						zoomFactor = 0.3f;
				shooterCamera.transform.localEulerAngles -= delta * Time.deltaTime * cameraRotateSpeed * zoomFactor;	

		}
	
		public void Zoom ()
		{
				Zoom (!_isZoom);
		}
	
		public void Zoom (bool on)
		{
				_isZoom = on;
		}
	
	public void Closeup (Vector3 hitPosition, ShootingSite hitTarget)
	{
			// Time slows to 5% for the bullet flight; CloseupOver sets it back to 1.
			Time.timeScale = 0.05f;
			Zoom (false);
			curWeapon.weaponCamera.enabled = false;
			// Once detached, the camera can follow the bullet without inheriting the shooter's
			// movement.
			shooterCamera.transform.parent = null;

			// The weapon camera is off, so moving the weapon to layer 0 lets the main camera draw
			// it.
			NGUITools.SetLayer (curWeapon.gameObject, 0);

			if (curWeapon.bullet != null) {
					GameObject bullet = Instantiate (curWeapon.bullet, curWeapon.muzzle.transform.position, curWeapon.muzzle.transform.rotation) as GameObject;
					bullet.transform.LookAt (hitTarget.transform);
					bullet.GetComponent<ShooterWeaponBullet> ().Fire (CloseupOver, hitPosition, hitTarget);
					shooterCamera.FollowTarget (bullet.transform);
			}

	}
	
	/// <summary>
	/// The bullet calls this when its tween ends. It applies the hit to the site, restores normal
	/// time and calls GameOver.
	/// </summary>
	private void CloseupOver (Vector3 hitPosition, ShootingSite hitTarget)
	{
			hitTarget.DoHit (hitPosition);
			Time.timeScale = 1;
			GameManger.GameOver(true ,2);
	}
}
