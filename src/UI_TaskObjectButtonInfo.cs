using UnityEngine;

/// <summary>
/// UI_任务对象的持有信息
/// </summary>
[RequireComponent(typeof(UI_TaskSelectObject))]
public class UI_TaskObjectButtonInfo : MonoBehaviour
{
	// 当前挂点的数据
	private UILabel taskLabel; //　显示任务编号
	private GameObject lockObject; // 显示已锁定对象
	private UI_TaskSelectObject taskObject; // 任务对象
	
	[ContextMenu("Execute")]
	// Use this for initialization
	void Awake ()
	{
		this.taskObject = this.GetComponent<UI_TaskSelectObject>();
		this.taskLabel = this.GetComponentInChildren<UILabel>();
		this.lockObject = this.transform.Find("Lock").gameObject;
		
		taskObject.curLevelData.LoadOpenInfo();
		// 如果存在任务标签则显示名称
		if(taskLabel != null ){
			string taskNumberStr = "Level"+(this.taskObject.levelID+1);
			taskLabel.text = taskNumberStr;
			this.gameObject.name = taskNumberStr;
		}
		
		// 根据关卡解锁情况 显示信息
		if(taskLabel != null && taskObject != null){
			if(taskObject.curLevelData.isOpen){
				// 如果已经解锁 则显示关卡数字信息
				taskLabel.gameObject.SetActive(true);
				this.lockObject.SetActive(false);
			}
			else{
				// 否则显示 锁定图片.
				taskLabel.gameObject.SetActive(false);
				this.lockObject.SetActive(true);
			}
		}
		
	}
	
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}
}
