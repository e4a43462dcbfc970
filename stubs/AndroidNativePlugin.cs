// Stand-in for the Android ads / Google Play / analytics plug-in: no ad network, store, sign-in or
// analytics service is reached. Each call prints one line of what it did; sign-in always succeeds,
// an interstitial loads at once, and the leaderboard holds the scores submitted in this run.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SA.Common.Pattern
{
	public class Singleton<T> where T : new()
	{
		static T mInstance;
		public static T instance { get { if (mInstance == null) mInstance = new T(); return mInstance; } }
		public static T Instance { get { return instance; } }
	}
}

public enum GADBannerSize { SMART_BANNER, MEDIUM_RECTANGLE }
public enum GPConnectionState { STATE_DISCONNECTED, STATE_CONNECTED }
public enum GPBoardTimeSpan { ALL_TIME }
public enum GPCollectionType { GLOBAL }

public class GoogleMobileAdBanner
{
	GADBannerSize size;
	public GoogleMobileAdBanner(GADBannerSize size) { this.size = size; }
	public void Show() { Host.Print("[admob] show banner " + size); }
	public void Hide() { Host.Print("[admob] hide banner " + size); }
}

public class AndroidAdMob
{
	public static AndroidAdMob Client = new AndroidAdMob();
	public event Action OnInterstitialLoaded = delegate { }, OnInterstitialOpened = delegate { }, OnInterstitialClosed = delegate { };

	public void Init(string bannerUnitId) { Host.Print("[admob] init " + bannerUnitId); }

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		Host.Print("[admob] banner " + size + " at " + anchor);
		return new GoogleMobileAdBanner(size);
	}

	public void SetInterstisialsUnitID(string unitId) { Host.Print("[admob] interstitial unit " + unitId); }

	public void LoadInterstitialAd()
	{
		Host.Print("[admob] interstitial loaded");
		OnInterstitialLoaded();
	}

	public void ShowInterstitialAd()
	{
		Host.Print("[admob] interstitial shown and closed");
		OnInterstitialOpened();
		OnInterstitialClosed();
	}
}

public class GooglePlayConnection : SA.Common.Pattern.Singleton<GooglePlayConnection>
{
	public static GPConnectionState State = GPConnectionState.STATE_DISCONNECTED;

	public void Connect()
	{
		State = GPConnectionState.STATE_CONNECTED;
		Host.Print("[play] signed in");
	}
}

public class GP_LeaderboardResult { }

public class GooglePlayManager : SA.Common.Pattern.Singleton<GooglePlayManager>
{
	public static event Action<GP_LeaderboardResult> ActionScoresListLoaded = delegate { };
	List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();

	public void SubmitScoreById(string leaderboardId, long score)
	{
		scores.Add(new KeyValuePair<string, long>(leaderboardId, score));
		Host.Print("[play] score " + score + " sent to " + leaderboardId);
	}

	public void LoadTopScores(string leaderboardId, GPBoardTimeSpan span, GPCollectionType collection, int maxResults)
	{
		IEnumerable<long> top = scores.Where(s => s.Key == leaderboardId).Select(s => s.Value).OrderByDescending(s => s).Take(maxResults);
		Host.Print("[play] top " + maxResults + " " + span + " " + collection + " scores of " + leaderboardId + ": " + string.Join(", ", top));
		ActionScoresListLoaded(new GP_LeaderboardResult());
	}

	public void IncrementAchievementById(string achievementId, int numsteps) { Host.Print("[play] achievement " + achievementId + " +" + numsteps); }
	public void ShowLeaderBoardById(string leaderboardId) { Host.Print("[play] leaderboard " + leaderboardId); }
	public void ShowAchievementsUI() { Host.Print("[play] achievements"); }
}

public class AndroidGoogleAnalytics : SA.Common.Pattern.Singleton<AndroidGoogleAnalytics>
{
	public void StartTracking() { Host.Print("[analytics] tracking started"); }
	public void SetTrackerID(string trackingId) { Host.Print("[analytics] tracker " + trackingId); }
	public void SendEvent(string category, string action, string label, long value) { Host.Print("[analytics] " + category + " " + action + " " + label + " " + value); }
}

public static class AndroidNativeUtility
{
	public static void OpenAppRatingPage(string url) { Host.Print("[play] rating page " + url); }
}
