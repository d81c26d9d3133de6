/*
 * On Escape (the Android back key), asks the cross-promotion class on the UI thread whether it
 * handled the press.
 */
using UnityEngine;

public class StartSceneQuit : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (Application.platform == RuntimePlatform.Android) {

				AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
				AndroidJavaClass cp = new AndroidJavaClass ("com.jcyggame.crosspromotion.ZYCrossPromotion");

				//Access methods of currentActivity
				currentActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
							// A true result means the back press was consumed, so no exit prompt
							// is shown.
							if(cp.CallStatic<bool>("onBackPressed"))
									return;
							cp.CallStatic("showExitCP");
					
				}));
			}
		}
	}
}
