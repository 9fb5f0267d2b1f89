using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Heyzap;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization=true)]

// ADSMAN starts once in this process: its server answers a page that is not JSON, so Heyzap's remote data is the config.
public class AdsmanTests {
	/// <summary>
	/// Limits the start to the first constructed instance, because xUnit builds a new instance for
	/// every test.
	/// </summary>
	static bool started;
	/// <summary>
	/// The object ADSMAN makes at start, found by name; the first test checks that it survives a
	/// level load.
	/// </summary>
	static GameObject helper;
	public AdsmanTests(){
		if(!started){
			started=true;
			Environment.SetEnvironmentVariable("WWW_ROOT",Server("<html>no config</html>"));
			HeyzapAds.RemoteData="{\"id\":{\"admobbanner\":\"hz-banner\",\"admobinter\":\"hz-inter\"}}";
			// levelCount 3 gives the three-entry level tables that the first test checks.
			Application.levelCount=3;Application.LoadLevel(0);
			ADSMAN.adsmaninit();helper=GameObject.Find("ADSMAN_HELPER_UNIQUE_GO");
		}
		// Undoes what tests change: a test left at timeScale 0 or without focus would otherwise
		// stop the play clock for the next test.
		HeyzapAds.Fetch="available";Time.timeScale=1;Engine.Focus(true);
		// With nw 1,1 a request goes to AdMob, as ShowadSimple expects; the zeroed lastad and
		// timebetweenads clear the hold left by earlier ads.
		ADSMAN.minzeitzwischenads=20;ADSMAN.modus=0;ADSMAN.anbieterverlauf=new[]{1,1};ADSMAN.adsshowncounter=0;ADSMAN.timebetweenads=0;ADSMAN_HELPER.lastad=0;
		// Only level 0 gets a banner, on top (true means top, as Banners_FollowTheLevelTables
		// shows); no level has automatic interstitials.
		for(int i=0;i<3;i++){ADSMAN.in_welchen_level_banner[i]=ADSMAN.in_welchen_level_banner_oben_oder_unten[i]=i==0;ADSMAN.in_welchen_level_auto_inter[i]=false;}
		// The 3 s run lets the helper react to level 0 and the top banner load, which the banner
		// test checks at once.
		Application.LoadLevel(0);Engine.Run(3);
	}
	internal static string Server(string answer){
		var root=Directory.CreateTempSubdirectory().FullName;var dir=Path.Combine(root,"config.example/android/config");
		Directory.CreateDirectory(dir);File.WriteAllText(Path.Combine(dir,"com.example.crcdriving.json"),answer);
		return root;
	}
	/// <summary>
	/// Counters carry over between tests, so callers compare this sum before and after.
	/// </summary>
	static int Ads(){return GoogleMobileAd.InterstitialsShown+HZInterstitialAd.Shown;}
	/// <summary>
	/// Makes one request and names the network that showed: A for AdMob, H for Heyzap, - for none.
	/// </summary>
	static string Next(){
		int admob=GoogleMobileAd.InterstitialsShown,heyzap=HZInterstitialAd.Shown;ADSMAN.showad_simple();
		return GoogleMobileAd.InterstitialsShown>admob?"A":HZInterstitialAd.Shown>heyzap?"H":"-";
	}
	/// <summary>
	/// Checks done before each frame and stops once it holds, with at most 50 frames per second
	/// asked, e.g. 1.5 s allows 75 frames.
	/// </summary>
	static bool RunUntil(Func<bool> done,float seconds){for(int i=0;i<seconds*50&&!done();i++){Engine.Frame(0.02f);}return done();}

