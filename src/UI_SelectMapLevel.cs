/*
 * Map page of level buttons that owns the static curSelectData, which UI_SelectLevelUI reads.
 * Start wires every child button and preselects the highest open level, ranked by group and level
 * ID. It then centres the scroll view on that button's page. If nothing was selected, it falls
 * back to the first button. Update recolours the page indicator dots whenever a different page
 * becomes centred.
 */
using UnityEngine;

public class UI_SelectMapLevel : MonoBehaviour
{	
	/// <summary>
	/// Being static, the field keeps its value across scene loads.
	/// </summary>
	public static GameLevelData curSelectData; // 当前选中的场景数据

	public UIEventListener[] taskButtons;
	private UIDragScrollView[] dragSVs;
	private UIScrollView uiScrollView;
	private UICenterOnChild uiCenterClild;
	public GameObject[] pages;
	public UISprite[] pagePoints;
	private GameObject curPage;
	
	// Use this for initialization
	void Start ()
	{
		AudionManger.inter.Play("GameMusice", true);
		
		// Replaces any inspector-assigned array with every UIEventListener under this object.
		taskButtons = this.GetComponentsInChildren<UIEventListener>();
		dragSVs = this.GetComponentsInChildren<UIDragScrollView>();
		uiScrollView = this.GetComponentInChildren<UIScrollView>();
		uiCenterClild = this.GetComponentInChildren<UICenterOnChild>();
		int openLevelVID = 0;
		for(int i=0; i<taskButtons.Length; i++){
			taskButtons[i].onClick += taskButton_OnClick;
			UI_TaskSelectObject taskObject = taskButtons[i].GetComponent<UI_TaskSelectObject>();
			// Example: group 1, level 3 gives 103, which outranks group 0, level 12 at 12; the
			// order holds while levelID stays below 100.
			int curLevelGroupVID = taskObject.levelGroupID*100+taskObject.levelID;
			Debug.Log(curLevelGroupVID.ToString());
			// A strictly greater key is required, so on a tie the earlier button keeps the
			// selection.
			if(taskObject.curLevelData.isOpen && curLevelGroupVID > openLevelVID){
				curSelectData = taskObject.curLevelData;
				openLevelVID = curLevelGroupVID;
				Transform tran = taskButtons[i].gameObject.GetComponentInParent<UIDragScrollView>().transform;
				
				uiCenterClild.Recenter();
				uiCenterClild.CenterOn(tran);
				
				// Scrolls by the negated world position of the page, then Drag and Recenter snap
				// onto the nearest page.
				uiScrollView.MoveAbsolute(-tran.position);
				uiScrollView.Drag();
				uiCenterClild.Recenter();
				
				Debug.LogWarning("AAA"+curSelectData.levelID+uiCenterClild.centeredObject.name+"  "+tran.name);
			}
		}
		
		// 如果没有选中任何关卡 则选择第一个关卡
		if(curSelectData == null){
			// This fallback requires at least one button.
			taskButton_OnClick(taskButtons[0].gameObject);
		}
	}
	
	void Update()
	{
		// The dots are recoloured only when the centred page changes, not every frame.
		if(curPage != uiCenterClild.centeredObject){
			curPage = uiCenterClild.centeredObject;
			Debug.Log(curPage.name);
			for(int i=0; i<pages.Length; i++){
				if(uiCenterClild.centeredObject.name == pages[i].name){
					// 改变下标选中图片
					for(int j=0; j<pagePoints.Length; j++){
						// Page i lights dot i, so pages and pagePoints must be in the same order.
						if(i == j){
							pagePoints[j].color = Color.yellow;
						}
						else{
							pagePoints[j].color = Color.gray;
						}
					}
				}
			}
		}
		
	}

	void taskButton_OnClick(GameObject go)
	{
		curSelectData = go.GetComponent<UI_TaskSelectObject>().curLevelData;

		AudionManger.inter.Play("UI Level Button");
	}
}
