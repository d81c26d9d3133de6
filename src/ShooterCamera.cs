/*
 * Drives the shooter's view. It reports what lies under the screen centre and plays a recoil tilt.
 * In the closeup state it chases a bullet handed over by FollowTarget.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
public class ShooterCamera : MonoBehaviour
{
		private Transform myTran;
	
		[HideInInspector]
		public Vector3 lastHitPoint;
	
		[HideInInspector]
		public float fieldOfView {
				get { return GetComponent<Camera>().fieldOfView;}
				set { GetComponent<Camera>().fieldOfView = value;}
		}
	
		private Transform target;
		private Vector3 startTargetPosition;
		private Vector3 targetPosition;
	
		private bool isFollow;
	
		private float time;
	
		private float moveSpeed = 20;
	
		// Use this for initialization
		void Start ()
		{
				myTran = transform;
	
		}
	
		// Update is called once per frame
		void Update ()
		{
				// Following starts only in TaskComCloseup and more than 0.01 s after FollowTarget
				// stamps time; after that isFollow stays on.
				if (GameManger.state == GameState.TaskComCloseup) {
						if (isFollow && target != null) {

								// The clamp pins moveSpeed at 100 from the first follow frame, so
								// each frame the camera closes deltaTime*100 of the remaining gap.
								moveSpeed += 400;
								moveSpeed = moveSpeed > 100 ? 100 : moveSpeed;

								// While the camera target is within 2 units of the bullet's
								// height, it rises 2 units per second.
								if (Mathf.Abs (targetPosition.y - target.position.y) < 2) {
										targetPosition += Vector3.up * 2 * Time.deltaTime;
								}
								
								if (Mathf.Abs (targetPosition.x - target.position.x) > 0.2f) {
										targetPosition += target.right * Time.deltaTime;
								}
								// x and z are retaken from the bullet every frame, which keeps the
								// camera 1.2 units behind it along world z.
								targetPosition = new Vector3 (target.position.x, targetPosition.y, target.position.z - 1.2f);
								myTran.position += (targetPosition - myTran.position) * Time.deltaTime * moveSpeed;
								if(target != null)
										myTran.LookAt (target);
						} else if (Time.time - time > 0.01f) {
								isFollow = true;
						}
				}
		}
	
		public GameObject GetScreenCenterRayObject ()
		{
				Vector2 screenCenter = new Vector2 (0.5f, 0.5f);
				// The ray goes from the camera through the viewport centre. Its hit point is kept
				// in lastHitPoint for callers such as ShooterController.Fire.
				var ray = GetComponent<Camera>().ViewportPointToRay (new Vector3 (screenCenter.x, screenCenter.y, GetComponent<Camera>().farClipPlane));
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
						lastHitPoint = hit.point;
						return hit.collider.gameObject;
				}
				return null;
		}
	
		public void PlayFireAnimation ()
		{
				TweenRotation rot = GetComponent<TweenRotation> ();
				rot.from = transform.localEulerAngles;
				rot.to = new Vector3 (rot.from.x - 20, rot.from.y, rot.from.z);
				rot.ResetToPlay ();
		}
	
		public void FollowTarget (Transform targetTran)
		{
				this.target = targetTran;
				this.time = Time.time;
				// The camera starts 1.2 behind the bullet and 0.2 to its left. myTran is set in
				// Start, so Start must have run before this.
				startTargetPosition = targetPosition = this.target.position - target.forward * 1.2f - target.right * 0.2f;
				myTran.position = targetPosition;		
				
		}
}
