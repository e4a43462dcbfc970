/*
 * Drives the menu scene: it computes screen scaling if needed, restores saved settings, toggles
 * sound, and opens the leaderboard, achievements and rating page. It also cycles a promotional
 * image every 8 seconds. Escape toggles an exit panel that is hidden at x=2000.
 */
using UnityEngine;

public class menuManager : MonoBehaviour {
	public UISprite sndBtn;
	public GameObject exitPanel;
	public GameObject bg;
	bool isExit;
	public UITexture adImg;
	public Texture[] adTextures;
	int adNum;

	/// <summary>
	/// adUrls, adName and adTextures are all indexed by adNum, so they must keep the same order and
	/// length. That length must match the hard-coded 8 in setAd and nextAd.
	/// </summary>
	string[] adUrls = new string[]{
		"market://details?id=com.lormelin.tetris", 
		"market://details?id=com.lormelin.bubble_pop",
		"market://details?id=com.lormelin.blockpuzzle2",
		"market://details?id=kr.lormelin.bb",
		"market://details?id=com.lormelin.popblock",
		"market://details?id=com.lormelin.jewelpuzzle_2",
		"market://details?id=com.lormelin.mazerun",
		"market://details?id=com.lormelin.drawpuzzle"
	};
	string[] adName = new string[]{
		"tetris",
		"bubble_pop",
		"blockpuzzle2",
		"bb",
		"popblock",
		"jewelpuzzle_2",
		"mazerun",
		"drawpuzzle"
	};
	
	// Use this for initialization
	void Start () {
		exitPanel.transform.localPosition = new Vector3(2000,0,0);
		// Init is called only when no GameObject named "AdMobManager" exists yet.
		if (!GameObject.Find ("AdMobManager"))
		{
			AdMobManager.Instance.Init();
		}

		// This is the same aspect calculation as GameManager.Awake; whichever scene runs first
		// sets the value.
		if(Vars.screenWid == 0){
			float stdWid = 1.66666666f;//16/9.6
			float curWid = (float)Screen.height/(float)Screen.width;
			Vars.screenWid = stdWid/curWid;
		}

		Vars.playTime = PlayerPrefs.GetInt("playTime");
		if(Vars.screenWid > 1){
			bg.transform.localScale = new Vector3(Vars.screenWid,1,1);
		}
		setAd ();

		Vars.snd = PlayerPrefs.GetInt("snd");
		Debug.Log("snd "+Vars.snd);
		setSnd();
	}

	void playGame(){
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_btn"));
		Application.LoadLevel("Main");
	}

	void sndClick(){
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_btn"));
		// Any value other than 1 becomes 1.
		if(Vars.snd==1)Vars.snd = 0;
		else Vars.snd = 1;
		PlayerPrefs.SetInt("snd",Vars.snd);
		setSnd();
	}
	
	void setSnd(){
		if(Vars.snd==1) sndBtn.spriteName = "bt_sound_02";
		else sndBtn.spriteName = "bt_sound_01";
	}

	void rankClick(){
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_btn"));
		Debug.Log("rankClick");
		AdMobManager.Instance.showLeaderBoard();
	}

	void achiveClick(){
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_btn"));
		Debug.Log("achiveClick");
		AdMobManager.Instance.showAchivement();
	}

	void reviewClick()
	{
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_btn"));
		string appUrl = "market://details?id=com.lormelin.blockpuzzle_1";
		AndroidNativeUtility.OpenAppRatingPage(appUrl);
	}

	void Update(){
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(isExit){
				isExit = false;
				exitPanel.transform.localPosition = new Vector3(2000,0,0);
				AdMobManager.Instance.bannerShow(1);
			}else{
				isExit = true;
				exitPanel.transform.localPosition = new Vector3(0,0,0);
				AdMobManager.Instance.bannerShow(2);
			}
		}
	}

	void exitCancel(){
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_btn"));
		isExit = false;
		exitPanel.transform.localPosition = new Vector3(2000,0,0);
		AdMobManager.Instance.bannerShow(1);
	}
	void exitGame(){
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_btn"));
		Application.Quit();
	}

	void setAd(){
		// Random.Range with int arguments excludes its maximum, so this picks 0..7. nextAd
		// advances the value before showing an image, so the first image shown is the next one,
		// wrapping after 7.
		adNum = Random.Range(0,8);
		nextAd ();
	}

	void nextAd(){
		adNum ++;
		if(adNum == 8)adNum = 0;
		adImg.mainTexture = adTextures [adNum];
		// Reschedules itself by name every 8 seconds for as long as this object lives.
		Invoke ("nextAd",8);
	}

	void adClick(){
		AudioManager.Instance.Play(Vars.soundSource.getSnd("snd_btn"));
		// Sends an analytics event with the current ad's name, then opens the URL at the same
		// index.
		AndroidGoogleAnalytics.instance.SendEvent ("BannerClick", adName [adNum], "1", 1);
		Application.OpenURL (adUrls[adNum]);
	}
}
