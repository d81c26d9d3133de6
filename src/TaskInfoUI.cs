/*
 * Task briefing panel. Awake registers the instance, wires the start button and hides the panel.
 * While active, Update refreshes the task text and award from GameManger each frame. Pressing
 * start calls GameManger.HideTask and then Hide, which also shows an ad.
 */
using UnityEngine;

public class TaskInfoUI : MonoBehaviour
{
	private static TaskInfoUI inter;

	public UILabel taskStr;
	public UILabel awardGoldLabel;
	public UIEventListener startButton;
	
	void Awake()
	{
		inter = this;
		startButton.onClick += startButton_OnClick;
		
		this.gameObject.SetActive(false);
	}

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
		taskStr.text = GameManger.GameTaskInfoStr;
		// Reading the award requires GameManger to already hold current level data.
		awardGoldLabel.text = GameManger.getCurLevelData.AwardGold.ToString();
	}

	void startButton_OnClick(GameObject go)
	{
		GameManger.HideTask();
		Hide();
	}

	//========================================

	public static void Show()
	{
		inter.gameObject.SetActive(true);
	}
	
	public static void Hide()
	{
		// Ads are shown as the briefing closes, the reverse of GameUI.Show.
		ADManger.Show();
		inter.gameObject.SetActive(false);
	}
}
