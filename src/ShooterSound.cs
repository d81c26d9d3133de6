/*
 * Plays the two footstep clips in turn every 0.5 s while the ShooterController on this object is
 * in Move. Every other state is silent.
 */
using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class ShooterSound : MonoBehaviour
{
		public AudioClip	defualtFootstep01;
		public AudioClip defualtFootsetp02;
		           
		private int setpNumber = 0;
		private float setpTimeNote;
		private float setpSpeed = 0.5f;
		private ShooterController shooter;

		// Use this for initialization
		void Start ()
		{
				shooter = GetComponent<ShooterController> ();
		}
	
		// Update is called once per frame
		void Update ()
		{
				ShooterState state = shooter.getState;
				switch (state) {
				case ShooterState.Idle:
						break;
				case ShooterState.Move:
						if (Time.time - setpTimeNote > setpSpeed) {
			
								setpTimeNote = Time.time;
								// The index flips before the clip is chosen, so the first step
								// plays the second clip: 0 becomes 1 and selects
								// defualtFootsetp02.
								setpNumber = setpNumber == 0 ? 1 : 0;    
								if (setpNumber == 0) {
										GetComponent<AudioSource> ().clip = defualtFootstep01;
										GetComponent<AudioSource> ().Play ();
								} else {
										GetComponent<AudioSource> ().clip = defualtFootsetp02;
										GetComponent<AudioSource> ().Play ();
								}
						}
						break;
				}
		}
}
