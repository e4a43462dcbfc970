/*
 * Exercises the menu, more-games and full-screen promo scenes and the ad and Google Play manager
 * through clicks and keys. It reads sprite names, panel positions, prefs and printed lines. Promo
 * gives the game name of a promo texture by cutting off the promo_ prefix, and Opened tells
 * whether a store link ending in that game was printed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : World
{
	static string Promo(string name) { return Get<UITexture>(name).mainTexture.name.Substring("promo_".Length); }

	static bool Opened(string game) { return Host.output.Any(l => l.StartsWith("[url] market://details?id=") && l.EndsWith("." + game)); }

	[Fact]
	public void MenuOpensSetsUpOnceAndMovesThePromoOn()
	{
		PlayerPrefs.SetInt("playTime", 4);
		Do("load menu");
		Assert.Equal(4, Vars.playTime);
		Assert.Equal("bt_sound_01", Get<UISprite>("sndClick").spriteName);
		int shown = System.Array.IndexOf(Scenes.games, Promo("adClick"));
		Do("wait 8");
		// After eight seconds the promo moves to the next game in Scenes.games, wrapping around
		// after the eighth.
		Assert.Equal(Scenes.games[(shown + 1) % 8], Promo("adClick"));
		Do("load Main", "load menu");
		// Loading the menu a second time repeats none of the one-time setup.
		Assert.Equal(1, Saw("[admob] init"));
		Assert.Equal(1, Saw("[analytics] StartGame"));
		Assert.Equal(1, Saw("[play] signed in"));
	}

	[Fact]
	public void MenuButtonsDoTheirWork()
	{
		Do("load menu", "click sndClick");
		// The first sndClick turns sound off, stores 1 under snd and switches the sprite to
		// bt_sound_02.
		Assert.Equal(1, PlayerPrefs.GetInt("snd"));
		Assert.Equal("bt_sound_02", Get<UISprite>("sndClick").spriteName);
		Do("click rankClick", "click achiveClick", "click reviewClick", "click adClick");
		Assert.Equal(1, Saw("[play] leaderboard YOUR_LEADERBOARD_ID"));
		Assert.Equal(1, Saw("[play] achievements"));
		Assert.Equal(1, Saw("[play] rating page market://details?id=com.lormelin.blockpuzzle_1"));
		Assert.Equal(1, Saw("[analytics] BannerClick " + Promo("adClick") + " 1 1"));
		Assert.True(Opened(Promo("adClick")));
		Do("click playGame");
		Assert.Equal("Main", Host.scene);
	}

	[Fact]
	public void SignedOutRankAndAchievementsStartSigningIn()
	{
		Do("load menu");
		// The state is set again before each click so that each click finds the player signed out.
		// The three sign-ins are one from loading the menu and one for each click.
		GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
		Do("click rankClick");
		GooglePlayConnection.State = GPConnectionState.STATE_DISCONNECTED;
		Do("click achiveClick");
		Assert.Equal(0, Saw("[play] leaderboard"));
		Assert.Equal(0, Saw("[play] achievements"));
		Assert.Equal(3, Saw("[play] signed in"));
	}

	[Fact]
	public void BackKeyTogglesTheExitPanel()
	{
		Host.SetPlatform(RuntimePlatform.Android);
		Do("load menu", "key escape");
		Assert.Equal(0f, Host.Find("exitPanel").transform.localPosition.x);
		Assert.Equal(1, Saw("[admob] show banner MEDIUM_RECTANGLE"));
		Do("key escape");
		Assert.Equal(2000f, Host.Find("exitPanel").transform.localPosition.x);
		Assert.Equal(1, Saw("[admob] show banner SMART_BANNER"));
		Do("key escape", "click exitCancel");
		Assert.Equal(2000f, Host.Find("exitPanel").transform.localPosition.x);
		Do("key escape");
		Assert.Equal(0f, Host.Find("exitPanel").transform.localPosition.x);
		Do("click exitGame");
		Assert.True(Host.quit);
	}

	[Fact]
	public void InterstitialsShowOnlyWhenLoadedAndTheNextIsPreloaded()
	{
		Host.SetPlatform(RuntimePlatform.Android);
		Do("load menu");
		AdMobManager ads = AdMobManager.Instance;
		ads.ShowInterstitialAd();
		Assert.Equal(1, Saw("[admob] interstitial shown"));
		// There are two loads: one made before the first show and the next one preloaded after it.
		Assert.Equal(2, Saw("[admob] interstitial loaded"));
		ads.IsInterstisialsAdReady = false;
		// With no interstitial ready, showing prints nothing.
		ads.ShowInterstitialAd();
		Assert.Equal(1, Saw("[admob] interstitial shown"));
		ads.bannerHide();
		Assert.Equal(1, Saw("[admob] hide banner SMART_BANNER"));
	}

	[Fact]
	public void ScoresAndAchievementsAreSentOnlyWhileSignedIn()
	{
		AdMobManager ads = AdMobManager.Instance;
		// These calls come before any scene load and while signed out, so nothing is sent.
		ads.submitScore(1, 900);
		ads.achivementComplete(4);
		Assert.Equal(0, Saw("[play] score") + Saw("[play] achievement"));
		GooglePlayConnection.State = GPConnectionState.STATE_CONNECTED;
		ads.submitScore(1, 800);
		ads.submitScore(1, 900);
		ads.achivementComplete(4);
		ads.loadRank();
		Assert.Equal(1, Saw("[play] achievement YOUR_ACHIEVEMENT_ID_4 +1"));
		// The stored scores come back highest first.
		Assert.Equal(1, Saw("[play] top 25 ALL_TIME GLOBAL scores of YOUR_LEADERBOARD_ID: 900, 800"));
	}

	[Fact]
	public void MoreGamesListsTheOtherGamesAndGreysInstalledOnes()
	{
		string[] installed = { "tetris", "block_pop", "blockpuzzle4", "brick2", "stitch", "maze", "monster2048" };
		Do("load more", "wait 1");
		UISprite[] slots = Enumerable.Range(1, 9).Select(i => Get<UISprite>("slot" + i)).ToArray();
		// There are nine different games, never this game itself. A slot is greyed exactly when
		// its game is in installed: alpha below 1, its button disabled and its hot marker, under
		// got plus the slot's number, hidden.
		Assert.Equal(9, slots.Select(s => s.spriteName).Distinct().Count());
		Assert.DoesNotContain("blockpuzzle_1", slots.Select(s => s.spriteName));
		Assert.All(slots, s => Assert.Equal(installed.Contains(s.spriteName), s.alpha < 1 && !s.GetComponent<UIButtonMessage>().enabled
			&& !s.transform.Find("got" + s.name.Substring(4)).Find("hot").gameObject.activeSelf));
		UISprite free = slots.First(s => s.alpha == 1);
		// Only the free slot opens a store link; clicking the greyed one is expected to open
		// nothing.
		Do("click " + free.name, "click " + slots.First(s => s.alpha < 1).name);
		Assert.Equal(1, Saw("[url] market://details?id="));
		Assert.True(Opened(free.spriteName));
		Do("click more");
		Assert.Equal(1, Saw("[url] https://play.google.com/store/apps/dev?id="));
		Do("click next");
		Assert.Equal("menu", Host.scene);
	}

	[Fact]
	public void InstalledGamesMatchWholeNamesOnly()
	{
		Do("load more");
		UISprite slot = Enumerable.Range(1, 9).Select(i => Get<UISprite>("slot" + i)).First(s => s.spriteName != "bb" && s.spriteName != "stitch");
		MoreManager more = Get<MoreManager>("MoreManager");
		// A longer name and a package with text before it must not match. Only the exact package
		// greys the slot, to 0.4.
		more.getGames("com.lormelin." + slot.spriteName + "2,xcom.lormelin." + slot.spriteName);
		Assert.Equal(1f, slot.alpha);
		more.getGames("com.lormelin." + slot.spriteName);
		Assert.Equal(0.4f, slot.alpha);
	}

	[Fact]
	public void FullScreenPromoShowsThreeGamesAndLeadsToTheMenu()
	{
		Do("load fullAd");
		string[] shown = { Promo("adClick_1"), Promo("adClick_2"), Promo("adClick_3") };
		// Three different games are shown, and the first is still scaled below 1 right after
		// loading.
		Assert.Equal(3, shown.Distinct().Count());
		Assert.True(Host.Find("adClick_1").transform.localScale.x < 1);
		Assert.Equal(1, Saw("[analytics] tracking started"));
		Do("click adClick_2");
		Assert.Equal(1, Saw("[analytics] AdClick " + shown[1] + " 1 1"));
		Assert.True(Opened(shown[1]));
		Assert.Equal("menu", Host.scene);
		// Escape also leads back to the menu.
		Do("load fullAd", "key escape");
		Assert.Equal("menu", Host.scene);
	}
}
