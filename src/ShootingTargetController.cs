/*
 * Moves a spawned target with a NavMeshAgent as a small state machine over ShootingTarget.state.
 * Standing waits a random time and then walks to a random point near the spawn. Walk returns to
 * Standing when the path ends, RunAway follows given points to GetAway, and Death shuts the agent
 * and this component off. Init must run first because it caches the components that Update,
 * ToAlert and ToRunAway use. ToAlert and ToRunAway are triggers from outside.
 */
using UnityEngine;

/// <summary>
/// 射击目标控制器
/// </summary>
[RequireComponent(typeof(ShootingTarget))]
[RequireComponent(typeof(NavMeshAgent))]
public class ShootingTargetController : MonoBehaviour
{
	private NavMeshAgent navAgent;
	private ShootingTarget shootingTarget; // 射击目标状态数据

	private Vector3 startPosition; // 出生位置
	private Vector3 targetPosition; // 目标位置
	
	private Transform myTran;
	/// <summary>
	/// Holds the Time.time at which the current wait began.
	/// </summary>
	private float time = 0;

	private float waitTime = 6; // 静待时间

	private Vector3[] runawayPosition;
	private int curRunAwayPointNO;

	public void Init(Vector3 position, Quaternion rotation)
	{
		// In edit mode Init does nothing, so nothing is cached.
		if(!Application.isPlaying){
			return;
		}
		myTran = this.transform;
		navAgent = this.GetComponent<NavMeshAgent>();
		shootingTarget = this.GetComponent<ShootingTarget>();
			
		this.startPosition = position;
		// Warp teleports the agent to the spawn point instead of walking it there.
		navAgent.Warp(position);
		myTran.rotation = rotation;
		
		// The integer Random.Range gives a whole-second wait from 4 to 15.
		this.waitTime = Random.Range(4, 16);
		this.time = Time.time;

		// 如果游戏在运行中
		if(GameManger.state == GameState.Gaming )
		{
			// The destination is the spawn point itself, so the target soon loses its path and
			// Walk switches it to Standing.
			navAgent.SetDestination(position);
			this.shootingTarget.state = ShootingTarget.TargetState.Walk; // 当初始化后执行一次走动动画.	
		}
		
		Debug.Log(this.transform.name+":"+position);

	}

	void Update()
	{
		// Only the Gaming and GameOver states drive targets.
		if(GameManger.state != GameState.Gaming & GameManger.state != GameState.GameOver){
			return;
		}
		// 如果此目标已经死亡 则不执行此方法
		if(shootingTarget.state == ShootingTarget.TargetState.Death){
			navAgent.Stop();
			navAgent.enabled = false;
			// Disabling this component stops all later Update calls.
			this.enabled = false;
			return;
		}

		// 如果此目标没有死亡
		switch(this.shootingTarget.state)
		{
		case ShootingTarget.TargetState.Standing:
			// Example: with time 10 and waitTime 7, the target starts walking on the first frame
			// after Time.time passes 17.
			if(Time.time - time > waitTime){
				time = Time.time;
				waitTime = Random.Range(4, 16);
				shootingTarget.state = ShootingTarget.TargetState.Walk;
				// The new goal is a random position within range 8 of the spawn point.
				targetPosition = GameTool.GetRandomInRangePosition(startPosition, 8);
				navAgent.SetDestination(targetPosition);
			}
			break;
		case ShootingTarget.TargetState.Walk:
			if(!navAgent.hasPath){
				shootingTarget.state = ShootingTarget.TargetState.Standing;
				// 当行动到目标点后停止寻路移动.
				navAgent.Stop();
			}
			break;
		case ShootingTarget.TargetState.RunAway:
			// The current point is set as destination every frame. When the agent reports no path,
			// the index advances. Example: with 2 points, GetAway is set once the index reaches 2.
			if(curRunAwayPointNO < runawayPosition.Length){
				navAgent.SetDestination(runawayPosition[curRunAwayPointNO]);
			}
			else{
				shootingTarget.state = ShootingTarget.TargetState.GetAway;
			}
			if(!navAgent.hasPath){
				curRunAwayPointNO ++;
			}
			break;
		case ShootingTarget.TargetState.GoToAttack:
			break;
		case ShootingTarget.TargetState.Attack:
			break;
		case ShootingTarget.TargetState.Death:
			
			break;
		}
	}

	public void ToAlert()
	{
		// Only the calm states Standing and Walk can switch to Alert.
		if(shootingTarget.state == ShootingTarget.TargetState.Standing || shootingTarget.state == ShootingTarget.TargetState.Walk){
			shootingTarget.state = ShootingTarget.TargetState.Alert;
			navAgent.Stop();
		}
	}

	public void ToRunAway(Vector3[] runAwayPoints)
	{
		if(shootingTarget.state == ShootingTarget.TargetState.Death){
			return;
		}
		// Each call doubles the speed again; for example 3.5 becomes 7 and then 14.
		navAgent.speed = navAgent.speed*2;
		this.shootingTarget.state = ShootingTarget.TargetState.RunAway;
		runawayPosition = runAwayPoints;
		switch(shootingTarget.type){
		case ShootingTarget.TargetType.NoDanger:
			break;
		case ShootingTarget.TargetType.Offensive:
			break;
		}
	}
}
