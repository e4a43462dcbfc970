/*
 * Wraps Android ads and Google Play games services behind one singleton, and Init must run before
 * anything else. Init creates both banners, hooks the interstitial callbacks, preloads an
 * interstitial, sends a start event and connects to Google Play if not already connected. The
 * interstitial cycle runs on shared state: loading sets IsInterstisialsAdReady, opening clears it,
 * and closing shows the first banner and loads the next ad. Leaderboard and achievement calls
 * check connectCheck first. When offline, the UI calls start a connection instead, while score and
 * achievement updates are simply dropped.
 */
using UnityEngine;
using SA.Common.Pattern;

public class AdMobManager : Singleton<AdMobManager>
{
    const string MY_BANNERS_AD_UNIT_ID = "YOUR_BANNER_AD_UNIT_ID";
    const string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    GoogleMobileAdBanner banner;
    GoogleMobileAdBanner banner2;
    /// <summary>
    /// Set only by the loaded callback and cleared only by the opened callback; ShowInterstitialAd
    /// does nothing while it is false.
    /// </summary>
    public bool IsInterstisialsAdReady = false;

    public string leaderBoardId = "YOUR_LEADERBOARD_ID";
    string[] achivementIds = { "", "YOUR_ACHIEVEMENT_ID_1", "YOUR_ACHIEVEMENT_ID_2", "YOUR_ACHIEVEMENT_ID_3", "YOUR_ACHIEVEMENT_ID_4", "YOUR_ACHIEVEMENT_ID_5", "YOUR_ACHIEVEMENT_ID_6", "YOUR_ACHIEVEMENT_ID_7" };

    public void Init()
    {
        AndroidAdMob.Client.Init(MY_BANNERS_AD_UNIT_ID);
        // Both banners share the same upper-centre anchor, so bannerShow keeps at most one of them
        // visible at a time.
        banner = AndroidAdMob.Client.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
        banner2 = AndroidAdMob.Client.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.MEDIUM_RECTANGLE);

        AndroidAdMob.Client.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
        AndroidAdMob.Client.OnInterstitialLoaded += OnInterstisialsLoaded;
        AndroidAdMob.Client.OnInterstitialOpened += OnInterstisialsOpen;
        AndroidAdMob.Client.OnInterstitialClosed += OnInterstitialClose;
        LoadInterstitialAd();    //Preload new ad, to have it ready
        setAnalitics();

        // A connection is requested only when the state is not already connected; the true branch
        // is intentionally empty.
        if (connectCheck()) { }
        else GooglePlayConnection.Instance.Connect();
    }

    void setAnalitics()
    {
        AndroidGoogleAnalytics.instance.SendEvent("StartGame", "1", "1", 1);
    }

    void OnInterstisialsLoaded()
    {
        this.IsInterstisialsAdReady = true;
    }

    void OnInterstisialsOpen()
    {
        this.IsInterstisialsAdReady = false;
    }



    void OnInterstitialClose()
    {
        bannerShow(1);
        LoadInterstitialAd();//Preload new ad, after reset the old one
    }

    void LoadInterstitialAd()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidAdMob.Client.LoadInterstitialAd();
        }
    }

    public void ShowInterstitialAd()
    {
        if (IsInterstisialsAdReady)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                AndroidAdMob.Client.ShowInterstitialAd();
            }
            // The first banner is shown right after the show request, and OnInterstitialClose
            // shows it again when the ad is dismissed.
            bannerShow(1);
            
        }
    }

    public void bannerHide()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            banner.Hide();
            banner2.Hide();
        }
    }

    /// <summary>
    /// num 1 shows the smart banner and hides the rectangle, and num 2 does the reverse; any other
    /// value changes nothing. Off Android the call is ignored, as is bannerHide.
    /// </summary>
    public void bannerShow(int num)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (num == 1)
            {
                banner.Show();
                banner2.Hide();
            }

            if (num == 2)
            {
                banner.Hide();
                banner2.Show();
            }
        }

    }


    public bool connectCheck()
    {
        
        if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED)
        {
            return true;
        }
        else
        {
            return false;
        }
    }


    public void loadRank()
    {
        // Removing before adding keeps repeated calls from registering the same handler more than
        // once.
        GooglePlayManager.ActionScoresListLoaded -= OnLeaderBoardsLoaded;
        GooglePlayManager.ActionScoresListLoaded += OnLeaderBoardsLoaded;
        GPBoardTimeSpan span = GPBoardTimeSpan.ALL_TIME;
        GPCollectionType coll = GPCollectionType.GLOBAL;
        // Requests the top 25 all-time global scores; the result arrives asynchronously in
        // OnLeaderBoardsLoaded.
        GooglePlayManager.instance.LoadTopScores(leaderBoardId, span, coll, 25);
    }

    void OnLeaderBoardsLoaded(GP_LeaderboardResult result)
    {
    }

    public void showLeaderBoard()
    {
        if (connectCheck())
        {
            GooglePlayManager.instance.ShowLeaderBoardById(leaderBoardId);
        }
        else GooglePlayConnection.Instance.Connect();
    }

    public void submitScore(int boardId, int score)
    {
        if (connectCheck())
        {
            GooglePlayManager.Instance.SubmitScoreById(leaderBoardId, score);
            
        }
    }


    public void showAchivement()
    {
        if (connectCheck())
        {
            GooglePlayManager.instance.ShowAchievementsUI();
        }
        else GooglePlayConnection.Instance.Connect();
    }

    public void achivementComplete(int index)
    {
        if (connectCheck())
        {
            // index selects from achivementIds, so it must be 0 to 7; each call advances that
            // achievement by one step.
            GooglePlayManager.Instance.IncrementAchievementById(achivementIds[index],1);
        }
    }

}