	[Fact] public void Start_MakesTheKeptHelperAndSizesTheLevelTables(){
		Assert.Equal(new[]{3,3,3},new[]{ADSMAN.in_welchen_level_banner.Length,ADSMAN.in_welchen_level_banner_oben_oder_unten.Length,ADSMAN.in_welchen_level_auto_inter.Length});
		Application.LoadLevel(1);
		Assert.Same(helper,GameObject.Find("ADSMAN_HELPER_UNIQUE_GO"));Assert.NotNull(helper.GetComponent<ADSMAN_HELPER>());
	}
	/// <summary>
	/// The remote data has no heyzap id, so the publisher id is ADSMAN's built-in one, while both
	/// AdMob ids come from that data.
	/// </summary>
	[Fact] public void ConfigFallback_AnswerNotJson_HeyzapRemoteDataIsTheConfig(){
		Assert.Equal("YOUR_HEYZAP_PUBLISHER_ID",HeyzapAds.PublisherId);
		Assert.Equal("hz-banner",GoogleMobileAd.BannersUnitID);
		Assert.Equal("hz-inter",GoogleMobileAd.InterstisialsUnitID);
	}
	/// <summary>
	/// The flag is set after the load and the bottom banner still shows within 1 s, so the tables
	/// are read again after a level change.
	/// </summary>
	[Fact] public void Banners_FollowTheLevelTables(){
		Assert.True(ADSMAN.banneroben.IsOnScreen);Assert.False(ADSMAN.bannerunten.IsOnScreen);
		Application.LoadLevel(1);Engine.Frame(0.02f);
		Assert.False(ADSMAN.banneroben.IsOnScreen);
		ADSMAN.in_welchen_level_banner[1]=true;Engine.Run(1);
		Assert.True(ADSMAN.bannerunten.IsOnScreen);Assert.False(ADSMAN.banneroben.IsOnScreen);
	}
	[Fact] public void ShowadSimple_ShowsAnInterstitialAndLoadsTheNext(){
		var shown=GoogleMobileAd.InterstitialsShown;
		ADSMAN.showad_simple();
		Assert.Equal(shown+1,GoogleMobileAd.InterstitialsShown);Assert.True(GoogleMobileAd.InterstitialLoaded);
	}
	/// <summary>
	/// Expected order: after 1 s LOADING... with banners hidden and no ad, then an ad within 1.5 s
	/// and Please wait..., then the game within 1.6 s. Called with true it goes straight to Please
	/// wait..., and the 6 s run lets that end before the next test.
	/// </summary>
	[Fact] public void ShowadWithLoading_FadesInShowsThenPleaseWait(){
		var ads=Ads();
		ADSMAN.showad_withloading();Engine.Run(1);
		Assert.Equal("LOADING...",Engine.screen);Assert.False(ADSMAN.banneroben.IsOnScreen);Assert.Equal(ads,Ads());
		Assert.True(RunUntil(()=>Ads()==ads+1,1.5f));Assert.Equal("Please wait...",Engine.screen);
		Engine.Run(1.6f);Assert.Equal("",Engine.screen);
		ADSMAN.showad_withloading(true);Engine.Frame(0.02f);Assert.Equal("Please wait...",Engine.screen);
		Engine.Run(6);
	}
	/// <summary>
	/// At timeScale 0 the ad still comes within 0.1 s, so the wait uses realtimeSinceStartup, which
	/// the engine advances without scaling.
	/// </summary>
	[Fact] public void ShowadWithDelay_ShowsAfterAShortWaitInRealTime(){
		var ads=Ads();Time.timeScale=0;
		ADSMAN.showad_withdelay();Engine.Frame(0.02f);Assert.Equal(ads,Ads());
		Engine.Run(0.1f);Assert.Equal(ads+1,Ads());
	}
	/// <summary>
	/// With autoadstime 60 nothing shows in the first 55 s, then LOADING... within 10 s more and
	/// the ad within 3 s after that.
	/// </summary>
	[Fact] public void AutoInterstitials_EveryAutoadstimeInAFlaggedLevel(){
		ADSMAN.in_welchen_level_auto_inter_nachwievelsec=60;ADSMAN.in_welchen_level_auto_inter[2]=true;
		var ads=Ads();Application.LoadLevel(2);Engine.Run(55);Assert.Equal(ads,Ads());
		Assert.True(RunUntil(()=>Engine.screen=="LOADING...",10));
		Assert.True(RunUntil(()=>Ads()==ads+1,3));
	}
	/// <summary>
	/// played measures how far zeitinpause_inaktiv_adsoffen rises during a run: about 1 per second
	/// of play, and 0 without focus or at timeScale 0.4.
	/// </summary>
	[Fact] public void PlayClock_CountsOnlyWithFocusAndTimeScale_LevelLoadResets(){
		Func<Action,float> played=run=>{var t=ADSMAN_HELPER.zeitinpause_inaktiv_adsoffen;run();return ADSMAN_HELPER.zeitinpause_inaktiv_adsoffen-t;};
		Assert.InRange(played(()=>Engine.Run(1)),0.99f,1.01f);
		Engine.Focus(false);Assert.Equal(0,played(()=>Engine.Run(1)));
		Engine.Focus(true);Time.timeScale=0.4f;Assert.Equal(0,played(()=>Engine.Run(1)));
		ADSMAN_HELPER.interscautocount=50;Application.LoadLevel(1);Engine.Frame(0.02f);
		Assert.Equal(1,Time.timeScale);Assert.Equal(1,ADSMAN_HELPER.interscautocount);
	}

