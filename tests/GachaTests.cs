/*
 * Each test drives the gacha scene with scripted command strings passed to Do, then checks the
 * saved eraser points, which objects Player.Find can see, the dialog text and the log lines Do
 * returns. The helpers are meant to run in order: ToGacha reaches the screen, ToHandle starts the
 * draw and puts the coin in, and TurnAndOpen turns the handle and waits for the prize. The asserts
 * take every test to begin with 3000 points. A draw charges its 500 only once the turn has
 * finished, not when the coin goes in.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The gacha (draw an eraser for 500 points), its pre-registration codes and the free points dialog,
// reached from the title.
public class GachaTests : Play
{
	// The gacha screen, with the first visit's help closed.
	void ToGacha()
	{
		Do("tap ClickGachaButton", "wait 3", "tap ClickHelp", "wait 1");
	}

	// Start and the coin in: the handle waits for a turn.
	void ToHandle()
	{
		Do("tap ClickGachaStart", "wait 2", "tap GachaInCoin", "wait 3");
	}

	// A drag long enough for a full turn, then the capsule rolls out and opens.
	void TurnAndOpen()
	{
		// The 12 seconds match the draw test's 3 + 9: the finished turn is logged within 3
		// seconds, and by 12 the points have been taken and the prize is on show.
		Do("drag 0 0 640 1136", "wait 12");
	}

	static Scene_Gacha Gacha
	{
		get { return UnityEngine.Object.FindObjectOfType<Scene_Gacha>(); }
	}

	/// <summary>
	/// An object counts as shown whenever Player.Find returns something for the name.
	/// </summary>
	static bool Shown(string _name)
	{
		return Player.Find(_name) != null;
	}

	/// <summary>
	/// The handle's local z angle in degrees; it reads 0 until a turn begins, which the two-finger
	/// test relies on.
	/// </summary>
	static float Handle
	{
		get { return Player.Find("hundle0").transform.localEulerAngles.z; }
	}

	// The drawn eraser, in the capsule.
	static Transform Prize
	{
		// The first child of getBall0 whose name ends in "(Clone)"; null when there is none, as
		// after a retry.
		get { return Player.Find("getBall0").transform.Cast<Transform>().FirstOrDefault(t => t.name.EndsWith("(Clone)")); }
	}

	static string DialogText
	{
		// Null while no dialog is open, so Assert.Contains fails outright instead of matching the
		// text of a dialog that has already closed.
		get { return Tk2dDialogManager.Instance.IsOpenDialog() ? Player.Find("DialogCenterText0").GetComponent<TextMesh>().text : null; }
	}

	static int Owned(GameSaveData.ERASER_COLOR_TYPE _type)
	{
		// Counts the eraser indices 0 to 53 that are unlocked in the given colour, the same 54
		// indices the duplicate test unlocks.
		return Enumerable.Range(0, 54).Count(i => GameSaveData.IsEraserUnlock(i, _type));
	}

	/// <summary>
	/// Help opens by itself only on the first entry; after it is closed and the title visited,
	/// entering again shows no help until the help button is tapped.
	/// </summary>
	[Fact]
	public void EnteringShowsHelpOnTheFirstVisitOnlyAndHelpAndTitleWork()
	{
		Do("tap ClickGachaButton", "wait 3");
		Assert.Equal("Scene_Gacha", Screen);
		Assert.True(Shown("helpObj0"));
		Do("tap ClickHelp", "wait 1", "tap ClickTitle", "wait 3", "tap ClickGachaButton", "wait 3");
		Assert.False(Shown("helpObj0"));
		Do("tap ClickHelpButton", "wait 1");
		Assert.True(Shown("helpObj0"));
		Do("tap ClickHelp", "wait 1");
		Assert.False(Shown("helpObj0"));
		Do("tap ClickTitle", "wait 3");
		Assert.Equal("Scene_Title", Screen);
	}

	/// <summary>
	/// Worked through: 3000 points before the coin and still 3000 after it, the turn's log line
	/// within 3 seconds of the drag, then 2500 after 9 seconds more.
	/// </summary>
	[Fact]
	public void ADrawTakes500PointsAndUnlocksTheNewEraserItShows()
	{
		ToGacha();
		Do("tap ClickGachaStart", "wait 2");
		Assert.True(Shown("coinInButton0"));
		Do("tap GachaInCoin", "wait 3");
		Assert.Equal(3000, GameSaveData.GetEraserPoint());
		Assert.Contains("ハンドルを回し終わった。", Do("drag 0 0 640 1136", "wait 3"));
		Do("wait 9");
		Assert.Equal(2500, GameSaveData.GetEraserPoint());
		Assert.Equal(2, Owned(GameSaveData.ERASER_COLOR_TYPE.NORMAL));	// eraser 0 comes with the game
		Assert.NotNull(Prize);
		Assert.True(Shown("NewText0"));
		Assert.True(Shown("retryButton0"));
		// Engine.Log must hold no line starting with "Exception", so errors that are only logged
		// still fail the test.
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
	}

	/// <summary>
	/// Retry clears the prize and the new label and brings the coin button back; two paid draws
	/// leave 3000 - 500 - 500 = 2000.
	/// </summary>
	[Fact]
	public void DrawingAgainClosesThePrizeAndTakesAnother500()
	{
		ToGacha();
		ToHandle();
		TurnAndOpen();
		Do("tap ClickRetry", "wait 3");
		Assert.Null(Prize);
		Assert.False(Shown("NewText0"));
		Assert.True(Shown("coinInButton0"));
		Do("tap GachaInCoin", "wait 3");
		TurnAndOpen();
		Assert.Equal(2000, GameSaveData.GetEraserPoint());
		Assert.NotNull(Prize);
	}

	/// <summary>
	/// Tapping the screen after a draw must log a share-intent line, and underUI0 must be visible
	/// again afterwards.
	/// </summary>
	[Fact]
	public void TheScreenshotIsSharedAndTheUIComesBack()
	{
		ToGacha();
		ToHandle();
		TurnAndOpen();
		Assert.Contains(Do("tap ClickScreen", "wait 2"), l => l.Contains("StartShareIntent"));
		Assert.True(Shown("underUI0"));
	}

	/// <summary>
	/// The second drag runs across y 568, the middle of the 1136-pixel-high screen, where the prize
	/// lies, so only that drag changes the prize's rotation.
	/// </summary>
	[Fact]
	public void ADragOverThePrizeTurnsItAndOneElsewhereDoesNot()
	{
		ToGacha();
		ToHandle();
		TurnAndOpen();
		Quaternion before = Prize.rotation;
		Player.Drag(new Vector2(320, 1100), new Vector2(500, 1100));	// above the prize
		Assert.Equal(before, Prize.rotation);
		Player.Drag(new Vector2(200, 568), new Vector2(400, 568));
		Assert.NotEqual(before, Prize.rotation);
	}

	/// <summary>
	/// The debug button adds 5000 to the starting 3000, giving 8000.
	/// </summary>
	[Fact]
	public void TheDebugButtonAdds5000Points()
	{
		ToGacha();
		Do("tap ClickPointPrus");
		Assert.Equal(8000, GameSaveData.GetEraserPoint());
	}

	/// <summary>
	/// With 499 points, one short of the price, the start is refused with a dialog and no coin
	/// button; exactly 500 is enough and leaves 0, after which retry is refused again while the
	/// prize stays on show.
	/// </summary>
	[Fact]
	public void TooFewPointsAreRefusedWithTheDialog()
	{
		GameSaveData.SetEraserPoint(499);
		ToGacha();
		Do("tap ClickGachaStart", "wait 2");
		Assert.Contains("ポイントが足りません", DialogText);
		Assert.False(Shown("coinInButton0"));
		Do("tap ClickDialogButton", "wait 1");
		GameSaveData.SetEraserPoint(500);
		ToHandle();
		TurnAndOpen();
		Assert.Equal(0, GameSaveData.GetEraserPoint());
		Do("tap ClickRetry", "wait 3");
		Assert.Contains("ポイントが足りません", DialogText);
		Assert.NotNull(Prize);
	}

	/// <summary>
	/// A drag2 command must leave the handle at 0 degrees and the points at 3000; a one-finger turn
	/// afterwards still draws, leaving 2500.
	/// </summary>
	[Fact]
	public void TwoFingersDoNotTurnTheHandle()
	{
		ToGacha();
		ToHandle();
		Do("drag2 0 0 600 1136", "wait 3");
		Assert.Equal(0f, Handle);
		Assert.Equal(3000, GameSaveData.GetEraserPoint());
		TurnAndOpen();
		Assert.Equal(2500, GameSaveData.GetEraserPoint());
	}

	/// <summary>
	/// The finger moves 20 pixels a frame down to y 800 over 30 frames, then back up to its start
	/// over 30 more; after every frame the handle angle must not have fallen.
	/// </summary>
	[Fact]
	public void TheHandleNeverTurnsBackAndASecondTouchFinishesTheTurn()
	{
		ToGacha();
		ToHandle();
		Engine.TouchDown(0, new Vector2(320, 200));
		Engine.Frame();
		float last = Handle;
		for (int i = 1; i <= 60; i++)
		{
			Engine.TouchMove(0, new Vector2(320, 200 + (i <= 30 ? i : 60 - i) * 20));	// out, then back to where it touched
			Engine.Frame();
			Assert.True(Handle >= last);
			last = Handle;
		}
		Engine.TouchUp(0);
		Do("wait 3");
		// A released partial turn must rest between 1 and 359 degrees with no points taken yet.
		Assert.InRange(Handle, 1f, 359f);
		Assert.Equal(3000, GameSaveData.GetEraserPoint());
		// A single tap then sets the handle finishing its turn by itself; the log line and the
		// 500-point charge follow within 5 seconds.
		Engine.TouchDown(0, new Vector2(320, 200));
		Engine.Frame();
		Engine.TouchUp(0);
		Assert.Contains("最後まで自動回転", Do("wait 5"));
		Assert.Equal(2500, GameSaveData.GetEraserPoint());
	}

	/// <summary>
	/// With all 54 NORMAL erasers owned, the draw must give a COLOR1 eraser and mark it as new.
	/// </summary>
	[Fact]
	public void AnOwnedEraserGivesItsSecondColourAndADuplicateGivesNothing()
	{
		for (int i = 0; i < 54; i++) GameSaveData.OpenEraser(i, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
		ToGacha();
		ToHandle();
		TurnAndOpen();
		Assert.True(Shown("NewText0"));
		Assert.Equal(1, Owned(GameSaveData.ERASER_COLOR_TYPE.COLOR1));

		// Once every COLOR1 eraser is owned too, the second draw shows no new label but is still
		// charged: 3000 - 1000 = 2000.
		for (int i = 0; i < 54; i++) GameSaveData.OpenEraser(i, GameSaveData.ERASER_COLOR_TYPE.COLOR1);
		Do("tap ClickRetry", "wait 3", "tap GachaInCoin", "wait 3");
		TurnAndOpen();
		Assert.False(Shown("NewText0"));
		Assert.Equal(2000, GameSaveData.GetEraserPoint());
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception"));
	}

	/// <summary>
	/// The first code adds 3000, giving 6000; a second, different code then brings a dialog and no
	/// points, so the reward is granted once whichever code is typed; the return button finally
	/// hides DialogObj0.
	/// </summary>
	[Fact]
	public void ARightCodeGrantsItsPointsOnce()
	{
		ToGacha();
		Do("tap ClickRewardCodeButton", "wait 1", "type InvitationCode0 pixel_box_201509", "tap ClickGetButton", "wait 1");
		Assert.Contains("3000P", DialogText);
		Assert.Equal(6000, GameSaveData.GetEraserPoint());
		Do("tap ClickDialogButton", "wait 1", "type InvitationCode0 pixel_sat_201509", "tap ClickGetButton", "wait 1");
		Assert.Contains("既に", DialogText);
		Assert.Equal(6000, GameSaveData.GetEraserPoint());
		Do("tap ClickDialogButton", "wait 1", "tap ClickReturnButton", "wait 1");
		Assert.False(AdvanceReservationsCodeManager.Instance.transform.Find("DialogObj0").gameObject.activeSelf);
	}

	/// <summary>
	/// An empty entry and the upper-case spelling of a code that the other test finds valid are
	/// both refused, leaving 3000 points and GET_REWARD at 0, so codes are matched
	/// case-sensitively.
	/// </summary>
	[Fact]
	public void EmptyAndWrongCodesAreRefused()
	{
		ToGacha();
		Do("tap ClickRewardCodeButton", "wait 1", "tap ClickGetButton", "wait 1");
		Assert.Contains("コードを入力", DialogText);
		Do("tap ClickDialogButton", "wait 1", "type InvitationCode0 PIXEL_SAT_201509", "tap ClickGetButton", "wait 1");
		Assert.Contains("間違って", DialogText);
		Assert.Equal(3000, GameSaveData.GetEraserPoint());
		Assert.Equal(0, PlayerPrefs.GetInt("GET_REWARD"));
	}

	/// <summary>
	/// The first finished video adds 100, giving 3100; a second tap inside the cool-down opens a
	/// dialog and adds nothing.
	/// </summary>
	[Fact]
	public void TheRewardVideoGrants100PointsOnceInItsCoolDown()
	{
		ToGacha();
		Do("tap ClickPointGet", "wait 1");
		Assert.True(PointGetManager.Instance.IsOpenDialog());
		Do("tap ClickVideoButton", "wait 1");
		Assert.Equal(3100, GameSaveData.GetEraserPoint());
		Do("tap ClickVideoButton", "wait 1");
		Assert.Contains("next video", DialogText);
		Assert.Equal(3100, GameSaveData.GetEraserPoint());
		Do("tap ClickDialogButton", "wait 1");
		// three minutes on, a skipped video gives nothing and a finished one 100 again
		PlayerPrefs.SetString("MOVIE_AD_SAVE_TIME", DateTime.Now.AddSeconds(-181).ToBinary().ToString());
		// NextResult is reset in finally, so a failure here cannot leave later tests getting
		// skipped videos.
		Advertisement.NextResult = ShowResult.Skipped;
		try { Do("tap ClickVideoButton", "wait 1"); }
		finally { Advertisement.NextResult = ShowResult.Finished; }
		Assert.Equal(3100, GameSaveData.GetEraserPoint());
		Do("tap ClickVideoButton", "wait 1");
		Assert.Equal(3200, GameSaveData.GetEraserPoint());
		// The offer wall button is checked only through its log line; the close button then shuts
		// the points dialog.
		Assert.Contains("[Ad] Tapjoy.ShowOffers", Do("tap ClickOfferWallButton"));
		Do("tap ClickCloseButton", "wait 1");
		Assert.False(PointGetManager.Instance.IsOpenDialog());
	}
}
