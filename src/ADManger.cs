using System;
using UnityEngine;
using UnionAssets.FLE;
#if UNITY_EDITOR
using UnityEditor;
#endif


public class ADManger : MonoBehaviour {
    private static string androidBanner = "YOUR_ANDROID_BANNER_UNIT_ID";
    private static string androidInterstitial = "YOUR_ANDROID_INTERSTITIAL_UNIT_ID";
    private static string iosBanner = "YOUR_IOS_BANNER_UNIT_ID";
    private static string iosInterstitial = "YOUR_IOS_INTERSTITIAL_UNIT_ID";
    private static ADManger _inter;
    private static DateTime showDate = new DateTime (2014, 8, 18);
    private bool IsInterstisialsAdReady;
    private GoogleMobileAdBanner banner1;
    public static int  ADHight {
        get {
            if (inter.banner1 == null)
                return 0;
            if (!inter.banner1.IsOnScreen)
                return 0;
            return inter.banner1.height * 720 / Screen.height;
        }
    }
    public static ADManger inter {
        get {
            if (_inter == null) {
                GameObject go = new GameObject ();
                go.AddComponent<ADManger> ();
                DontDestroyOnLoad (go);
                _inter = go.GetComponent<ADManger> ();
            }
            return _inter;
        }
    }
    public static string getAdmobBannerId{
        get{
            return androidBanner;
        }
    }
    public void Init () {
        if(!isShowDate)
            return;
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Not Reachable");
            return;
        }
        Debug.Log("InitAD");
        GoogleMobileAd.Init ();
        GoogleMobileAd.SetBannersUnitID (androidBanner, iosBanner, string.Empty);
        GoogleMobileAd.SetInterstisialsUnitID (androidInterstitial, iosInterstitial, string.Empty);
        GoogleMobileAd.AddTestDevice ("YOUR_TEST_DEVICE_ID");
        GoogleMobileAd.controller.addEventListener ("on_interstitial_ad_loaded"  , OnInterstisialsLoaded);
        GoogleMobileAd.controller.addEventListener ("on_interstitial_ad_opened"   , OnInterstisialsOpen);
        GoogleMobileAd.controller.addEventListener ("on_interstitial_ad_closed"   , OnInterstisialsClosed);
        
        banner1 = GoogleMobileAd.CreateAdBanner (TextAnchor.LowerCenter, GADBannerSize.BANNER);
        GoogleMobileAd.LoadInterstitialAd ();
    }

    void OnLevelWasLoaded(){
        if(banner1 == null){
            Init ();
        }
    }

    public static void ShowInterstitial () {
        if(Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("Not Reachable");
            return;
        }
        GoogleMobileAd.ShowInterstitialAd ();
        GoogleMobileAd.LoadInterstitialAd ();
    }
    public static void Hide () {
        if (inter.banner1 != null) inter.banner1.Hide ();
    }
    public static void Show () {
        if (inter.banner1 != null) inter.banner1.Show ();
    }
    private void OnInterstisialsClosed () {
        GoogleMobileAd.LoadInterstitialAd ();
    }
    public static bool isShowDate{
        get{
            DateTime dt = System.DateTime.Now;
            if (DateTime.Compare (showDate, dt) <= 0) {
                Debug.Log("Is Show AD Date.");
                return true;
            }
            return false;
        }
    }
    private void OnInterstisialsLoaded () {
        IsInterstisialsAdReady = true;
    }

    private void OnInterstisialsOpen () {
        IsInterstisialsAdReady = false;
    }
}
