/*
 * Covers the title and the machinery every scene change shares, reading state from singletons,
 * from components found in the scene and from the harness log. Shown treats a null from
 * Player.Find as absent. FullScreenAds counts exact log lines, so its trailing space must match.
 * BootToTheTitle restarts from the test's prefs and steps only until the title is current, so the
 * intro is still running, which the skip test needs. Several tests quit and boot again so that
 * they start without being signed in.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The title screen and the parts every screen shares: scene changes, the Back key, the loading
// picture, the help pages and the dialog host.
public class TitleTests : Play
{
	static bool Shown(string _name)
	{
		return Player.Find(_name) != null;
	}

	// The spot-in ad and the text pop-up (their ids are blank here, so their lines are alike).
	static int FullScreenAds(IEnumerable<string> _log)
	{
		// Only exact matches count, so a line with more text after the space is left out.
		return _log.Count(l => l == "[Ad] IMobile.show ");
	}

	// A fresh start, stopped as soon as the title has faded in.
	void BootToTheTitle()
	{
		// Single frames are stepped so the loop stops on the first frame where the title is
		// current.
		Player.Boot(mPrefs);
		while (Screen != "Scene_Title") Engine.Frame();
	}

	[Fact]
	public void ASceneChangeFadesAndATapDuringTheFadeIsDropped()
	{
		Do("tap ClickChallengeButton");
		// The screen reports a fade, and the gacha tap made during it is dropped, so after the
		// wait the challenge screen is shown.
		Assert.Equal("Scene_Title (fading)", Screen);
		Do("tap ClickGachaButton", "wait 2");
		Assert.Equal("Scene_ChallengeSelect", Screen);
	}

	[Fact]
	public void TheBackKeyShowsTheAdButNotDuringAFade()
	{
		Assert.Contains("[Ad] Bead.show480AD", Do("key Escape"));
		Do("tap ClickChallengeButton");
		// Neither Back nor Menu shows the ad while a fade runs.
		Assert.DoesNotContain("[Ad] Bead.show480AD", Do("key Escape", "key Menu"));
	}

	[Fact]
	public void TheLoadingPictureShowsWhileASceneIsBuilt()
	{
		Do("tap ClickChallengeButton");
		while (Player.Find("LoadingObject0") == null) Engine.Frame();
		// The picture number is taken from the build's log line and must match the texture shown:
		// "Create No = 2" expects loading_obj_2.
		string picked = Do().Single(l => l.StartsWith("Create No = ")).Substring("Create No = ".Length);
		Assert.Equal("loading_obj_" + picked, Player.Find("LoadingObject0").transform.Find("Sprite0").GetComponent<tk2dSpriteController>().TextureName);
		Do("wait 2");
		Assert.False(Shown("LoadingObject0"));
	}

	[Fact]
	public void HelpPagesStepOnAndClose()
	{
		Scene_Help help = SingletonCustom<Scene_Help>.Instance;
		Assert.False(help.IsShowHelo());
		Do("tap ClickHelpButton");
		Assert.True(help.IsShowHelo());
		Assert.True(Shown("HelpList0"));
		// Each ClickHelp moves on a page, from HelpList0 to HelpList1.
		Do("tap ClickHelp");
		Assert.False(Shown("HelpList0"));
		Assert.True(Shown("HelpList1"));
		Do("tap ClickCloseHelp");
		Assert.False(help.IsShowHelo());
		Assert.False(Shown("HelpList1"));
		// Stepping past the last page closes help too.
		Do("tap ClickHelpButton");
		// Ten taps go past the last page, so help ends closed and the screen is unchanged.
		for (int i = 0; i < 10; i++) Do("tap ClickHelp");
		Assert.False(help.IsShowHelo());
		Assert.Equal("Scene_Title", Screen);
	}

	[Fact]
	public void TheFirstDialogBuildsItsButtonsAndASceneChangeClosesIt()
	{
		Tk2dDialogManager dialog = SingletonCustom<Tk2dDialogManager>.Instance;
		Assert.False(dialog.IsOpenDialog());
		// On the challenge screen, with its help closed, Button3 opens a dialog with two buttons.
		Do("tap ClickChallengeButton", "wait 3", "tap ClickHelp", "tap ClickButton Button3", "wait 1");
		Assert.True(dialog.IsOpenDialog());
		Assert.True(Shown("DialogButton0") && Shown("DialogButton1"));
		Do("tap ClickTitleButton", "wait 2");
		Assert.Equal("Scene_Title", Screen);
		// Leaving the scene closes the dialog and removes its buttons.
		Assert.False(dialog.IsOpenDialog());
		Assert.False(Shown("DialogButton0"));
	}

	[Fact]
	public void TheIntroPlaysThroughOrIsSkipped()
	{
		BootToTheTitle();
		TitleAnimation intro = Object.FindObjectOfType<TitleAnimation>();
		// Straight after boot the intro is still running and the button group is hidden; skipping
		// ends the intro, shows the buttons and leaves the title music playing.
		Assert.False(intro.IsFirstAnimeEnd());
		Assert.False(Shown("buttonGroupObject0"));
		Do("tap ClickSkipAnimationButton");
		Assert.True(intro.IsFirstAnimeEnd());
		Assert.True(Shown("buttonGroupObject0"));
		Assert.False(Shown("skipAnimationButton0"));
		Assert.True(AudioManager.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.TITLE));

		BootToTheTitle();
		// Without a skip, the waits are long enough for the intro to end by itself.
		Do("wait 3");
		Assert.True(Object.FindObjectOfType<TitleAnimation>().IsFirstAnimeEnd());
		Assert.True(Shown("buttonGroupObject0"));
		Assert.False(Shown("skipAnimationButton0"));
	}

	[Fact]
	public void TheReturnToTheTitleShowsTheSpotAdAndTheSoundIcon()
	{
		Assert.Equal(1, FullScreenAds(Engine.Log));	// the first showing has only the text pop-up
		Do("tap ClickSoundButton", "tap ClickChallengeButton", "wait 3", "tap ClickHelp");
		List<string> log = Do("tap ClickTitleButton", "wait 2");
		Assert.Equal("Scene_Title", Screen);
		// The return to the title shows one full-screen ad, and the last visibility line ends in
		// True.
		Assert.Equal(1, FullScreenAds(log));
		Assert.EndsWith("True", log.Last(l => l.StartsWith("[Ad] IMobile.setVisibility")));
		// Sound off lasts through the scene change, so the icon still shows off.
		Assert.Equal("btn_title_sound_off", Player.Find("SoundButton0").GetComponentInChildren<tk2dSprite>().CurrentSprite.name);
		Assert.False(Shown("ContinueAnchor0"));
	}

	[Fact]
	public void TheReturnToTheTitleShowsEachPictureSlotsOwnAgain()
	{
		// leaves while a slot's old picture slides out, its timer running (checked below)
		TitleCharaAnimation pictures = Object.FindObjectOfType<TitleCharaAnimation>();
		while (pictures.GetState().Method.Name != "StateArriveChara") Engine.Frame();
		Do("tap ClickChallengeButton");
		while (pictures.gameObject.activeInHierarchy) Engine.Frame();
		// The tween stays on the object while it is inactive.
		Assert.NotNull(pictures.GetComponent<iTween>());
		Do("wait 1", "tap ClickHelp", "tap ClickTitleButton");
		while (!pictures.gameObject.activeInHierarchy) Engine.Frame();
		// One more frame passes after reactivation before the textures are read.
		Engine.Frame();
		for (int i = 0; i < 9; i++)	// the stand-in's slots all start on title 0
			Assert.Equal("charaTex_0_0", Player.Find("charaSprite" + i).GetComponent<tk2dSpriteController>().TextureName);
	}

	[Fact]
	public void SingleStartsAtTheEraserSelect()
	{
		Do("tap ClickSingleButton", "wait 3");
		Assert.Equal("Scene_PuckSelect", Screen);
		// Single sets SINGLE_MODE_FLG to 1, where multiplayer sets 0; both set ENDLESS_STAGE_FLG.
		Assert.Equal(1, PlayerPrefs.GetInt("SINGLE_MODE_FLG"));
		Assert.Equal(1, PlayerPrefs.GetInt("ENDLESS_STAGE_FLG"));
	}

	[Fact]
	public void ASavedRunAsksToContinue()
	{
		// A run started at the first area, saved from the pause menu ("save and quit").
		Do("tap ClickSingleButton", "wait 3", "tap ClickHelp", "wait 1", "tap ClickStartButton", "wait 3", "tap ClickHelp", "wait 1",
			"tap ClickButton Button0", "wait 6", "tap ClickMenuButton", "wait 1", "tap ClickOKButton", "wait 3");
		Assert.Equal("Scene_Title", Screen);
		Do("tap ClickSingleButton", "wait 1");
		// With a run saved, single stays on the title and shows the continue prompt.
		Assert.Equal("Scene_Title", Screen);
		Assert.True(Shown("ContinueAnchor0"));
		Do("tap ClickNoButton", "wait 3");
		Assert.Equal("Scene_PuckSelect", Screen);
		// No keeps the save, so the flag stays 1.
		Assert.Equal(1, PlayerPrefs.GetInt("CONTINUE_FLG"));

		Do("tap ClickReturnButton", "wait 3", "tap ClickSingleButton");
		List<string> log = Do("tap ClickYesButton", "wait 6");
		Assert.Equal("Scene_Main", Screen);
		Assert.Contains("Continue : StateStandby", log);
		// Yes resumes in StateStandby and sets the restart flag.
		Assert.Equal(1, PlayerPrefs.GetInt("ENDLESS_RESTART_FLG"));
	}

	[Fact]
	public void MultiplayerStartsAtTheEraserSelect()
	{
		Do("tap ClickMultiButton", "wait 3");
		Assert.Equal("Scene_PuckSelect", Screen);
		Assert.Equal(0, PlayerPrefs.GetInt("SINGLE_MODE_FLG"));
		Assert.Equal(1, PlayerPrefs.GetInt("ENDLESS_STAGE_FLG"));
	}

	[Fact]
	public void ChallengeAndGachaOpenTheirScreens()
	{
		Do("tap ClickChallengeButton", "wait 3");
		Assert.Equal("Scene_ChallengeSelect", Screen);
		Do("tap ClickHelp", "tap ClickTitleButton", "wait 3", "tap ClickGachaButton", "wait 3");
		Assert.Equal("Scene_Gacha", Screen);
	}

	[Fact]
	public void SoundTurnsOffAndOn()
	{
		tk2dSprite icon = Player.Find("SoundButton0").GetComponentInChildren<tk2dSprite>();
		Do("tap ClickSoundButton");
		// Sound off clears the effect flag, stops the title music and swaps the icon, and turning
		// it on reverses all three.
		Assert.False(AudioManager.Instance.GetSeFlg());
		Assert.Equal("btn_title_sound_off", icon.CurrentSprite.name);
		Assert.False(AudioManager.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.TITLE));
		Do("tap ClickSoundButton");
		Assert.True(AudioManager.Instance.GetSeFlg());
		Assert.Equal("btn_title_sound_on", icon.CurrentSprite.name);
		Assert.True(AudioManager.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.TITLE));
	}

	[Fact]
	public void TheAppLinkAndShareGoOut()
	{
		// Both buttons only log their outgoing request.
		Assert.Contains(Do("tap ClickAppButton"), l => l.StartsWith("OpenURL: market://details?id="));
		Assert.Contains(Do("tap ClickShareButton"), l => l.StartsWith("[Share] AndroidSocialGate.StartShareIntent"));
	}

	[Fact]
	public void TheLeaderboardOpensWhenSignedInAndSignsInOtherwise()
	{
		// Signed in since the first boot, ranking opens the leaderboard; after a reboot without
		// sign-in the same tap signs in instead.
		Assert.Contains("ShowLeaderboardUI", Do("tap ClickRankingButton"));
		Do("quit");
		Player.Boot(mPrefs);
		Do("wait 3");
		List<string> log = Do("tap ClickRankingButton");
		Assert.DoesNotContain("ShowLeaderboardUI", log);
		Assert.True(Social.localUser.authenticated);
	}

	[Fact]
	public void TheSignInButtonSignsIn()
	{
		Do("quit");
		Player.Boot(mPrefs);
		Do("wait 3");
		Do("tap ClickGooglePlusButton");
		Assert.True(Social.localUser.authenticated);
	}

	[Fact]
	public void DebugUnlockAllAndLockAllAreReadByTheEraserSelect()
	{
		// Each debug button asks first: no leaves eraser 83 locked, yes unlocks both of its
		// colours, and lock all also locks eraser 0 again.
		Do("tap DebugEraserColorUnLockButton", "answer no");
		Assert.False(GameSaveData.IsEraserUnlock(83));
		Do("tap DebugEraserColorUnLockButton", "answer yes");
		Assert.True(GameSaveData.IsEraserUnlock(83) && GameSaveData.IsEraserUnlock(83, GameSaveData.ERASER_COLOR_TYPE.COLOR1));
		Do("tap DebugEraserLockButton", "answer yes");
		Assert.False(GameSaveData.IsEraserUnlock(0) || GameSaveData.IsEraserUnlock(83, GameSaveData.ERASER_COLOR_TYPE.COLOR1));
		List<string> log = Do("tap ClickSingleButton", "wait 3");
		Assert.Equal("Scene_PuckSelect", Screen);
		// The eraser select has to open with every eraser locked and log no exception.
		Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
	}
}
