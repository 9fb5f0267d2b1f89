/*
 * Runs a game's ads from a remote JSON config. Touching ADSMAN builds its single instance, which
 * resizes the per-level tables and creates one persistent helper object that downloads the config.
 * The downloaded text, or a fallback when the download fails or times out, reaches getfreshdata
 * and then workingdata, each of which acts only once; workingdata sets ad unit IDs, banner
 * placement and the network rotation. The helper keeps banners in step with the loaded level,
 * counts focused seconds toward automatic interstitials and draws the loading overlay shown before
 * an ad. CoroutineUtil waits in real time, so fades still run while Time.timeScale is zero.
 */
using UnityEngine;
using System;
using System.Collections;
using SimpleJSON;


public class ADSMAN : MonoBehaviour {
	
	
	static GameObject mygameobject;
	
	static string appengineserverurl="https://config.example/android/config/";
	static string appengineonlineurlbackup=string.Empty;
	static string GAMEPACKAGEID="com.example.crcdriving";
	
	
	
	static string heyzap_unitid="YOUR_HEYZAP_PUBLISHER_ID";
	
	static string andro_admob_ban_id=string.Empty;//unten
	static string andro_admob_inter_id="YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	
	public static GoogleMobileAdBanner bannerunten;
	public static GoogleMobileAdBanner banneroben;

	public static float loadingscreen=0f;

	public static float minzeitzwischenads=20f;	

	/// <summary>
	/// Both banner tables are indexed by level: the first says whether a level shows a banner at
	/// all, the second puts it on top (true) or at the bottom (false). The constructor resizes them
	/// to the level count, and Array.Resize pads new entries with false.
	/// </summary>
	public static bool[] in_welchen_level_banner=new bool[]{true,false};
	public static bool[] in_welchen_level_banner_oben_oder_unten=new bool[]{true,false};

	public static bool[] in_welchen_level_auto_inter=new bool[2];

	public static int modus=0;
	/// <summary>
	/// Network codes tried in turn by showad_simple: 1 is AdMob, 2 is Heyzap with AdMob as
	/// fallback, 0 shows nothing and -1 picks 1 or 2 at random.
	/// </summary>
	public static int[] anbieterverlauf=new int[]{1,1};

	/// <summary>
	/// Focused seconds between automatic interstitials in levels that allow them. workingdata
	/// raises any configured value below 60 to 60.
	/// </summary>
	public static int in_welchen_level_auto_inter_nachwievelsec=122;
	public static int adsshowncounter=0;
	
	public static string remoteDataJSON;
	public static float timebetweenads=0f;
	
	public ADSMAN(){
		// Array.Resize keeps the existing entries and fills any added slots with false, so each
		// level beyond the initial values starts with no banner and no auto ads.
		if(ADSMAN.in_welchen_level_banner.Length!=Application.levelCount){Array.Resize(ref in_welchen_level_banner,Application.levelCount);}
		if(ADSMAN.in_welchen_level_banner_oben_oder_unten.Length!=Application.levelCount){Array.Resize(ref in_welchen_level_banner_oben_oder_unten,Application.levelCount);}
		if(ADSMAN.in_welchen_level_auto_inter.Length!=Application.levelCount){Array.Resize(ref in_welchen_level_auto_inter,Application.levelCount);}

		// The name lookup keeps the helper, and with it the config download, to a single instance
		// even if this constructor runs again.
		if(GameObject.Find("ADSMAN_HELPER_UNIQUE_GO")==null){
			mygameobject=new GameObject("ADSMAN_HELPER_UNIQUE_GO");mygameobject.AddComponent<ADSMAN_HELPER>();
			mygameobject.GetComponent<ADSMAN_HELPER>().geturl(new string[] { appengineserverurl+GAMEPACKAGEID+".json" , appengineonlineurlbackup+GAMEPACKAGEID+".json" });
			DontDestroyOnLoad(mygameobject);
			mygameobject.GetComponent<ADSMAN_HELPER>().loadingscreen=ADSMAN.loadingscreen;
		}
	}
	
	
	/// <summary>
	/// The static initializer runs the constructor the first time the class is touched, which is
	/// what adsmaninit relies on.
	/// </summary>
	private static readonly ADSMAN instance = new ADSMAN();
	
