/*
 * Each frame, picks a clip on animationCom from the state of the ShootingTarget on the same
 * object. A state change zeroes waitTime so that Standing picks a new idle clip at once. The Walk,
 * Alert, RunAway and Death states start their clip only when it is not already the assigned clip
 * and is not null.
 */
using UnityEngine;

[RequireComponent(typeof(ShootingTarget))]
public class ShootingTargetAnimation : MonoBehaviour
{
	
	public Animation animationCom;
	
	public AnimationClip[] standingAnimations;
	public AnimationClip walkAnimation;
	public AnimationClip runAwayAnimation;
	public AnimationClip alertAnimation;
	public AnimationClip[] attackAnimation;
	public AnimationClip hitAnimation;
	public AnimationClip deathAnimation;

	private ShootingTarget shootingTarget;
	private ShootingTarget.TargetState curState;
	private float time;
	private float waitTime;

	void Start()
	{
		shootingTarget = GetComponent<ShootingTarget>();
	}
	
	void Update()
	{
		//当前动作状态
		if(curState != shootingTarget.state)
		{
			curState = shootingTarget.state;
			// Zero makes the Standing timer test pass on the first frame in that state.
			waitTime = 0;
		}
		switch(shootingTarget.state)
		{
		case ShootingTarget.TargetState.Standing:			
			// With waitTime 4 set at time 10, a new idle clip is picked after time 14, or sooner
			// if the clip stops.
			if(Time.time - time > waitTime || animationCom.isPlaying == false)
			{
				time = Time.time;
				// The integer overload excludes the maximum, so the wait is 3 to 6 whole seconds.
				waitTime = Random.Range(3, 7);
				AnimationClip animationClip = standingAnimations[Random.Range(0, standingAnimations.Length)];
				// When the same idle clip comes up again, it keeps playing without a restart.
				if(animationCom.clip != animationClip && animationClip!=null)
				{
					animationCom.clip = animationClip;
					animationCom.CrossFade(animationClip.name, 0.3f);
				}
			}
			break;
		
		case ShootingTarget.TargetState.Walk:			
			// This clip check stops the walk clip from being restarted every frame.
			if(animationCom.clip != walkAnimation && walkAnimation!=null)
			{
				animationCom.clip = walkAnimation;
				animationCom.Play();
			}			
			break;
		
		case ShootingTarget.TargetState.Alert:			
			if(animationCom.clip != alertAnimation && alertAnimation!=null)
			{
				animationCom.clip = alertAnimation;
				animationCom.Play();
			}			
			break;
		
		case ShootingTarget.TargetState.RunAway:			
			if(animationCom.clip != runAwayAnimation && runAwayAnimation!=null)
			{
				animationCom.clip = runAwayAnimation;
				animationCom.Play();
			}
			break;
		
		case ShootingTarget.TargetState.GoToAttack:

			break;

		case ShootingTarget.TargetState.Attack:			

			break;
		
		case ShootingTarget.TargetState.Death:			
			if(animationCom.clip != deathAnimation && deathAnimation!=null)
			{
				Debug.Log("Play Death Animation!");
				animationCom.clip = deathAnimation;
				animationCom.Play();
			}
			break;			
		}
	}	
}
