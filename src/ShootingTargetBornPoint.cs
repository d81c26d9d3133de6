/*
 * Spawn point that keeps a serialized list of target prefabs and places one of them at its own
 * transform. AddTarget accepts a target only while the list is empty, so that path never stores
 * more than one entry. LoadTarget destroys the previously spawned target, clones a random entry,
 * and passes this point's position and rotation to the clone's ShootingTargetController.Init.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 射击目标出生点
/// </summary>
public class ShootingTargetBornPoint : MonoBehaviour
{
	[HideInInspector] public int id;

	[HideInInspector] public ShootingTarget showTarget; // 当前显示目标
	[HideInInspector] public List<Vector3> runAwayPositions = new List<Vector3>();
	[SerializeField] [HideInInspector] private List<ShootingTarget> targets = new List<ShootingTarget>(); // 环境中的射击目标物体

	/// <summary>
	/// 出生点目标数量
	/// </summary>
	public int targetCount{
		get{return targets.Count;}
	}

	/// <summary>
	/// 添加目标
	/// </summary>
	/// <param name="data">Data.</param>
	public void AddTarget(ShootingTarget data)
	{
		// Example: after one target is added, targetCount is 1, and any later AddTarget is
		// ignored, even for a different target.
		if(!targets.Contains(data) && targetCount == 0){
			targets.Add(data);
		}
	}

	/// <summary>
	/// 移除目标
	/// </summary>
	/// <param name="data">Data.</param>
	public void RemoveTarget(ShootingTarget data)
	{
		if(targets.Contains(data)){
			targets.Remove(data);
		}
	}

	/// <summary>
	/// 得到单位
	/// </summary>
	/// <returns>The target.</returns>
	public ShootingTarget GetTarget(int inex)
	{
		// An index at or past the count returns null instead of throwing.
		if(inex < targetCount){
			return targets[inex];
		}
		return null;
	}

	public bool HaveTarget(ShootingTarget data)
	{
		for(int i = 0; i<targetCount; i++){
			// Matching is by name, so any object with the same name counts as already present.
			if(data.name == GetTarget(i).name){
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 随机加载一个目标
	/// </summary>
	public GameObject LoadTarget()
	{
		if(showTarget != null){
			Destroy(showTarget.gameObject);
		}
		GameObject go = null;
		if(targets.Count > 0){
			// The integer Random.Range excludes its maximum, so the index falls between 0 and
			// Count-1.
			ShootingTarget data = targets[Random.Range(0, targets.Count)];
			if(data != null){
				GameObject m = Instantiate(data.gameObject) as GameObject;
				// Copying the prefab's name drops the "(Clone)" suffix Unity adds, which keeps
				// name comparisons in HaveTarget working.
				m.name = data.name;
				showTarget = m.GetComponent<ShootingTarget>();
				Debug.Log(this.transform.name+": LocalPoint_"+transform.localPosition+"  WorldPoint_"+transform.position);
				// The prefab must carry a ShootingTargetController; Init places the clone and
				// caches the components it needs.
				showTarget.GetComponent<ShootingTargetController>().Init(transform.position, transform.rotation);
				go = m;
			}
		}
		return go;
	}
}