	public static ADSMAN Instance { get { return instance; } }
	
	public static ADSMAN _instance = null;
	
	
	
	
	private static bool getfreshdata_sperre=false;
	
	public static void getfreshdata(string t){
		// Only the first call gets through, so a late duplicate result cannot restart the setup.
		if(!getfreshdata_sperre){getfreshdata_sperre=true;}else{return;}
		if (t=="error"){
			// A positive value starts the helper's Update timer. If Heyzap has not reported after
			// about five seconds, the helper applies an empty config itself.
			ADSMAN_HELPER.heyzap_down_fragezeichen+=0.1f;
			Heyzap.HeyzapAds.Start(heyzap_unitid,0);
			Heyzap.HZInterstitialAd.AdDisplayListener adlistener = delegate (string adState, string adTag ) {
				// This is called whenever the ad state changes. adState will always
				// be one of the following values, and adTag will either be a valid
				// tag or null.
				if (adState.Equals("available")) {
					String src=Heyzap.HeyzapAds.GetRemoteData();
					if (src == null || src == string.Empty || src == " "){
						src="{}";
					}
					remoteDataJSON=src;
					workingdata("heyzapinited_TRUE");
				}
				if (adState.Equals("failed")) {
					// 100 is already past the helper's five-second limit, so the empty-config
					// fallback runs on the next frame.
					ADSMAN_HELPER.heyzap_down_fragezeichen=100;
				}
				if (adState.Equals("fetch_failed")) {
					ADSMAN_HELPER.heyzap_down_fragezeichen=100;
				}
			};
			Heyzap.HZInterstitialAd.SetDisplayListener(adlistener);			
		}else{
			if (t == null || t == string.Empty || t == " "){
				t="{}";
			}
			remoteDataJSON=t;
			workingdata("heyzapinited_FALSE");
		}
	}
	
	
	public static bool workingdata_sperre=false;
	
	public static void workingdata(string heyz){
		
		// Runs once. A listener callback and the helper's timeout can both call here, and the
		// later call is ignored.
		if(!workingdata_sperre){workingdata_sperre=true;}else{return;}
		var N = JSONNode.Parse(remoteDataJSON);
		

				// In the error path Heyzap was already started in getfreshdata, so it is started
				// here only when the config came from the server. The server's ID is used if the
				// config has one.
				if(heyz=="heyzapinited_FALSE"){
					if (N["id"]["heyzap"]!=null){
						Heyzap.HeyzapAds.Start((string)N["id"]["heyzap"],0);
					}else{
						Heyzap.HeyzapAds.Start(heyzap_unitid,0);
					}
				}
				
				GoogleMobileAd.Init();
				GoogleMobileAd.AddTestDevice("YOUR_TEST_DEVICE_ID");
				if (N["id"]["admobbanner"]!=null){
					GoogleMobileAd.SetBannersUnitID((string)N["id"]["admobbanner"],string.Empty,string.Empty);
				}else{
					GoogleMobileAd.SetBannersUnitID(andro_admob_ban_id,string.Empty,string.Empty);
				}
				
				if (N["id"]["admobinter"]!=null){
					GoogleMobileAd.SetInterstisialsUnitID((string)N["id"]["admobinter"],string.Empty,string.Empty);
				}else{
					GoogleMobileAd.SetInterstisialsUnitID(andro_admob_inter_id,string.Empty,string.Empty);
				}
				// Loading the next interstitial as soon as one opens keeps an ad ready for the
				// following showad_simple call.
				GoogleMobileAd.OnInterstitialOpened+=OnInterstisialsOpen;
				GoogleMobileAd.LoadInterstitialAd();
				
				bannerunten=GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter,GADBannerSize.SMART_BANNER);
				banneroben=GoogleMobileAd.CreateAdBanner(TextAnchor.UpperCenter,GADBannerSize.SMART_BANNER);
				
				// At most one banner is set to appear on load: top if the level allows banners and
				// its flag is true, bottom if the flag is false, and neither if banners are off.
				if(!in_welchen_level_banner[ADSMAN_HELPER.lvlc]){banneroben.ShowOnLoad=false;}else{
					if(in_welchen_level_banner_oben_oder_unten[ADSMAN_HELPER.lvlc]){
						banneroben.ShowOnLoad=true;
					}else{
						banneroben.ShowOnLoad=false;
					}
				}
				
