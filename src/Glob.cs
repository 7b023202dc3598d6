using UnityEngine;

/// <summary>
/// A plain singleton, created on first access. Once Plus is called, it hooks ad events so that a
/// cross click or an interstitial impression opens the pause menu in the running FNgame scene, if
/// time is not already stopped. The paused flag is set on impressions and cleared when either kind
/// of ad finishes.
/// </summary>
public class Glob {

	static Glob _inst = null;

	public static Glob instanse  {
 		get { 
			if (_inst == null) {
				_inst = new Glob();
			}
			return _inst; 
		}
 		set { 
			
		}
	}
	
	public bool writen = false;
	public bool paused = false;
	
	void OnCross(){
		if (Application.loadedLevelName=="FNgame" && Time.timeScale>0f) {
			NGameMenu.Instance.OnPauseButton_Click();
		}
	}

	public void Plus(){

		// The writen flag stops repeated calls from subscribing the same handlers again, which
		// would make each event fire them more than once.
		if (!writen){
			AMEvents.Ad.CrossClicked += OnCross;
			AMEvents.Ad.Interstitial.Impression += Pause;	
			AMEvents.Ad.Interstitial.VideoImpression += Pause;	
			AMEvents.Ad.Interstitial.VideoFinished += UnPause;
			AMEvents.Ad.Interstitial.Finished += UnPause;
			writen=true;
		}
	}
	
	public void Pause(){
		paused=true;
		if (Application.loadedLevelName=="FNgame" && Time.timeScale>0f) {
			NGameMenu.Instance.OnPauseButton_Click();
		}
	}
	public void UnPause(){
		paused=false;
	}
}
