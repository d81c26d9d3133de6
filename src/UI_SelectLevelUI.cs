/*
 * Level-select detail panel that reads the static UI_SelectMapLevel.curSelectData every frame and
 * builds its task text with NGUI colour tags. The go button loads the selected level's scene after
 * storing it in GameManger. OnValidate reruns Update in the editor so the labels preview there.
 */
using UnityEngine;

public class UI_SelectLevelUI : MonoBehaviour
{	
	public UILabel curSelectGroupName;
	public UILabel goldLabel;
	public UILabel taskInfo;
	public UILabel taskAwardGold;
	
	public UIEventListener backButton;
	public UIEventListener goButton;

	void OnValidate()
	{
		// 如果游戏不在运行中
		if(!Application.isPlaying){
			// Refreshes the labels when inspector values change outside play mode; nothing happens
			// until a level is selected.
			Update();
		}
	}

	// Use this for initialization
	void Start ()
	{
		backButton.onClick += backButton_OnClick;
		goButton.onClick += goButton_OnClick;
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(UI_SelectMapLevel.curSelectData != null){
			GameLevelData data = UI_SelectMapLevel.curSelectData;
			string str = string.Empty;
			for(int i=0; i<data.taskCount; i++){
				GameTaskObject obj = data.GetTask(i);
				str += "[Target]\n";
				// Each bracketed six-digit hex is an NGUI colour tag that colours the text after
				// it.
				str += "[4fc925]"+obj.target.name+"\n\n[ffffff]";
				str += "[Task]\n";
				// Adds the hitSite text, " Kill", a line break, then "Count:" and hitCount; tasks
				// are appended one after another with no separator.
				str += "[d73434]"+obj.hitSite.ToString()+" Kill[ffe400]\nCount:"+obj.hitCount;
			}
			this.curSelectGroupName.text = "["+data.inGroup.groupName+"]";
			goldLabel.text = PlayerData.playerGold.ToString();
			taskInfo.text = str;
			taskAwardGold.text = UI_SelectMapLevel.curSelectData.AwardGold.ToString();
		}
	}
	
	void backButton_OnClick(GameObject go)
	{
		Application.LoadLevel("Start");
	}
	
	void goButton_OnClick(GameObject go)
	{
		if(UI_SelectMapLevel.curSelectData != null){
			// In the editor, locked levels can be loaded too; in a build, only open levels can.
			if(Application.isEditor){
				GameManger.SetLevelData(UI_SelectMapLevel.curSelectData);
				Application.LoadLevel(UI_SelectMapLevel.curSelectData.SceneName);
			}
			else{
				if(UI_SelectMapLevel.curSelectData.isOpen){
					GameManger.SetLevelData(UI_SelectMapLevel.curSelectData);
					Application.LoadLevel(UI_SelectMapLevel.curSelectData.SceneName);
				}
				else{
					
				}
			}
		}
	}
}
