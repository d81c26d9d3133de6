/*
 * In-game HUD that forwards touch buttons to GameManger.mainShooter and mirrors game state each
 * frame in the alert bar, the task text and the sighted-target label. The static Show and Hide act
 * on the instance stored in inter, which lets GameOverUI swap this HUD with its own panel. Start
 * hides the object, so Update runs only after Show makes it active again.
 */
using UnityEngine;

public class GameUI : MonoBehaviour
{
	private static GameUI inter;

	public UILabel gameTaskLabel;
	public UILabel sightTargetInfoLabel;
	public UISlider alertBar;
	public TweenAlpha alertBarTween;
	
	public UIEventListener puashButton;
	public UIEventListener hyperopiaButton;
	public UIEventListener fireButton;
	public UIEventListener leftMoveButton;
	public UIEventListener rightMoveButton;
	
	void Awake()
	{
		// Set in Awake so that other scripts can call Show or Hide from their own Start.
		inter = this;
		// 停止大厅音乐
		AudionManger.inter.StopMusice();
	}
	
	// Use this for initialization
	void Start ()
	{
		puashButton.onClick += puashButton_OnClick;
		hyperopiaButton.onClick += hyperopiaButton_OnClick;
		fireButton.onClick += fireButton_OnClick;
		
		leftMoveButton.onPress += leftMoveButton_OnPress;
		rightMoveButton.onPress += rightMoveButton_OnPress;
		
		// The handlers stay subscribed while the object is inactive and fire again once Show
		// reactivates it.
		this.gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update ()
	{
		if(GameManger.mainShooter != null){
			// Every frame is skipped until a main shooter exists.
			this.alertBar.value = GameManger.GameTimeValue;

			// 如果警示值已经满了 并且动画已经播放结束 则播放一次警示动画
			if(this.alertBar.value >= 1 && !this.alertBarTween.enabled){
				// The tween is restarted only when it is not running, so while the bar stays full
				// the warning replays once per finished tween rather than every frame.
				this.alertBarTween.ResetToPlay();
			}

			this.gameTaskLabel.text = GameManger.GameTaskInfoStr;
			if(GameManger.mainShooter.sightTarget != null){
				this.sightTargetInfoLabel.gameObject.SetActive(true);
				// The label shows the target object's name, then a space, then its type.
				this.sightTargetInfoLabel.text = GameManger.mainShooter.sightTarget.shootingTarget.name+" "+GameManger.mainShooter.sightTarget.type;
			}
			else{
				this.sightTargetInfoLabel.gameObject.SetActive(false);
			}
		}
	}
	
	void puashButton_OnClick(GameObject go)
	{
		GameOverUI.ShowPuashUI();
	}
	
	void hyperopiaButton_OnClick(GameObject go)
	{
		if(GameManger.mainShooter == null){
			return;
		}
		GameManger.mainShooter.Zoom();
	}
	
	void fireButton_OnClick(GameObject go)
	{
		if(GameManger.mainShooter == null){
			return;
		}
		GameManger.mainShooter.Fire();
	}

	/// <summary>
	/// A press starts Shift(true) and a release calls StopShift; the right button mirrors this with
	/// Shift(false).
	/// </summary>
	void leftMoveButton_OnPress(GameObject go, bool isPress)
	{
		if(GameManger.mainShooter == null){
			return;
		}
		if(isPress){
			GameManger.mainShooter.Shift(true);
		}
		else{
			GameManger.mainShooter.StopShift();
		}
	}
	
	void rightMoveButton_OnPress(GameObject go, bool isPress)
	{
		if(GameManger.mainShooter == null){
			return;
		}
		if(isPress){
			GameManger.mainShooter.Shift(false);
		}
		else{
			GameManger.mainShooter.StopShift();
		}
	}

	//==========================================
	
	/// <summary>
	/// Shows the UI.
	/// </summary>
	public static void Show()
	{
		// Ads are hidden before the HUD reappears.
		ADManger.Hide();
		inter.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Hides the UI.
	/// </summary>
	public static void Hide()
	{
		inter.gameObject.SetActive(false);
	}

}
