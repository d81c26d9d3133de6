/*
 * Lazily creates one persistent object and starts Umeng analytics with a key and channel chosen by
 * platform.
 */
using UnityEngine;

public class UMengManger : MonoBehaviour
{
		string androidID = "YOUR_UMENG_ANDROID_APP_KEY";
		string iosID = "YOUR_UMENG_IOS_APP_KEY";
		private static UMengManger _inter;
		
		public static UMengManger inter {
				get {
						if (_inter == null) {
								GameObject go = new GameObject ();
								go.AddComponent<UMengManger> ();
								DontDestroyOnLoad (go);
								_inter = go.GetComponent<UMengManger> ();
						}
						return _inter;
				}
		}
	
		public void Init ()
		{
				var ID = iosID;
				string channelID = "App Store";
				// Android gets its own key and Google Play; every other platform, the editor
				// included, uses the iOS key and App Store.
				if (Application.platform == RuntimePlatform.Android) {
						ID = androidID;
						channelID = "Google Play";
				}
				Umeng.Analytics.StartWithAppKeyAndChannelId (ID, channelID);
				Umeng.Analytics.SetLogEnabled (true);
				// Marks the Start level, the scene InitGame loads right after this call.
				Umeng.GA.StartLevel ("Start");
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
}