	/// <summary>
	/// The hold starts at the current clock, yet the first ad still shows; about 18 s later both
	/// calls give nothing, and 4 s on, past 20 s, showad_simple gives one.
	/// </summary>
	[Fact] public void Hold_TwentySecondsOfPlayBetweenAds_ButNeverBeforeTheFirst(){
		ADSMAN.timebetweenads=ADSMAN_HELPER.lastad=ADSMAN_HELPER.zeitinpause_inaktiv_adsoffen;
		var ads=Ads();ADSMAN.showad_withloading();Assert.True(RunUntil(()=>Ads()==ads+1,3));
		Engine.Run(17);ADSMAN.showad_simple();ADSMAN.showad_withloading();Engine.Run(1);
		Assert.Equal(ads+1,Ads());Assert.Equal("",Engine.screen);
		Engine.Run(4);ADSMAN.showad_simple();Assert.Equal(ads+2,Ads());
	}
	/// <summary>
	/// Seven requests visit nw indices 0,1,2,3,2,3,2: entry 2 gives Heyzap, 0 gives none, 1 gives
	/// AdMob, -1 either, and later rounds start at index modus. Once Heyzap's fetch has failed,
	/// entry 2 falls back to AdMob.
	/// </summary>
	[Fact] public void Rotation_FirstPassThenRoundFromModus_NetworkTwoWithoutHeyzapAdIsAdMob(){
		ADSMAN.minzeitzwischenads=0;ADSMAN.anbieterverlauf=new[]{2,0,1,-1};ADSMAN.modus=2;
		Assert.Matches("^H-A[AH]A[AH]A$",string.Concat(Enumerable.Range(0,7).Select(i=>Next())));
		HeyzapAds.Fetch="fetch_failed";ADSMAN.anbieterverlauf=new[]{2};ADSMAN.adsshowncounter=0;
		Assert.Equal("A",Next());
	}
	/// <summary>
	/// Clearing the flag while LOADING... shows stops that ad, and the screen returns to the game.
	/// </summary>
	[Fact] public void AutoInterstitial_CancelledWhenTheLevelIsUnflaggedDuringTheFade(){
		ADSMAN.in_welchen_level_auto_inter_nachwievelsec=60;ADSMAN.in_welchen_level_auto_inter[2]=true;
		var ads=Ads();Application.LoadLevel(2);
		Assert.True(RunUntil(()=>Engine.screen=="LOADING...",65));
		ADSMAN.in_welchen_level_auto_inter[2]=false;Engine.Run(3);
		Assert.Equal(ads,Ads());Assert.Equal("",Engine.screen);
	}
}

