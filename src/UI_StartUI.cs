using UnityEngine;

public class UI_StartUI : MonoBehaviour {

	public UIEventListener startButton;

	// Use this for initialization
	void Start () {
		AudionManger.inter.Play("GameMusice", true); 
		startButton.onClick+=startButton_OnClick;
		PlayerData.Load();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void startButton_OnClick (GameObject go)
	{
		Application.LoadLevel("SelectLevel");
		AudionManger.inter.Play("UI Button Click");
	}
}
