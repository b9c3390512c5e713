/*
 * Walks the selection screens from the title and reads their state through scene components found
 * with FindObjectOfType, through PuckStatusManager's statics, GameSaveData and PlayerPrefs.
 * ToEraserSelect, ToAreaSelect and ToStageSelect build on one another. Each closes the help page
 * that opens on a first visit and asserts the scene it ends on, so every test starts on a known
 * screen. Unlocks are set through GameSaveData before a screen is entered, because the checks that
 * follow depend on them from the first tap. DragOnto sends a button's click right after a swipe,
 * and the tests use it to show that such a release is not taken as a pick.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The eraser select, the single area select and the multiplayer stage select, reached from the title.
public class SelectTests : Play
{
	/// <summary>
	/// Looked up on every use, so they only give the component while that screen is the current
	/// one; FindObjectOfType returns null once it is gone.
	/// </summary>
	static Scene_PuckSelect Eraser { get { return Object.FindObjectOfType<Scene_PuckSelect>(); } }
	static Scene_SingleAreaSelect Area { get { return Object.FindObjectOfType<Scene_SingleAreaSelect>(); } }
	static Scene_MultiStageSelect Stage { get { return Object.FindObjectOfType<Scene_MultiStageSelect>(); } }

	// The first visit's help is closed, as a player would.
	void ToEraserSelect(string _mode = "ClickSingleButton")
	{
		// The help page is closed, with a wait after it, before the scene is asserted, because
		// later taps expect the eraser screen to be free.
		Do("tap " + _mode, "wait 3", "tap ClickHelp", "wait 1");
		Assert.Equal("Scene_PuckSelect", Screen);
	}

	void ToAreaSelect()
	{
		ToEraserSelect();
		Do("tap ClickStartButton", "wait 3", "tap ClickHelp", "wait 1");
		Assert.Equal("Scene_SingleAreaSelect", Screen);
	}

	void ToStageSelect()
	{
		ToEraserSelect("ClickMultiButton");
		// Both players pick eraser 0, one PuckButton0 tap per turn, before start is pressed.
		Do("tap Click2PlayerButton", "tap ClickButton PuckButton0", "tap ClickButton PuckButton0", "tap ClickStartButton", "wait 3");
		Assert.Equal("Scene_MultiStageSelect", Screen);
	}

	// A drag that ends on a button: the button fires on release, as tk2d buttons do.
	static void DragOnto(string _button)
	{
		// The swipe runs right to left at one height; the button then gets ClickButton as it would
		// on release, and one frame lets the scene react.
		Player.Drag(new Vector2(500, 600), new Vector2(100, 600));
		Player.Find(_button).SendMessage("ClickButton");
		Engine.Frame();
	}

	/// <summary>
	/// Shows whether the start button is visible, which the tests use as the sign that the current
	/// pick is usable.
	/// </summary>
	static bool StartShown { get { return Eraser.mStartButton.gameObject.activeSelf; } }

	[Fact]
	public void EraserSelectEntryUnlocksClearedChallengeErasersAndResetsTheSelection()
	{
		// With challenge 1 cleared, entering the screen unlocks eraser 11 and shows it without a
		// lock, while eraser 5 stays locked.
		Challenge_Data.SetChallengeClearData(1, true);
		ToEraserSelect();
		Assert.True(GameSaveData.IsEraserUnlock(11, GameSaveData.ERASER_COLOR_TYPE.NORMAL));
		Assert.False(GameSaveData.IsEraserUnlock(5, GameSaveData.ERASER_COLOR_TYPE.NORMAL));
		Assert.False(Eraser.mPuckLockObj[11].activeSelf);
		Assert.True(Eraser.mPuckLockObj[5].activeSelf);

		// Eraser 11 is reached on the next page.
		Do("tap ClicRightArrowButton", "tap ClickButton PuckButton11");
		Assert.Equal(11, PuckStatusManager.GetUsePuckNo());
		Do("tap ClickStartButton", "wait 3", "tap ClickHelp", "wait 1", "tap ClickEraserSelectButton", "wait 3");
		Assert.Equal("Scene_PuckSelect", Screen);
		// Coming back from the area select resets the pick to 0.
		Assert.Equal(0, PuckStatusManager.GetUsePuckNo());
	}

	[Fact]
	public void PagesWrapOverTheNineTitles()
	{
		ToEraserSelect();
		ScrollManager scroll = Eraser.mScrollManager[0];
		Do("tap ClickButton PuckButton0", "tap ClicRightArrowButton");
		// The pages are anchors 0 to 8: moving left twice from 1 gives 0 and then 8, and moving
		// right from 8 wraps to 0.
		Assert.Equal(1, scroll.GetNowAnchorNo());
		// Moving to another page hides start.
		Assert.False(StartShown);
		Do("tap ClickLeftArrowButton", "tap ClickLeftArrowButton");
		Assert.Equal(8, scroll.GetNowAnchorNo());
		Do("tap ClicRightArrowButton");
		Assert.Equal(0, scroll.GetNowAnchorNo());
		// A right-to-left swipe moves forward one page once a wait has passed.
		Player.Drag(new Vector2(500, 600), new Vector2(100, 600));
		Do("wait 1");
		Assert.Equal(1, scroll.GetNowAnchorNo());
	}

	[Fact]
	public void AnUnlockedEraserIsPickedALockedOneRefused()
	{
		GameSaveData.OpenEraser(3, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
		ToEraserSelect();
		// Picking writes a log line that carries the button number.
		Assert.Contains("ボタン番号 : 3", Do("tap ClickButton PuckButton3"));
		Assert.Equal(3, PuckStatusManager.GetUsePuckNo());
		Assert.True(StartShown);

		// Tapping a locked eraser twice keeps the earlier pick and opens no dialog, but it hides
		// start.
		Do("tap ClickButton PuckButton4", "tap ClickButton PuckButton4");
		Assert.False(StartShown);
		Assert.Equal(3, PuckStatusManager.GetUsePuckNo());
		Assert.False(SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog());

		// a challenge's eraser: the second tap tells which challenge releases it
		Do("tap ClickButton PuckButton5");
		// A challenge's eraser opens no dialog on the first tap.
		Assert.False(SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog());
		Assert.Contains("ダイアログ表示", Do("tap ClickButton PuckButton5"));
		Assert.True(SingletonCustom<Tk2dDialogManager>.Instance.IsOpenDialog());
		// A swipe made while the dialog is open leaves the page at 0.
		Player.Drag(new Vector2(500, 600), new Vector2(100, 600));
		Assert.Equal(0, Eraser.mScrollManager[0].GetNowAnchorNo());
	}

	[Fact]
	public void ADragEndingOnAnEraserIsNoPick()
	{
		GameSaveData.OpenEraser(3, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
		ToEraserSelect();
		// A release on PuckButton3 after a swipe leaves the pick at 0, and a real tap afterwards
		// picks 3.
		DragOnto("PuckButton3");
		Assert.Equal(0, PuckStatusManager.GetUsePuckNo());
		Do("tap ClickButton PuckButton3");
		Assert.Equal(3, PuckStatusManager.GetUsePuckNo());
	}

	[Fact]
	public void TheSecondColourIsPickedOnlyWhereUnlocked()
	{
		ToEraserSelect();
		// Colour 1 of eraser 0 is locked, so start stays hidden.
		Do("tap ClickButton PuckButton0", "tap ClickButton DifferentColorButton1");
		Assert.False(StartShown);

		GameSaveData.OpenEraser(3, GameSaveData.ERASER_COLOR_TYPE.COLOR1);
		// #4 is the fourth button of that name, which belongs to eraser 3, as the pick check below
		// shows.
		Do("tap ClickButton DifferentColorButton1#4");
		Assert.True(StartShown);
		Assert.Equal(3, PuckStatusManager.GetUsePuckNo());
		Assert.Equal(1, PuckStatusManager.GetUseEraserColor());
		Do("tap ClickButton PuckButton0");
		// Picking the plain eraser sets the colour back to 0.
		Assert.Equal(0, PuckStatusManager.GetUseEraserColor());
	}

	[Fact]
	public void MultiplayerPicksGoInTurnThenOnToStageSelect()
	{
		GameSaveData.OpenEraser(3, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
		ToEraserSelect("ClickMultiButton");
		Do("tap Click3PlayerButton");
		Assert.Equal(3, Scene_PuckSelect.GetPlayerNum());
		// The turn starts with player 0.
		Assert.Equal(0, Eraser.GetTurnPlayer());

		Do("tap Click2pButton");
		// The 2p button leaves the turn at 0, and a pick moves it on to 1.
		Assert.Equal(0, Eraser.GetTurnPlayer());
		Do("tap ClickButton PuckButton3");
		Assert.Equal(1, Eraser.GetTurnPlayer());
		Do("tap Click3pButton");
		// The 3p button doesn't move the turn, and the stage select button stays hidden until
		// every player has picked.
		Assert.Equal(1, Eraser.GetTurnPlayer());
		Assert.False(Eraser.mStageSelectButton.gameObject.activeSelf);
		Do("tap ClickButton PuckButton0", "tap ClickButton PuckButton3");
		// The last two picks fill players 1 and 2; -1 means no one is left to pick, and the stage
		// select button appears.
		Assert.Equal(-1, Eraser.GetTurnPlayer());
		Assert.True(Eraser.mStageSelectButton.gameObject.activeSelf);
		Assert.Equal(new[] { 3, 0, 3 }, Enumerable.Range(0, 3).Select(PuckStatusManager.GetMultiUseEraserNo));

		Do("tap ClickStartButton", "wait 3");
		Assert.Equal("Scene_MultiStageSelect", Screen);
	}

	[Fact]
	public void StartGoesToAreaSelectWithANewRun()
	{
		// A stored progress of 7 is reset to 0 when start begins a new run.
		GameSaveData.SaveEndlessNowData(7);
		ToEraserSelect();
		Do("tap ClickStartButton", "tap ClickReturnButton", "wait 3");	// Back is refused during the fade
		Assert.Equal("Scene_SingleAreaSelect", Screen);
		Assert.Equal(0, GameSaveData.LoadEndlessNowData());
	}

	[Fact]
	public void ContinueResumesTheSavedRunWithItsEraser()
	{
		GameSaveData.OpenEraser(3, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
		ToEraserSelect();
		Do("tap ClickButton PuckButton3", "tap ClickStartButton", "wait 3", "tap ClickHelp", "wait 1", "tap ClickButton Button0", "wait 8");
		// The menu's OK saves the run and goes back to the title, which sets CONTINUE_FLG.
		Do("tap ClickMenuButton", "wait 1", "tap ClickOKButton", "wait 3");
		Assert.Equal(1, PlayerPrefs.GetInt("CONTINUE_FLG"));
		// No at the continue prompt opens the eraser select with pick 0, but the save is kept, so
		// the continue button there resumes with eraser 3.
		Do("tap ClickSingleButton", "wait 1", "tap ClickNoButton", "wait 3");
		Assert.Equal("Scene_PuckSelect", Screen);
		Assert.Equal(0, PuckStatusManager.GetUsePuckNo());
		// The continue button writes its own log line.
		Assert.Contains("続き", Do("tap ClickContinueButton", "wait 3"));
		Assert.Equal("Scene_Main", Screen);
		Assert.Equal(3, PuckStatusManager.GetUsePuckNo());
	}

	[Fact]
	public void BackGoesToTheTitle()
	{
		ToEraserSelect();
		Do("tap ClickReturnButton", "wait 3");
		Assert.Equal("Scene_Title", Screen);
	}

	[Fact]
	public void HelpOpensOnTheFirstVisitAndOnTheButton()
	{
		Do("tap ClickSingleButton", "wait 3");
		Assert.True(Eraser.mHelpObj.activeSelf);
		Do("tap ClickHelp", "wait 1");
		Assert.False(Eraser.mHelpObj.activeSelf);
		Do("tap ClickHelpButton");
		Assert.True(Eraser.mHelpObj.activeSelf);
		Do("tap ClickHelp", "wait 1");
		Assert.False(Eraser.mHelpObj.activeSelf);
	}

	[Fact]
	public void AnUnlockedAreaStartsTheRunALockedOneIsIgnored()
	{
		ToAreaSelect();
		Do("tap ClickButton Button1", "wait 3");
		// Area 1 is still locked, so the tap does nothing.
		Assert.Equal("Scene_SingleAreaSelect", Screen);

		// Once area 2 is unlocked, its run starts with stored progress 9 and the first-area flag
		// off.
		Scene_SingleAreaSelect.SetAreaUnlockButton(2);
		Do("tap ClickButton Button2", "wait 3");
		Assert.Equal("Scene_Main", Screen);
		Assert.Equal(2, Scene_SingleAreaSelect.GetSelectAreaNo());
		Assert.Equal(9, GameSaveData.LoadEndlessNowData());
		Assert.False(Scene_SingleAreaSelect.GetStartFirstAreaFlg());
	}

	[Fact]
	public void TheFirstAreaStartsAtStageZeroAndADragIsNoTap()
	{
		ToAreaSelect();
		// A swipe released on Button0 stays on the area select.
		DragOnto("Button0");
		Do("wait 1");
		Assert.Equal("Scene_SingleAreaSelect", Screen);
		Do("tap ClickButton Button0", "wait 3");
		Assert.Equal("Scene_Main", Screen);
		Assert.Equal(0, Scene_SingleAreaSelect.GetSelectAreaNo());
		Assert.Equal(0, GameSaveData.LoadEndlessNowData());
		Assert.True(Scene_SingleAreaSelect.GetStartFirstAreaFlg());
		// A new run from area 0 sets no continue flag.
		Assert.Equal(0, PlayerPrefs.GetInt("CONTINUE_FLG"));
	}

	[Fact]
	public void AreaSelectArrowsHelpAndWayBack()
	{
		ToAreaSelect();
		// The left arrow is hidden on the first page and the right arrow on page 1, so page 1 is
		// the last page.
		Assert.False(Area.mLeftArrow.activeSelf);
		Do("tap ClicRightArrowButton");
		Assert.Equal(1, Area.mScrollManager.GetNowAnchorNo());
		Assert.False(Area.mRightArrow.activeSelf);
		Do("tap ClickLeftArrowButton");
		Assert.Equal(0, Area.mScrollManager.GetNowAnchorNo());
		Do("tap ClickHelpButton");
		Assert.True(Area.mHelpObj.activeSelf);
		Do("tap ClickHelp", "wait 1");
		Assert.False(Area.mHelpObj.activeSelf);

		Do("tap ClickEraserSelectButton", "wait 3");
		Assert.Equal("Scene_PuckSelect", Screen);
		// Start on the eraser select leads back to the area select, whose title button ends on the
		// title.
		Do("tap ClickStartButton", "wait 3", "tap ClickTitleButton", "wait 3");
		Assert.Equal("Scene_Title", Screen);
	}

	[Fact]
	public void AStageIsPickedForTheMultiplayerGame()
	{
		ToStageSelect();
		Do("tap ClickButton Button3", "wait 3");
		Assert.Equal("Scene_Main", Screen);
		// The picked stage number is kept in a static that can still be read after the scene
		// change.
		Assert.Equal(3, Scene_MultiStageSelect.GetSelectStageNo());
	}

	[Fact]
	public void StageSelectArrowsAndWayBack()
	{
		ToStageSelect();
		Do("tap ClicRightArrowButton");
		Assert.Equal(1, Stage.mScrollManager.GetNowAnchorNo());
		Do("tap ClickLeftArrowButton", "tap ClickLeftArrowButton");
		// Moving left twice from 1 stops at 0, so unlike the eraser pages this select doesn't
		// wrap.
		Assert.Equal(0, Stage.mScrollManager.GetNowAnchorNo());
		Do("tap ClickEraserSelectButton", "wait 3");
		Assert.Equal("Scene_PuckSelect", Screen);
		// Start is pressed without fresh picks and still reaches the stage select, whose title
		// button leads back.
		Do("tap Click2PlayerButton", "tap ClickStartButton", "wait 3", "tap ClickTitleButton", "wait 3");
		Assert.Equal("Scene_Title", Screen);
	}
}
