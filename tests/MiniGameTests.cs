/*
 * The tests drive the home-run mini game with scripted command strings and check
 * MiniGame_PlayerManager's start flag and stock count, the scene's dialog objects, the eraser
 * points and the log lines Do returns. Begin reaches a ready eraser, and Shot fires one flick and
 * waits out the round so the result is on screen. Contacts with the field's zones are sent as hit
 * commands naming a zone and ERASER, not produced by the eraser's motion. Points are compared with
 * the value read just before a shot, so no test depends on the starting total.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The home-run mini game: from the title's mini game button, the once-a-day rules dialog, a flick
// into a zone and its points, the result, the pause menu, retry and the screenshot.
public class MiniGameTests : Play
{
	/// <summary>
	/// The object name that hit commands must give for the flicked eraser.
	/// </summary>
	const string ERASER = "PlayerPref0(Clone)";

	/// <summary>
	/// Looked up again on each use, so it always refers to the scene that is present after a retry
	/// or a return.
	/// </summary>
	static Scene_MiniGame Scene { get { return Object.FindObjectOfType<Scene_MiniGame>(); } }
	static int Points { get { return GameSaveData.GetEraserPoint(); } }

	// Into the mini game and past its rules dialog: the eraser stands ready.
	List<string> Begin()
	{
		return Do("tap ClickMiniGameButton", "wait 3", "tap ClickHelpOK", "wait 4");
	}

	// A flick forward (a drag back of that many pixels), a contact if any, then the round's end.
	List<string> Shot(int _pixels, params string[] _hit)
	{
		// For 150 pixels the drag runs from (320, 900) up to (320, 750).
		Do("drag 320 900 320 " + (900 - _pixels));
		List<string> log = Do(_hit);
		// The contact lines and the lines of the 8-second wait are returned together, so a banner
		// logged at either time is found.
		log.AddRange(Do("wait 8"));
		return log;
	}

	[Fact]
	public void TheTitleOpensTheGameWithItsRulesDialog()
	{
		Do("tap ClickMiniGameButton", "wait 3");
		Assert.Equal("Scene_MiniGame", Screen);
		Assert.True(Scene.mHomerunTitleDialog.activeSelf);
		Assert.False(MiniGame_PlayerManager.Instance.GetGameStartFlg());

		Do("tap ClickHelpOK", "wait 4");
		Assert.True(MiniGame_PlayerManager.Instance.GetGameStartFlg());
		Assert.True(MiniGame_PlayerManager.Instance.GetMyEraser().IsStandby());
	}

	/// <summary>
	/// After one play left through the pause menu, entering again must show the wait dialog with a
	/// time in two-digit:two-digit form and keep the game from starting; tapping the dialog hides
	/// it, and the no button goes back to the title.
	/// </summary>
	[Fact]
	public void ASecondPlayTheSameDayIsRefused()
	{
		Begin();
		Do("tap ClickPauseButton", "tap ClickTitleButton PauseObject0", "wait 3", "tap ClickMiniGameButton", "wait 3", "tap ClickHelpOK", "wait 4");
		Assert.True(Scene.mHomerunTimeDialog.activeSelf);
		Assert.Matches(@"^\d\d:\d\d$", Player.Find("NextPlayText0").GetComponent<TextMesh>().text);
		Assert.False(MiniGame_PlayerManager.Instance.GetGameStartFlg());

		Do("tap ClickTimeDialog");
		Assert.False(Scene.mHomerunTimeDialog.activeSelf);
		Do("tap ClickHelpNo", "wait 3");
		Assert.Equal("Scene_Title", Screen);

		// The next day it opens again.
		PlayerPrefs.SetString("PREF_DAILY_CONFIRM_DATE", System.DateTime.Now.AddDays(-1).ToString("yyyyMMdd"));
		Begin();
		Assert.True(MiniGame_PlayerManager.Instance.GetGameStartFlg());
	}

	/// <summary>
	/// Each row gives a zone, the banner logged for it and its points; the total must rise by
	/// exactly that amount.
	/// </summary>
	[Theory]
	[InlineData("HomeRunZone", "HomeRun", 500)]
	[InlineData("ThreeBaseZone", "ThreeBase", 300)]
	[InlineData("TwoBaseZone", "TwoBase", 200)]
	[InlineData("HitZone", "Hit", 100)]
	[InlineData("OutZone", "Out", 50)]
	[InlineData("DoublePlayZone", "DoublePlay", 30)]
	public void AFlickIntoAZoneScoresItsPoints(string _zone, string _banner, int _points)
	{
		Begin();
		int before = Points;
		List<string> log = Shot(150, "hit " + _zone + " " + ERASER);
		Assert.Contains(_banner, log);
		Assert.Equal(before + _points, Points);
		Result_HomerunEraser result = Player.Find("HomerunResult").GetComponent<Result_HomerunEraser>();
		// Result_HomerunEraser must have a public field named after each banner that holds the
		// banner's object, and that object must be active; if the field is missing, GetField
		// returns null and the test fails.
		Assert.True(((GameObject)typeof(Result_HomerunEraser).GetField(_banner).GetValue(result)).activeSelf);
		// The point text is the points followed by the language's suffix, for instance "500P Get!"
		// in English.
		Assert.Equal(_points + (Define.IsEnglishLanguage() ? "P Get!" : "Pゲット！"), result.PointText.text);
	}

	[Fact]
	public void AFallOrAShortShotIsOutAndATinyDragFiresNothing()
	{
		Begin();
		// A 30-pixel drag fires nothing: the stock stays at 0 and the eraser stays on standby.
		Do("drag 320 900 320 870", "wait 2");
		Assert.Equal(0, MiniGame_PlayerManager.Instance.GetStockNum());
		Assert.True(MiniGame_PlayerManager.Instance.GetMyEraser().IsStandby());

		// A fall off the desk counts as out, even after the home-run zone.
		int before = Points;
		Assert.Contains("Out", Shot(150, "hit HomeRunZone " + ERASER, "hit " + ERASER + " GoalCheck"));
		Assert.Equal(before + 50, Points);

		// A shot that stops before the check line is out too.
		Do("tap ClickRetryButton Scene_MiniGame(Clone)", "wait 4");
		Assert.Contains("Out", Shot(60));
		// Two outs at 50 points each: before + 100.
		Assert.Equal(before + 100, Points);
	}

	/// <summary>
	/// Each of the result's share buttons must log an OpenURL line for its service before the named
	/// button leaves for its screen.
	/// </summary>
	[Theory]
	[InlineData("ClickTitleButton", "Scene_Title")]
	[InlineData("ClickChallengeButton", "Scene_ChallengeSelect")]
	public void TheResultSharesAndLeaves(string _button, string _screen)
	{
		Begin();
		Shot(150);
		Assert.Contains(Do("tap ClickTwitterButton HomerunResult"), l => l.StartsWith("OpenURL: http://twitter.com/intent/tweet"));
		Assert.Contains(Do("tap ClickLineButton HomerunResult"), l => l.StartsWith("OpenURL: http://line.naver.jp/"));
		Do("tap " + _button + " HomerunResult", "wait 3");
		Assert.Equal(_screen, Screen);
	}

	/// <summary>
	/// Escape opens the pause menu, and a flick while paused fires nothing; sound is toggled twice
	/// so the setting ends as it began, and help shows BackGround0.
	/// </summary>
	[Fact]
	public void ThePauseMenuHoldsTheFlick()
	{
		Begin();
		Do("key Escape");
		Assert.NotNull(Player.Find("PauseObject0"));
		Do("drag 320 900 320 750", "wait 1");
		Assert.Equal(0, MiniGame_PlayerManager.Instance.GetStockNum());

		bool se = AudioManager.Instance.GetSeFlg();
		Do("tap ClickSoundButton PauseObject0");
		Assert.NotEqual(se, AudioManager.Instance.GetSeFlg());
		Do("tap ClickSoundButton PauseObject0", "tap ClickHelpButton PauseObject0");
		Assert.NotNull(Player.Find("BackGround0"));

		Do("tap ClickResumeButton PauseObject0", "drag 320 900 320 750", "wait 1");
		Assert.Null(Player.Find("PauseObject0"));
		// After resuming, the same flick does fire, and the stock count reads -1.
		Assert.Equal(-1, MiniGame_PlayerManager.Instance.GetStockNum());
	}

	[Theory]
	[InlineData("ClickTitleButton", "Scene_Title")]
	[InlineData("ClickChallengeButton", "Scene_ChallengeSelect")]
	public void ThePauseMenuLeaves(string _button, string _screen)
	{
		Begin();
		Do("tap ClickPauseButton", "tap " + _button + " PauseObject0", "wait 3");
		Assert.Equal(_screen, Screen);
	}

	/// <summary>
	/// Retry from the pause menu comes back started, with no rules dialog and a stock of 0, and
	/// gsMiniGameRetry reads false again once the scene is back.
	/// </summary>
	[Fact]
	public void RetryFromThePauseMenuRestartsWithoutTheRulesDialog()
	{
		Begin();
		Do("tap ClickPauseButton", "tap ClickRetryButton PauseObject0", "wait 4");
		Assert.Equal("Scene_MiniGame", Screen);
		Assert.False(Scene.mHomerunTitleDialog.activeSelf);
		Assert.True(MiniGame_PlayerManager.Instance.GetGameStartFlg());
		Assert.Equal(0, MiniGame_PlayerManager.Instance.GetStockNum());
		Assert.False(Scene_MiniGame.gsMiniGameRetry);
	}

	/// <summary>
	/// A screenshot taken mid-game logs a share intent and leaves flicking working, giving a stock
	/// of -1, and the StagePref0(Clone) share buttons still open their URLs.
	/// </summary>
	[Fact]
	public void TheScreenshotIsSharedAndTheGameGoesOn()
	{
		Begin();
		List<string> log = Do("tap ClickScreenShotButton Scene_MiniGame(Clone)", "wait 1");
		Assert.Contains(log, l => l.StartsWith("[Share] AndroidSocialGate.StartShareIntent"));
		Do("drag 320 900 320 750", "wait 1");
		Assert.Equal(-1, MiniGame_PlayerManager.Instance.GetStockNum());
		Assert.Contains(Do("tap ClickTwitterButton StagePref0(Clone)"), l => l.StartsWith("OpenURL: http://twitter.com/intent/tweet"));
		Assert.Contains(Do("tap ClickLineButton StagePref0(Clone)"), l => l.StartsWith("OpenURL: http://line.naver.jp/"));
	}
}
