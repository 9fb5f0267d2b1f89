// Stand-in for the AdMob Unity plugin: only the members ADSMAN.cs calls; it prints what a person would see and
// keeps what a test reads. A banner loads on the frame after it is made, then shows if ShowOnLoad is set.
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public interface GoogleMobileAdBanner {
	bool ShowOnLoad { get; set; }
	bool IsOnScreen { get; }
	void Show();
	void Hide();
}

public class AdMobBanner : MonoBehaviour, GoogleMobileAdBanner {
	internal string place;
	bool loaded;
	public bool ShowOnLoad { get; set; }
	public bool IsOnScreen { get; private set; }
	public void Show(){if(!IsOnScreen){IsOnScreen=true;Engine.Log("AdMob: "+place+" banner shown, unit "+GoogleMobileAd.BannersUnitID);}}
	public void Hide(){if(IsOnScreen){IsOnScreen=false;Engine.Log("AdMob: "+place+" banner hidden");}}
	void Update(){if(!loaded){loaded=true;if(ShowOnLoad){Show();}}}
}

public static class GoogleMobileAd {
	public static string BannersUnitID,InterstisialsUnitID,TestDevice;
	public static bool InterstitialLoaded;
	public static int InterstitialsShown;
	public static event System.Action OnInterstitialOpened=delegate{};
	public static void Init(){Engine.Log("AdMob: init");}
	public static void AddTestDevice(string deviceId){TestDevice=deviceId;Engine.Log("AdMob: test device "+deviceId);}
	public static void SetBannersUnitID(string android,string ios,string wp8){BannersUnitID=android;Engine.Log("AdMob: banner unit id "+android);}
	public static void SetInterstisialsUnitID(string android,string ios,string wp8){InterstisialsUnitID=android;Engine.Log("AdMob: interstitial unit id "+android);}
	/// <summary>
	/// Loading finishes at once here, whereas in the AdMob plugin an interstitial loads over the
	/// network, later, and may fail.
	/// </summary>
	public static void LoadInterstitialAd(){InterstitialLoaded=true;}
	public static void ShowInterstitialAd(){
		if(!InterstitialLoaded){Engine.Log("AdMob: no interstitial loaded");return;}
		InterstitialLoaded=false;InterstitialsShown++;Engine.Log("AdMob: interstitial shown, unit "+InterstisialsUnitID);
		OnInterstitialOpened();
	}
	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor,GADBannerSize size){
		var go=new GameObject("AdMob banner");Object.DontDestroyOnLoad(go);
		var banner=go.AddComponent<AdMobBanner>();banner.place=anchor==TextAnchor.UpperCenter?"top":"bottom";
		return banner;
	}
}
