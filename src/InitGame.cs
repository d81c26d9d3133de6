/*
 * Sets the app up in Awake. On Android it first configures the cross-promotion Java class on the
 * activity's UI thread. It then starts ads and analytics, loads the Start scene, turns on
 * immersive mode and keeps the screen awake.
 */
using UnionAssets.FLE;
using UnityEngine;

public class InitGame : MonoBehaviour
{
	void Awake ()
	{
		if (Application.platform == RuntimePlatform.Android) {
			AndroidJavaClass UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

			AndroidJavaClass logEx = new AndroidJavaClass ("com.jcyggame.crosspromotion.LogEx");

			//Access methods of currentActivity
			currentActivity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {

					logEx.CallStatic("setDebug", false);

					AndroidJavaClass zyCrossPromotion = new AndroidJavaClass ("com.jcyggame.crosspromotion.ZYCrossPromotion");
					zyCrossPromotion.CallStatic ("setCurrentContext", currentActivity);
					// The cross-promotion class gets ADManger's Android banner unit ID as its
					// default banner.
					zyCrossPromotion.CallStatic ("setDefaultBannerAdId", ADManger.getAdmobBannerId);
					zyCrossPromotion.CallStatic ("init");
					zyCrossPromotion.CallStatic ("requestExitCP");
					zyCrossPromotion.CallStatic ("requestNewPopWindow");
			}));
		}
		// Both inter getters create persistent singletons here, before the Start scene is loaded.
		ADManger.inter.Init ();
		UMengManger.inter.Init ();
		Application.LoadLevel ("Start");
		AN_ImmersiveModeProxy.enableImmersiveMode ();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
}