// Start paths that need a fresh ADSMAN: the built example runs as its own process.
public class StartTests {
	/// <summary>
	/// Runs example.dll from the test output folder without WWW_ROOT, or with it pointed at a new
	/// server holding answer. Fails unless the exit code is 0 and returns all output.
	/// </summary>
	static string Example(string answer,string fetch){
		var info=new ProcessStartInfo("dotnet",Path.Combine(AppContext.BaseDirectory,"example.dll")){RedirectStandardOutput=true};
		info.Environment.Remove("WWW_ROOT");
		if(answer!=null){info.Environment["WWW_ROOT"]=AdsmanTests.Server(answer);}
		info.Environment["HEYZAP_FETCH"]=fetch;
		using var run=Process.Start(info);var output=run.StandardOutput.ReadToEnd();run.WaitForExit();
		Assert.Equal(0,run.ExitCode);
		return output;
	}
	/// <summary>
	/// Lines begin with the seconds padded to 7 characters and then s, so "   0.02s AdMob: init"
	/// gives 0.02.
	/// </summary>
	static float At(string output,string text){return float.Parse(output.Split('\n').First(l=>l.Contains(text)).Split('s')[0],CultureInfo.InvariantCulture);}

	/// <summary>
	/// String values are applied. The top banner shows in the first 0.5 s and the first
	/// interstitial only after 90 s.
	/// </summary>
	[Fact] public void RemoteConfig_FromTheServerIsApplied(){
		var output=Example("{\"id\":{\"heyzap\":\"hz-id\",\"admobbanner\":\"ban-id\",\"admobinter\":\"inter-id\"},\"modus\":\"1\",\"autoadstime\":\"90\",\"nw\":[[\"1\"],[\"2\"]]}","available");
		Assert.Contains("Heyzap: started with publisher id hz-id",output);
		Assert.Contains("AdMob: banner unit id ban-id",output);
		Assert.Contains("game: config modus 1, autoadstime 90, nw 1,2",output);
		Assert.True(At(output,"AdMob: top banner shown")<0.5f);
		Assert.True(At(output,"AdMob: interstitial shown, unit inter-id")>90);
	}
	/// <summary>
	/// Numbers work as well as strings: autoadstime 30 becomes 60, nw keeps all four entries, and
	/// missing ids leave the built-in ones.
	/// </summary>
	[Fact] public void RemoteConfig_NumbersLowAutoadstimeLongNwAndMissingIds(){
		var output=Example("{\"modus\":2,\"autoadstime\":30,\"nw\":[[1],[2],[-1],[0]]}","available");
		Assert.Contains("Heyzap: started with publisher id YOUR_HEYZAP_PUBLISHER_ID",output);
		Assert.Contains("AdMob: interstitial unit id YOUR_ADMOB_INTERSTITIAL_UNIT_ID",output);
		Assert.Contains("game: config modus 2, autoadstime 60, nw 1,2,-1,0",output);
	}
	/// <summary>
	/// Without a server the defaults apply. AdMob starts within 0.1 s when Heyzap reports available
	/// or fetch_failed, and only after about 5 s when Heyzap sends no word.
	/// </summary>
	[Fact] public void ConfigFallback_NoServer_HeyzapWithoutDataFailedOrSilent_AppliesTheDefaults(){
		var defaults="game: config modus 0, autoadstime 122, nw 1,1";
		foreach(var fetch in new[]{"available","fetch_failed"}){
			var output=Example(null,fetch);
			Assert.Contains(defaults,output);Assert.InRange(At(output,"AdMob: init"),0,0.1f);
		}
		var silent=Example(null,"none");
		Assert.Contains(defaults,silent);Assert.InRange(At(silent,"AdMob: init"),4.8f,5.2f);
	}
}