				if(!in_welchen_level_banner[ADSMAN_HELPER.lvlc]){bannerunten.ShowOnLoad=false;}else{
					if(!in_welchen_level_banner_oben_oder_unten[ADSMAN_HELPER.lvlc]){
						bannerunten.ShowOnLoad=true;
					}else{
						bannerunten.ShowOnLoad=false;
					}
				}


				if (N["modus"]!=null){ADSMAN.modus=int.Parse((string)N["modus"]);}
				if (N["autoadstime"]!=null){ADSMAN.in_welchen_level_auto_inter_nachwievelsec=int.Parse((string)N["autoadstime"]);}
				if(ADSMAN.in_welchen_level_auto_inter_nachwievelsec<60){ADSMAN.in_welchen_level_auto_inter_nachwievelsec=60;}
				// Each entry of nw is an array whose first element is a network code. The list is
				// zeroed, then filled and grown as needed. A shorter list leaves trailing zeros:
				// {1,1} with nw [[2]] becomes {2,0}.
				if(N["nw"][0][0]!=null){
					Array.Clear(ADSMAN.anbieterverlauf,0,ADSMAN.anbieterverlauf.Length);
					
					int cc=0;
					while(true){
						if(cc==ADSMAN.anbieterverlauf.Length){
							Array.Resize(ref ADSMAN.anbieterverlauf,ADSMAN.anbieterverlauf.Length+1);
						}
						ADSMAN.anbieterverlauf[cc]=int.Parse((string)N["nw"][cc][0]);	
						cc=cc+1;						
						if(N["nw"][cc][0]==null){break;}
					}
				}
				string loggg = "nw:";
				foreach (int item in ADSMAN.anbieterverlauf)
				{
					loggg=loggg+item +",";
				}
				loggg=loggg+heyz+" modus: "+ADSMAN.modus +" autoadstime: "+ADSMAN.in_welchen_level_auto_inter_nachwievelsec + " inter: "+ N["id"]["admobinter"] +  " ban: "+ N["id"]["admobbanner"] +" hz: "+ N["id"]["heyzap"] ;
	
	}
	
	
	/// <summary>
	/// Each of these four calls does nothing until workingdata has created the banners, and it only
	/// acts when the visibility would change.
	/// </summary>
	public static void bannerupshow(){
		if(banneroben!=null){
			if(!banneroben.IsOnScreen){
				banneroben.Show();
			}
		}
	}
	
	public static void banneruphide(){
		if(banneroben!=null){
			if(banneroben.IsOnScreen){
				banneroben.Hide();
			}
		}	
	}
	
	public static void bannerdownshow(){
		if(bannerunten!=null){
			if(!bannerunten.IsOnScreen){
				bannerunten.Show();
			}
		}	
	}
	
	public static void bannerdownhide(){
		if(bannerunten!=null){
			if(bannerunten.IsOnScreen){
				bannerunten.Hide();
			}
		}
	}
	
	
	
	
	
	
	private static void OnInterstisialsOpen(){
		GoogleMobileAd.LoadInterstitialAd();
	}
	
	
	
	
	public static void adsmaninit(){
		_instance=Instance;
	}
	
	
	
	public static void showad_withloading(bool solidbg=false){
		mygameobject.GetComponent<ADSMAN_HELPER>().fadeto_ad_interstital(solidbg);
	}
	
	public static void showad_withdelay(){
		mygameobject.GetComponent<ADSMAN_HELPER>().miniverzoegerung();
	}
	
	public static void showad_simple(){
		// Once one ad has been shown, another is refused until minzeitzwischenads seconds of
		// focused play have passed.
		if(ADSMAN_HELPER.zeitinpause_inaktiv_adsoffen-timebetweenads<minzeitzwischenads && adsshowncounter>0){return;}
	
		float timemax=ADSMAN_HELPER.zeitinpause_inaktiv_adsoffen-timebetweenads;
		// The first pass walks the whole list in order. After that, rotation starts again at index
		// modus. With {1,2,2} and modus 1, counters 3, 4 and 5 map to indexes 1, 2 and 1.
		if(adsshowncounter>=anbieterverlauf.Length){
			anbieter(anbieterverlauf[modus+((adsshowncounter-modus)%(anbieterverlauf.Length-modus))],timemax);
		}else{
			anbieter(anbieterverlauf[adsshowncounter%(anbieterverlauf.Length)],timemax);
		}
		
	
		timebetweenads=ADSMAN_HELPER.zeitinpause_inaktiv_adsoffen;
		adsshowncounter=adsshowncounter+1;
	}
		
	
	
	
	public static void anbieter(int z,float tme){
		// Stamping lastad and resetting the auto counter to 1 restarts both the fade cooldown and
		// the wait for the next automatic interstitial.
		ADSMAN_HELPER.lastad=ADSMAN_HELPER.zeitinpause_inaktiv_adsoffen;
		ADSMAN_HELPER.interscautocount=1;
		// Random.Range with int bounds excludes the maximum, so this yields 1 or 2.
		if(z==-1){z=UnityEngine.Random.Range(1,3);}
		if (z==0){
			
			
			
			
		}
		if (z==1){
			GoogleMobileAd.ShowInterstitialAd();
			
			
			
		}
		if (z==2){
			if(Heyzap.HZInterstitialAd.IsAvailable()){
				Heyzap.HZInterstitialAd.Show();
			}else{
				GoogleMobileAd.ShowInterstitialAd();
			}
			
		}
			
		
	}
	
	
}


