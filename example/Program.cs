// The host's part: Unity and the game around ADSMAN, on the stand-ins in stubs/. The config server is chosen by
// WWW_ROOT; HEYZAP_FETCH sets the Heyzap fetch outcome (available, fetch_failed, or none for no word).
using System;
using UnityEngine;

var fetch=Environment.GetEnvironmentVariable("HEYZAP_FETCH");
if(fetch!=null){Heyzap.HeyzapAds.Fetch=fetch=="none"?null:fetch;}
Application.levelCount=3;Application.LoadLevel(0);
ADSMAN.adsmaninit();
Engine.Focus(true);Engine.Run(10);
Engine.Log("game: config modus "+ADSMAN.modus+", autoadstime "+ADSMAN.in_welchen_level_auto_inter_nachwievelsec+", nw "+string.Join(",",ADSMAN.anbieterverlauf));
Engine.Log("game: level 1");Application.LoadLevel(1);Engine.Run(5);
Engine.Log("game: level 2, with automatic interstitials");ADSMAN.in_welchen_level_auto_inter[2]=true;
// Runs five seconds past autoadstime, so the run reaches the time an automatic interstitial is due
// in level 2.
Application.LoadLevel(2);Engine.Run(ADSMAN.in_welchen_level_auto_inter_nachwievelsec+5);
Engine.Log("game: level 1");Application.LoadLevel(1);Engine.Run(25);
Engine.Log("game: showad_withloading()");ADSMAN.showad_withloading();Engine.Run(25);
Engine.Log("game: showad_withdelay()");ADSMAN.showad_withdelay();Engine.Run(25);
Engine.Log("game: showad_simple()");ADSMAN.showad_simple();Engine.Run(5);
Engine.Log("game: showad_simple() again, 5 s later");ADSMAN.showad_simple();Engine.Run(1);
Engine.Log("game: level 0");Application.LoadLevel(0);Engine.Run(2);
