using UnityEngine;

/// <summary>
/// 射击目标
/// </summary>
public class ShootingTarget: MonoBehaviour
{
	public TargetType type = TargetType.NoDanger; // 目标类型
	[HideInInspector] public TargetState state = TargetState.Standing; // 目标状态
	public ShootingSite[] sites; // 射击位点数据
	public AudioClip deathSound; // 死亡声音
	
	/// <summary>
	/// 目标类型
	/// </summary>
	public enum TargetType
	{
		NoDanger, // 不具有攻击性
		Offensive, // 具有攻击性
	}
	
	/// <summary>
	/// 目标状态
	/// </summary>
	public enum TargetState
	{
		Standing, // 站立 
		Walk, // 走动
		RunAway, // 逃跑
		Alert, // 警惕警报
		GoToAttack, // 前往攻击
		Attack, // 攻击
		Death, // 死亡
		GetAway, // 逃脱
	}

	/// <summary>
	/// 组件初始化时执行
	/// </summary>
	void Awake()
	{
		foreach(ShootingSite site in sites){
			site.hitEvent += OnHit;
		}
	}

	/// <summary>
	/// 说明已经成功死亡 或者 已经逃跑
	/// </summary>
	public bool isGetAwayOrDeath{
		get{
			if(state == TargetState.GetAway || state == TargetState.Death){
				return true;
			}
			return false;
		}
	}


	/// <summary>
	/// 当目标被射击到时 执行
	/// </summary>
	/// <param name="hitPosition">Hit position.</param>
	/// <param name="type">Type.</param>
	void OnHit(Vector3 hitPosition, ShootingSite.SiteType type)
	{
		// 如果目标已死亡 则直接退出.
		if(state == TargetState.Death){
			return;
		}
		switch(type){
		case ShootingSite.SiteType.Head:
			state = TargetState.Death;
			break;
		case ShootingSite.SiteType.Lung:
			state = TargetState.Death;
			break;
		case ShootingSite.SiteType.Heart:
			state = TargetState.Death;
			break;
		case ShootingSite.SiteType.Neck:
			state = TargetState.Death;
			break;
		case ShootingSite.SiteType.Body:
			state = TargetState.Death;
			break;
		}
		// 加载出 被击中 血液效果
		GameObject hitBloodEffect = Resources.Load("Effects/HitBlood", typeof(GameObject)) as GameObject;
		Instantiate(hitBloodEffect, hitPosition, Quaternion.identity);

		// 播放死亡声音
		if(state == TargetState.Death
		   && deathSound != null 
		   && this.GetComponent<AudioSource>() != null)
		{
			this.GetComponent<AudioSource>().clip = deathSound;
			this.GetComponent<AudioSource>().Play();
		}

		Debug.Log("Target Do Hit!");
	}
}