public class ADSMAN_HELPER : MonoBehaviour{
	
	
	
	public float loadingscreen=1f;
	public float hoehestrich=0.005f;
	public float breitestrich=0.005f;
	public float positionyinprozent=0.6f;
	public float hoehebalken=0.05f;
	public float breitebalken=0.2f;
	GUIStyle customButton=new GUIStyle("button");
	private int timeoutcounter;
	
	string url1=string.Empty;
	string result1=string.Empty;
	private IEnumerator getdata(string url){
		WWW www = new WWW(url);
		yield return www;
		if (www.error == null){
			String src=www.text.Trim();
			// A body that, once trimmed, does not start with { and end with } is treated as a
			// failure, the same as a network error.
			if(src.Substring(0,1)!="{" || src.Substring(src.Length-1)!="}"){
				done ("error");			
			}else{
				done (www.text);
		    }
			
		}else{
			done ("error");
		}
    }
	public void geturl(string[] urls){
		url1=urls[0];
		StartCoroutine(getdata(url1));
		// timeouturl runs every 0.5 s to hide the overlay and give up on the download. intersscene
		// runs every second for banners and auto ads.
		InvokeRepeating("timeouturl", 0.0f, 0.5f);
		InvokeRepeating("intersscene", 0.0f, 1.0f);
	}
	
	public void Update(){
		currentscene();
		if(heyzap_down_fragezeichen>0){heyzap_down_fragezeichen+=Time.deltaTime;}
		// This fallback applies an empty config when Heyzap neither delivers data nor the setup
		// has already run.
		if(!ADSMAN.workingdata_sperre && heyzap_down_fragezeichen>5){
			heyzap_down_fragezeichen=0;
			ADSMAN.remoteDataJSON="{}";
			ADSMAN.workingdata("heyzapinited_TRUE");
		}
		// paused is set from OnApplicationFocus, so it is true while the app has focus. The ad
		// clock therefore counts only focused, unpaused play.
		if(Time.timeScale>0.5f && paused){
			zeitinpause_inaktiv_adsoffen+=Time.deltaTime;
		}
	}
	
