/*
 * Drives the block puzzle through whole scenes: it loads Main or menu, sends messages to tray
 * pieces, drags them onto board cells and presses keys. It then reads the Grid's nums array, the
 * score label, saved prefs and the printed sound, ad and Google Play lines. Most tests first fix a
 * tray piece's shape with setTuto so that the cells it covers are known.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests : World
{
	static Grid Board() { return Get<Grid>("GameManager"); }

	static string Score() { return Get<UILabel>("score").text; }

	[Fact]
	public void GameOpensWithBoardTrayAndSoundSource()
	{
		PlayerPrefs.SetInt("bestScore", 42);
		GooglePlayConnection.State = GPConnectionState.STATE_CONNECTED;
		Do("load Main");
		Assert.NotNull(GameObject.Find("soundSource"));
		Assert.Equal("42", Get<UILabel>("best").text);
		// The board is ten by ten: 100 cells under parent, each with a CUBE, and 100 backing cells
		// under parent_back.
		Assert.Equal(100, Host.Find("parent").transform.Cast<Transform>().Count(t => t.GetComponent<CUBE>()));
		Assert.Equal(100, Host.Find("parent_back").transform.Cast<Transform>().Count());
		Assert.All(new int[] { 1, 2, 3 }, n => Assert.True(GameObject.Find("block_" + n) && Get<BLOCK>("block_" + n).score > 0));
		Assert.Equal(1, PlayerPrefs.GetInt("playTime"));
		// With the player connected before loading, each of the first three achievements is
		// expected to get exactly one increment on opening.
		Assert.All(new int[] { 1, 2, 3 }, n => Assert.Equal(1, Saw("achievement YOUR_ACHIEVEMENT_ID_" + n + " +1")));
	}

	[Fact]
	public void ADropThatFitsFillsItsCellsAndScores()
	{
		// setTuto 2 gives a 2x2 piece. Dropped at 3,3 it covers nums[3,3], [3,4], [4,3] and [4,4],
		// and the score of 4 equals its cell count.
		Do("load Main", "send block_1 setTuto 2", "drag 1 3 3");
		Assert.Equal(4, Board().nums.Cast<int>().Count(v => v != 0));
		Assert.All(new int[] { Board().nums[3, 3], Board().nums[3, 4], Board().nums[4, 3], Board().nums[4, 4] }, v => Assert.Equal(5, v));
		Assert.Equal("4", Score());
		Assert.Equal(4, PlayerPrefs.GetInt("bestScore"));
		Assert.Equal(1, Saw("[sound] snd_drop"));
		Assert.False(GameObject.Find("block_1"));
		Assert.Equal(2000f, PanelY("panel_exit"));
	}

	[Fact]
	public void ADropOverAFilledCellPastTheEdgeOrOffTheBoardGoesHome()
	{
		Do("load Main", "send block_1 setTuto 2");
		// One filled cell under the 2x2 piece makes the first drop overlap. The next two drops use
		// the setTuto 1 piece, once past the edge at x 8 and once wholly off the board at x 20, so
		// all three drops are rejected.
		Board().nums[4, 4] = 1;
		Do("drag 1 3 3");
		Do("send block_1 setTuto 1", "drag 1 8 0", "drag 1 20 0");
		Assert.Equal(3, Saw("alpha 0.3"));
		Assert.Equal(3, Saw("[sound] snd_incorrect"));
		// Only the cell set by the test remains. The piece is back at its tray spot and 0.6 scale,
		// unused, and nothing is scored.
		Assert.Equal(1, Board().nums.Cast<int>().Count(v => v != 0));
		BLOCK b = Get<BLOCK>("block_1");
		Assert.False(b.used);
		Assert.Equal(new Vector3(-240, -520, 0), b.transform.localPosition);
		Assert.Equal(0.6f, b.transform.localScale.x);
		Assert.Equal("0", Score());
	}

	[Fact]
	public void AFullLineIsClearedForTenPoints()
	{
		Do("load Main");
		// Cells nums[0, 2..9] are filled, so the two-cell setTuto 3 piece dropped at 0,0 completes
		// the line: 2 cells plus 10 for the line gives 12.
		for (int y = 2; y < 10; y++) Board().nums[0, y] = 1;
		Do("send block_1 setTuto 3");
		GameManager gm = Get<GameManager>("GameManager");
		// A press on another piece while the line clears.
		IEnumerator PressDuringTheClear() { yield return new WaitForSeconds(0.2f); gm.gameObject.SendMessage("selectBlock", Host.Find("block_2")); }
		gm.StartCoroutine(PressDuringTheClear());
		Do("drag 1 0 0");
		Assert.All(Enumerable.Range(0, 10), y => Assert.Equal(0, Board().nums[0, y]));
		Assert.Equal("12", Score());
		Assert.Equal(1, Saw("[sound] snd_correct"));
		Assert.Equal(0.6f, Get<BLOCK>("block_2").transform.localScale.x);
	}

	[Fact]
	public void TwoLinesAtOnceGetTheBonus()
	{
		GooglePlayConnection.State = GPConnectionState.STATE_CONNECTED;
		Do("load Main");
		// Two lines, x 0 and x 1, each lack only y 0 and 1. The 2x2 piece at 0,0 completes both: 4
		// cells, plus 10 per line, plus a 10 bonus gives 34, and every cell is cleared.
		for (int x = 0; x < 2; x++) for (int y = 2; y < 10; y++) Board().nums[x, y] = 1;
		Do("send block_1 setTuto 2", "drag 1 0 0");
		Assert.Equal(0, Board().nums.Cast<int>().Count(v => v != 0));
		Assert.Equal("34", Score());
		Assert.Equal(1, Saw("achievement YOUR_ACHIEVEMENT_ID_4 +1"));
	}

	[Fact]
	public void ClearsInARowGetTheComboBonusAndAFullTrayComesBack()
	{
		Do("load Main");
		// Lines x 0 and x 2 each lack y 0 and 1. The first clear scores 2 + 10 = 12. The next
		// clear right after scores 2 + 10 + a 10 combo bonus, making 34. The drop at 5,5 clears
		// nothing and adds 2, making 36. With all three pieces used, the tray is expected to
		// refill.
		for (int y = 2; y < 10; y++) Board().nums[0, y] = Board().nums[2, y] = 1;
		Do("send block_1 setTuto 3", "send block_2 setTuto 3", "send block_3 setTuto 3", "drag 1 0 0");
		Assert.Equal("12", Score());
		Do("drag 2 2 0");
		Assert.Equal("34", Score());
		Do("drag 3 5 5");
		Assert.Equal("36", Score());
		Assert.All(new int[] { 1, 2, 3 }, n => Assert.False(Get<BLOCK>("block_" + n).used));
		Assert.All(new int[] { 1, 2, 3 }, n => Assert.True(GameObject.Find("block_" + n)));
	}

	[Fact]
	public void GameOverWhenNoUnplacedPieceFits()
	{
		GooglePlayConnection.State = GPConnectionState.STATE_CONNECTED;
		Do("load Main");
		// A checkerboard leaves no two free cells side by side, since neighbours differ in (x + y)
		// % 2. Freeing [0,1] lets the two-cell piece fill [0,0] and [0,1]. After that neither the
		// four-cell piece nor the 2x2 piece can fit, and the game ends with a score of 2.
		for (int x = 0; x < 10; x++) for (int y = 0; y < 10; y++) Board().nums[x, y] = (x + y) % 2;
		Board().nums[0, 1] = 0;
		Do("send block_1 setTuto 3", "send block_2 setTuto 1", "send block_3 setTuto 2", "drag 1 0 0");
		Assert.Equal("GAME\nOVER", Get<UILabel>("pauseTxt").text);
		Assert.Equal(0f, PanelY("panel_exit"));
		Assert.Null(GameObject.Find("resumeClick"));
		Assert.NotNull(GameObject.Find("replayClick"));
		Assert.NotNull(GameObject.Find("exitClick"));
		Assert.Equal(1, Saw("[play] score 2 sent to YOUR_LEADERBOARD_ID"));
		// Escape does not close the game-over panel, unlike the pause panel.
		Do("key escape");
		Assert.Equal(0f, PanelY("panel_exit"));
	}

	[Fact]
	public void PauseResumeReplayAndExit()
	{
		Host.SetPlatform(RuntimePlatform.Android);
		// On Android, escape during play pauses and shows the medium rectangle banner, and a
		// second escape resumes.
		Do("load menu", "click playGame", "key escape");
		Assert.Equal("PAUSE", Get<UILabel>("pauseTxt").text);
		Assert.Equal(0f, PanelY("panel_exit"));
		Assert.Equal(1, Saw("[admob] show banner MEDIUM_RECTANGLE"));
		Do("key escape");
		Assert.Equal(2000f, PanelY("panel_exit"));
		Do("click pauseClick");
		Assert.Equal(0f, PanelY("panel_exit"));
		Do("click resumeClick", "send block_1 setTuto 2", "drag 1 0 0");
		Assert.Equal(2000f, PanelY("panel_exit"));
		// Replay empties the board and the score and shows an interstitial. Exit later shows
		// another one and returns to the menu.
		Do("click pauseClick", "click replayClick");
		Assert.Equal(0, Board().nums.Cast<int>().Count(v => v != 0));
		Assert.Equal("0", Score());
		Assert.Equal(1, Saw("[admob] interstitial shown"));
		Do("click pauseClick", "click exitClick");
		Assert.Equal(2, Saw("[admob] interstitial shown"));
		Assert.Equal("menu", Host.scene);
	}

	[Fact]
	public void RotateBuildsTheNextRotationAndTutorialPiecesAreFixed()
	{
		Do("load Main", "send block_1 setTuto 1", "send block_1 rotate");
		BLOCK b = Get<BLOCK>("block_1");
		// Rotating the setTuto 1 piece is expected to give the BLOCKDATA entry get(3, 0), with
		// four cells and four child grid objects.
		Assert.Equal(BLOCKDATA.get(3, 0), b.num);
		Assert.Equal(4, b.score);
		Assert.Equal(4, b.transform.Cast<Transform>().Count(t => t.name.StartsWith("grid")));
		Do("send block_1 setTuto 3");
		Assert.Equal(1, b.num.SelectMany(c => c).Count(v => v == 2));
		b.setDomino();
		Do("send block_1 rotate");
		Assert.Equal(1, b.num.SelectMany(c => c).Count(v => v == 2));
		Do("send block_1 rotate");
		Assert.Equal(0, b.num.SelectMany(c => c).Count(v => v == 2));
	}

	[Fact]
	public void SoundsPlayOnlyWhileSoundIsOn()
	{
		// sndClick turns sound off right after the first rankClick, so only those two clicks can
		// make a button sound. The off-board drop then plays no error sound until soundClick turns
		// sound back on in the game.
		Do("load menu", "click rankClick", "click sndClick", "click rankClick", "click playGame", "drag 1 20 0");
		Assert.Equal(2, Saw("[sound] snd_btn"));
		Assert.Equal(0, Saw("[sound] snd_incorrect"));
		Do("click soundClick", "drag 1 20 0");
		Assert.Equal(1, Saw("[sound] snd_incorrect"));
	}
}
