// Stand-in for the Heyzap ad SDK: only the members ADSMAN.cs calls; it prints what a person would see. The host
// sets Fetch (the outcome of the SDK's fetch: "available", "fetch_failed", or null for no word) and RemoteData.
using UnityEngine;

namespace Heyzap {
	public static class HeyzapAds {
		public static string Fetch="available",RemoteData,PublisherId;
		public static void Start(string publisherId,int options){PublisherId=publisherId;Engine.Log("Heyzap: started with publisher id "+publisherId);}
		public static string GetRemoteData(){return RemoteData;}
	}
	public static class HZInterstitialAd {
		public delegate void AdDisplayListener(string adState,string adTag);
		public static int Shown;
		/// <summary>
		/// Reports the fetch at once; the SDK reports it later.
		/// </summary>
		public static void SetDisplayListener(AdDisplayListener listener){if(HeyzapAds.PublisherId!=null&&HeyzapAds.Fetch!=null){listener(HeyzapAds.Fetch,null);}}
		public static bool IsAvailable(){return HeyzapAds.PublisherId!=null&&HeyzapAds.Fetch=="available";}
		public static void Show(){if(IsAvailable()){Shown++;Engine.Log("Heyzap: interstitial shown");}}
	}
}