	private int texturesmade;
	Texture2D texture;Texture2D texture2;
	private float alpha1=0;
	private float pleasewaitbug=0;
	public static float heyzap_down_fragezeichen=0;
	public void timeouturl()
	{
		timeoutcounter=timeoutcounter+1;
		// At 0.5 s per tick, the loading screen clears at tick 8 (4 s) and a missing response
		// becomes an error at tick 14 (7 s).
		if(result1==string.Empty && timeoutcounter==14){ done("error");}
		if(timeoutcounter==8){
			loadingscreen=0;
		}
	}
	public void done(string json){
		CancelInvoke("timeouturl");
		loadingscreen=0;
		// Only the first result is kept, so a download that finishes after the timeout has fired
		// is ignored.
		if(result1==string.Empty){	
			result1=json;		
			ADSMAN.getfreshdata(json);
		}
	}
	
	
	
	
	
	
	static public int lvlc=-1;
	public void currentscene(){
		// On each level change the auto-ad counter restarts, time scale is forced back to 1, and
		// the banners follow the new level's settings.
		if(Application.loadedLevel!=lvlc){
			lvlc=Application.loadedLevel;
			interscautocount=1;
			Time.timeScale=1;
			banner_show_in_scenes();
		}
	}
	public void banner_show_in_scenes(){
	
		if(!ADSMAN.in_welchen_level_banner[lvlc]){ADSMAN.banneruphide();}else{
			if(ADSMAN.in_welchen_level_banner_oben_oder_unten[lvlc]){
				ADSMAN.bannerupshow();
			}else{
				ADSMAN.banneruphide();		
			}
		}
		
		if(!ADSMAN.in_welchen_level_banner[lvlc]){ADSMAN.bannerdownhide();}else{
			if(!ADSMAN.in_welchen_level_banner_oben_oder_unten[lvlc]){
				ADSMAN.bannerdownshow();
			}else{
				ADSMAN.bannerdownhide();		
			}
		}
		
	}
	public static float zeitinpause_inaktiv_adsoffen=0;
	public bool paused;
	void OnApplicationFocus(bool focusStatus){
			paused=focusStatus;
		}
	
	public static float lastad;
	
	public float solid_noalpha_fadeinterstital=0;
		
