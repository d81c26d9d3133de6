/*
 * Drives one shared panel in two modes: the in-game panel opened by ShowPuashUI, which freezes
 * time and hides GameUI, and the end-of-level result opened by ShowGameOverUI. All static methods
 * reach the single instance held in inter, so Start must have run before any of them is called.
 * Each time the panel is shown, the continue button's onClick is cleared and wired again. That one
 * button therefore acts as play, next, back or restart, depending on how the panel was opened.
 */
using UnityEngine;

public class GameOverUI : MonoBehaviour
{
	private static GameOverUI inter;
	
	public UILabel goldLabel;
	public UILabel uiTip;
	public UILabel hitInfo;
	public UILabel continueButtonLabel;
	public UIEventListener backButton;
	public UIEventListener continueButton;
	
	private GameLevelData nextLevelData;
	// Use this for initialization
	void Start ()
	{
		inter = this;
		// The back button is wired once here, while the continue button is rewired on every show.
		backButton.onClick += backButton_OnClick;
		// Hidden right after inter is set, so the panel stays invisible until a static Show call.
		this.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void backButton_OnClick(GameObject go)
	{
		GameOverUI.HideGameOverUI();
		// HidePuashUI puts timeScale back to 1 before leaving the scene; Time.timeScale is global
		// and is not reset by a scene load.
		GameOverUI.HidePuashUI();
		Application.LoadLevel("SelectLevel");
	}

	void restartButton_OnClick(GameObject go)
	{
		// Reloads the current scene by name, which restarts the level.
		Application.LoadLevel(Application.loadedLevelName);
	}

	void hidePuashUI_OnClick(GameObject go)
	{
		GameOverUI.HidePuashUI();
	}
	
	void nextLevelButton_OnClick(GameObject go)
	{
		// Loads only an open level; ShowGameOverUI calls OpenLevel on this data before wiring this
		// handler.
		if(nextLevelData.isOpen){
			GameManger.SetLevelData(nextLevelData);
			Application.LoadLevel(nextLevelData.SceneName);
		}
	}
	
	//==========================================
	
	/// <summary>
	/// Shows the puash UI.
	/// </summary>
	public static void ShowPuashUI()
	{
		inter.goldLabel.text = PlayerData.playerGold.ToString();
		inter.uiTip.text = "Game Pause";
		inter.hitInfo.text = GameManger.killInfoString;
		inter.continueButtonLabel.text = "Play";

		// Assigning null drops handlers left from earlier shows, so one click fires only the
		// handler added below.
		inter.continueButton.onClick = null;
		inter.continueButton.onClick += inter.hidePuashUI_OnClick;
		
		inter.gameObject.SetActive(true);
		
		// A timeScale of 0 freezes time-scaled movement; HidePuashUI sets it back to 1.
		Time.timeScale = 0;
		GameUI.Hide();
	}

	/// <summary>
	/// Hides the puash UI.
	/// </summary>
	public static void HidePuashUI()
	{
		inter.gameObject.SetActive(false);
		Time.timeScale = 1;
		GameUI.Show();
	}

	/// <summary>
	/// Shows the game over UI.
	/// </summary>
	public static void ShowGameOverUI()
	{
		// The overload without arguments always shows the losing outcome.
		GameOverUI.ShowGameOverUI(false);
	}
	
	/// <summary>
	/// Shows the game over UI.
	/// </summary>
	public static void ShowGameOverUI( bool isWin )
	{
		GameUI.Hide();
		
		inter.goldLabel.text = PlayerData.playerGold.ToString();

		inter.continueButton.onClick = null;
		// Unlike ShowPuashUI, this path leaves Time.timeScale unchanged.
		inter.gameObject.SetActive(true);
		inter.hitInfo.text = GameManger.killInfoString;
		
		if(isWin){
			inter.uiTip.text = "You Win";
			inter.nextLevelData = GameManger.getCurLevelData.nextLevel;
			// A null nextLevel means no level follows, so the button sends the player back to
			// level selection.
			if(inter.nextLevelData == null){
				inter.continueButtonLabel.text = "Back";
				inter.continueButton.onClick += inter.backButton_OnClick;
			}
			else{
				inter.continueButtonLabel.text = "Next";
				inter.continueButton.onClick += inter.nextLevelButton_OnClick;
				// Unlocking here lets the isOpen check in nextLevelButton_OnClick pass.
				inter.nextLevelData.OpenLevel();
			}
		}
		else
		{
			inter.uiTip.text = "You Lose";
			inter.continueButtonLabel.text = "Restart";
			inter.continueButton.onClick += inter.restartButton_OnClick;
		}
		
		
	}
	
	/// <summary>
	/// Hides the game over UI.
	/// </summary>
	public static void HideGameOverUI()
	{
		inter.gameObject.SetActive(false);
	}
}