	public void fadeto_adx(){
		StartCoroutine(fadeto_ad());
	}
	public IEnumerator fadeto_ad(){
		// A running fade keeps alpha1 above zero, so a second request is dropped instead of
		// stacking.
		if(alpha1>0){yield break;}
		if(zeitinpause_inaktiv_adsoffen-lastad > ADSMAN.minzeitzwischenads){
			float puls=0.1f;
			// alpha1 rises 0.1 per 0.1 real seconds until it passes 1.6, about 1.7 s in all. The
			// fade stops and resets if the level no longer allows auto ads.
			while(alpha1<=1.6f){
				yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(puls));
				if(ADSMAN.in_welchen_level_auto_inter[lvlc]){
					alpha1+=puls;
				}else{
					alpha1=0;yield break;
				}
			}
			alpha1=0;interscautocount=1;
			ADSMAN.showad_simple();
		}
	}
	
	
	
	public void fadeto_ad_interstital(bool solidbg=false){
		if(solidbg){solid_noalpha_fadeinterstital=1;}
		StartCoroutine(fadeto_ad_interstitalx());
	}
	public IEnumerator fadeto_ad_interstitalx(){
		if(alpha1>0){yield break;}
		// Unlike the automatic fade, this one lets the very first ad through regardless of the
		// cooldown.
		if(zeitinpause_inaktiv_adsoffen-lastad > ADSMAN.minzeitzwischenads || ADSMAN.adsshowncounter == 0){
			float puls=0.1f;
			while(alpha1<=1.6f){
				yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(puls));
				alpha1+=puls;
			}
			ADSMAN.showad_simple();
			// Holds the black "Please wait" screen for 1.5 real seconds after the ad is requested.
			// OnGUI also clears it after 5 s.
			solid_noalpha_fadeinterstital=1;
			
			alpha1=0;interscautocount=1;
			yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.5f));
			solid_noalpha_fadeinterstital=0;

		}
	}
	public void miniverzoegerung(){
		StartCoroutine(miniverzoegerungx());
	}
	public IEnumerator miniverzoegerungx(){
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.05f));
		ADSMAN.showad_simple();		
	}

	

	void OnGUI(){	
		if(texturesmade==0){texture=new Texture2D(1,1);texture.SetPixel(1,1,Color.black);texture.Apply();
			texture2=new Texture2D(1,1);texture2.SetPixel(1,1,Color.white);texture2.Apply();
		texturesmade=1;}
		if(solid_noalpha_fadeinterstital>0f){
			
			// pleasewaitbug caps the solid overlay at five seconds, so the screen cannot stay
			// black.
			pleasewaitbug+=Time.deltaTime;if(pleasewaitbug>5){solid_noalpha_fadeinterstital=0;pleasewaitbug=0;}
			ADSMAN.banneruphide();	ADSMAN.bannerdownhide();		
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
			float buttonwidth=Screen.width*0.5f;
			GUI.Button(new Rect(Screen.width/2-buttonwidth/2, Screen.height*0.4f, buttonwidth, Screen.height*0.65f), "Please wait...",customButton);
			
		}
		if(alpha1>0f){
				ADSMAN.banneruphide();	ADSMAN.bannerdownhide();	
				
				// Opacity is alpha1 times two, so the screen is fully black once alpha1 reaches
				// 0.5. While the solid flag is on, the alpha is raised further.
				Color col=GUI.color;col.a=Mathf.Clamp(alpha1*2,0,1);col.a+=solid_noalpha_fadeinterstital;
				GUI.color=col;
				
				
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
				customButton=GUI.skin.label;
				customButton.fontSize=(int)(((Screen.height+Screen.width)/2)*0.05f);
				customButton.alignment=TextAnchor.UpperCenter;
				float buttonwidth=Screen.width*0.5f;
				GUI.Button(new Rect(Screen.width/2-buttonwidth/2, Screen.height*0.4f, buttonwidth, Screen.height*0.65f), "LOADING...",customButton);
				
				// The bar fills as alpha1 goes from 0 to 1.5. The four thin rectangles after it
				// draw its frame, with sizes given as fractions of the screen.
				float progress=alpha1/1.5f;
				GUI.DrawTexture(new Rect(Screen.width/2-Screen.width*breitebalken/2, Screen.height*positionyinprozent, Screen.width*breitebalken*progress, Screen.height*hoehebalken), texture2);
				GUI.DrawTexture(new Rect(Screen.width/2-Screen.width*breitebalken/2, Screen.height*positionyinprozent-hoehestrich*Screen.height, Screen.width*breitebalken, hoehestrich*Screen.height), texture2);
				GUI.DrawTexture(new Rect(Screen.width/2-Screen.width*breitebalken/2, Screen.height*(hoehebalken+positionyinprozent), Screen.width*breitebalken, hoehestrich*Screen.height), texture2);
				GUI.DrawTexture(new Rect(Screen.width/2-Screen.width*breitebalken/2-breitestrich*Screen.height, Screen.height*positionyinprozent-hoehestrich*Screen.height, breitestrich*Screen.height, hoehebalken*Screen.height+hoehestrich*Screen.height*2), texture2);
				GUI.DrawTexture(new Rect(Screen.width/2+Screen.width*breitebalken/2, Screen.height*positionyinprozent-hoehestrich*Screen.height, breitestrich*Screen.height, hoehebalken*Screen.height+hoehestrich*Screen.height*2), texture2);	
				// A second black layer whose alpha is loadingscreen covers the bar while the
				// config is still loading, and becomes clear once done or timeouturl sets it to 0.
				Color col2=GUI.color;col2.a=loadingscreen;GUI.color=col2;
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), texture);
				GUI.Button(new Rect(Screen.width/2-buttonwidth/2, Screen.height/2.2f, buttonwidth, Screen.height*0.65f), "LOADING...",customButton);
				
		}
	}
	
	
	
	public static int interscautocount=0;

	public void intersscene(){
		if(lvlc<0){return;}
		banner_show_in_scenes();

		// Because the counter restarts at 1, a period of 122 fires after about 121 counted
		// seconds.
		if(ADSMAN.in_welchen_level_auto_inter[lvlc] && (interscautocount%ADSMAN.in_welchen_level_auto_inter_nachwievelsec)==0){
			fadeto_adx();
		}
		
		// The counter advances only when time runs at full speed and the app has focus.
		if(Time.timeScale<1f || !paused){}else{
			if(ADSMAN.in_welchen_level_auto_inter[lvlc]){
				interscautocount=interscautocount+1;
			}
		}
	}		
}


 public static class CoroutineUtil
 {
 	/// <summary>
 	/// realtimeSinceStartup ignores Time.timeScale, so this wait ends even when the game is paused
 	/// by a zero time scale.
 	/// </summary>
 	public static IEnumerator WaitForRealSeconds(float time){
        float start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }
 }
