using System.Linq;
using UnityEngine;
using Xunit;

// Challenge mode, reached from the title: the select screen (sets, locks, points), a challenge's play,
// its result and its pause menu.
public abstract class ChallengePlay : Play
{
	// The select screen, with the first visit's help closed.
	protected void ToSelect()
	{
		Do("tap ClickChallengeButton", "wait 3", "tap ClickHelp", "wait 1");
	}

	// Challenge _no started: chosen, confirmed, its rules read.
	protected void ToChallenge(int _no)
	{
		ToSelect();
		Do("tap ClickButton Button" + _no, "wait 1", "tap ClickDialogButton DialogButton0", "wait 3", "tap ClickDialogButton", "wait 3");
	}

	protected static bool Shown(string _name)
	{
		return Player.Find(_name) != null;
	}

	protected static bool DialogOpen
	{
		get { return Tk2dDialogManager.Instance.IsOpenDialog(); }
	}

	protected static Challenge_Player Eraser
	{
		get { return Challenge_PlayerManager.Instance.GetMyEraser(); }
	}

	protected static Challenge_Stage Stage
	{
		get { return Object.FindObjectOfType<Challenge_Stage>(); }
	}

	protected static GameObject EraserModel
	{
		get { return Eraser.transform.Cast<Transform>().First(t => t.tag == Scene_Challenge.TAG_PLAYER).gameObject; }
	}

	// Every target of the stage falls off the desk.
	protected void DropTargets()
	{
		for (int i = 0; i < 9; i++) Do("hit Target" + i + " GoalCheck");
	}
}

public class ChallengeSelectTests : ChallengePlay
{
	static bool Marked(int _no)
	{
		return Player.Find("Button" + _no).transform.Find("ClearMark0").gameObject.activeSelf;
	}

	static string DialogText
	{
		get { return Player.Find("DialogText0").GetComponent<TextMesh>().text; }
	}

	[Fact]
	public void EnteringMarksTheClearsAndOpensTheNextSetAtFiveClears()
	{
		for (int i = 0; i < 4; i++) Challenge_Data.SetChallengeClearData(i, true);
		Do("tap ClickChallengeButton", "wait 3");
		Assert.True(Shown("HelpObj0"));	// the first visit opens the help
		Assert.True(Marked(3));
		Assert.False(Marked(4));
		Assert.True(Shown("Lock0"));

		Do("tap ClickHelp", "wait 1", "tap ClickTitleButton", "wait 3");
		Challenge_Data.SetChallengeClearData(4, true);
		Do("tap ClickChallengeButton", "wait 3");
		Assert.False(Shown("HelpObj0"));
		Assert.True(Marked(4));
		Assert.False(Shown("Lock0"));
	}

	[Fact]
	public void ChoosingAChallengeAsksFirstThenStartsIt()
	{
		ToSelect();
		Do("tap ClickButton Button3", "wait 1");
		Assert.True(DialogOpen);
		Assert.Contains("challenge", DialogText);	// asked in the player's language, English here
		Assert.Equal(3, Scene_Challenge.GetSelectChallengeNo());
		Do("tap ClickDialogButton DialogButton1", "wait 1");
		Assert.False(DialogOpen);
		Assert.Equal("Scene_ChallengeSelect", Screen);

		// every challenge shows its own title's text
		var texts = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < Challenge_Data.mChallengeData.Length; i++)
		{
			Do("tap ClickButton Button" + i, "wait 1");
			texts.Add(DialogText);
			Do("tap ClickDialogButton DialogButton1", "wait 1");
		}
		Assert.Equal(Challenge_Data.mChallengeData.Length, texts.Count);

		Do("tap ClickButton Button3", "wait 1", "tap ClickDialogButton DialogButton0");
		Player.Find("Button5").SendMessage("ClickButton");	// refused while the screen fades
		Do("wait 3");
		Assert.Equal("Scene_Challenge", Screen);
		Assert.Equal(3, Scene_Challenge.GetSelectChallengeNo());
	}

	[Fact]
	public void AChoiceIsRefusedWhileADialogIsOpenOrAfterADrag()
	{
		ToSelect();
		Do("tap ClickButton Button3", "wait 1");
		Player.Find("Button5").SendMessage("ClickButton");
		Assert.Equal(3, Scene_Challenge.GetSelectChallengeNo());
		Do("tap ClickDialogButton DialogButton1", "wait 1");

		// the finger that scrolled the page lifts over a button
		Player.Drag(new Vector2(100, 500), new Vector2(300, 500));
		Player.Find("Button5").SendMessage("ClickButton");
		Assert.False(DialogOpen);
		Assert.Equal(3, Scene_Challenge.GetSelectChallengeNo());
	}

	[Fact]
	public void ALockedSetIsBoughtFor5000Points()
	{
		GameSaveData.SetEraserPoint(5000);
		ToSelect();
		// asked while a challenge's dialog shows, the lock's dialog waits its turn
		Do("tap ClicRightArrowButton", "wait 1", "tap ClickButton Button3", "wait 1");
		string asked = DialogText;
		Do("tap ClickLockButton", "wait 1");
		Assert.Equal(asked, DialogText);
		Do("tap ClickDialogButton DialogButton1", "wait 1");
		Assert.True(DialogOpen);
		Assert.NotEqual(asked, DialogText);
		Do("tap ClickDialogButton DialogButton0", "wait 1");
		Assert.Equal(0, GameSaveData.GetEraserPoint());
		Assert.True(Challenge_Data.IsUnlockChallenge(0));
		Assert.False(Shown("Lock0"));
		Assert.True(DialogOpen);	// "the area is open"
	}

	[Fact]
	public void WithTooFewPointsTheLockOffersFreePointsInstead()
	{
		GameSaveData.SetEraserPoint(4999);
		ToSelect();
		Do("key A", "key R");	// no debug keys here
		Do("tap ClicRightArrowButton", "wait 1", "tap ClickLockButton", "wait 1", "tap ClickDialogButton DialogButton0", "wait 1");
		Assert.True(PointGetManager.Instance.IsOpenDialog());
		Assert.Equal(4999, GameSaveData.GetEraserPoint());
		Assert.False(Challenge_Data.IsUnlockChallenge(0));
		Assert.True(Shown("Lock0"));
	}

	[Fact]
	public void ArrowsTurnThePagesAndHelpAndTitleWork()
	{
		ToSelect();
		ScrollManager scroll = Object.FindObjectOfType<ScrollManager>();
		Assert.False(Shown("LeftArrow0"));
		Do("tap ClicRightArrowButton");
		Assert.Equal(1, scroll.GetNowAnchorNo());
		Do("tap ClicRightArrowButton");	// the last page
		Assert.Equal(1, scroll.GetNowAnchorNo());
		Assert.True(Shown("LeftArrow0"));
		Assert.False(Shown("RightArrow0"));
		Do("tap ClickLeftArrowButton");
		Assert.Equal(0, scroll.GetNowAnchorNo());
		Do("tap ClickRightArrowDButton");
		Assert.Equal(1, scroll.GetNowAnchorNo());
		Do("tap ClickLeftArrowDButton");
		Assert.Equal(0, scroll.GetNowAnchorNo());

		Do("tap ClickHelpButton", "wait 1");
		Assert.True(Shown("HelpObj0"));
		Do("tap ClickHelp", "wait 1");
		Assert.False(Shown("HelpObj0"));

		Do("tap ClickTitleButton", "wait 3");
		Assert.Equal("Scene_Title", Screen);
	}
}

public class ChallengePlayTests : ChallengePlay
{
	[Fact]
	public void TheRulesComeFirstAndARetrySkipsThem()
	{
		ToSelect();
		Do("tap ClickButton Button0", "wait 1", "tap ClickDialogButton DialogButton0", "wait 3");
		Assert.True(DialogOpen);
		Do("wait 3");
		Assert.False(Challenge_PlayerManager.Instance.GetGameStartFlg());
		Do("tap Click DialogWholeButton0", "wait 3");	// the rules box is one button
		Assert.True(Challenge_PlayerManager.Instance.GetGameStartFlg());
		Assert.DoesNotContain("DialogClose", Do("tap Click DialogWholeButton0"));	// it takes one press

		Do("tap ClickPauseButton", "tap ClickRetryButton PauseObject0", "wait 4");
		Assert.Equal("Scene_Challenge", Screen);
		Assert.False(DialogOpen);
		Assert.True(Challenge_PlayerManager.Instance.GetGameStartFlg());
		Assert.False(Scene_Challenge.gsChallengeRetry);
	}

	[Fact]
	public void AFlickShootsTheEraserAndUsesAStockButATapDoesNot()
	{
		ToChallenge(0);
		Assert.True(Eraser.IsStandby());
		Assert.Equal(2, Challenge_PlayerManager.Instance.GetStockNum());	// one is on the desk

		Do("drag 320 600 320 620");
		Assert.True(Eraser.IsStandby());
		Assert.Equal(2, Challenge_PlayerManager.Instance.GetStockNum());

		Do("drag 320 600 320 900");
		Assert.True(Eraser.rigidbody.velocity.z < -5.0f);	// away from the pull
		Assert.Equal(1, Challenge_PlayerManager.Instance.GetStockNum());
		Do("wait 4");
		Assert.True(Eraser.IsStandby());
	}

	[Fact]
	public void AnItemGivesASkillShotTwiceAsStrong()
	{
		PuckStatusManager.SetUsePuckNo(1);	// the eraser chosen for the other modes, not the challenge's
		ToChallenge(0);
		// the second strike of the stage's item giver puts out an item, and the eraser takes it
		Do("drag 320 600 320 900", "hit ItemGiver " + Eraser.name);
		Assert.Null(Player.Find("itemPrefab0(Clone)"));
		Do("hit ItemGiver " + Eraser.name, "hit " + Eraser.name + " itemPrefab0(Clone)");
		Assert.Equal(Challenge_PlayerManager.SKILL_LIST.SPEED_UP, Challenge_PlayerManager.Instance.GetEnabledSkill());

		// two fingers pull together: the cut-in, then the shot
		Do("wait 4", "drag2 300 600 300 900");
		Assert.True(Challenge_PlayerManager.Instance.IsCutInPlayFlg());
		Assert.Equal(SkillCutInManager.cutInCharaData[0].scale, Player.Find("Chara").GetComponent<tk2dSprite>().scale);	// the challenge's eraser
		Do("wait 2.05");
		Assert.True(Eraser.rigidbody.velocity.z < -15.0f);	// a plain shot tops out near 10
		Do("wait 5");
		Assert.Equal(Challenge_PlayerManager.SKILL_LIST.NONE, Challenge_PlayerManager.Instance.GetEnabledSkill());
	}

	[Fact]
	public void AnItemThatFallsOffGoesAndAnotherCanCome()
	{
		ToChallenge(0);
		Do("drag 320 600 320 900", "hit ItemGiver " + Eraser.name, "hit ItemGiver " + Eraser.name);
		Assert.NotNull(Player.Find("itemPrefab0(Clone)"));
		Do("hit itemPrefab0(Clone) GoalCheck");
		Assert.Null(Player.Find("itemPrefab0(Clone)"));
		Do("hit ItemGiver " + Eraser.name, "hit ItemGiver " + Eraser.name);
		Assert.NotNull(Player.Find("itemPrefab0(Clone)"));
	}
}

public class ChallengeRuleTests : ChallengePlay
{
	// Each clear type of Challenge_Data (one a challenge), met by play after the first shot on the
	// challenge's own stage; the clear is confirmed once the eraser has rested.
	[Theory]
	[InlineData(0)][InlineData(1)][InlineData(2)][InlineData(3)][InlineData(4)][InlineData(5)][InlineData(6)][InlineData(7)][InlineData(8)]
	public void EachClearTypeClearsItsChallenge(int _no)
	{
		ToChallenge(_no);
		Do("drag 320 600 320 900");
		Assert.False(Challenge_StageManager.Instance.IsGameClear());
		for (int i = 0; i < Stage.mTarget.Length; i++)
		{
			switch (Challenge_Data.mChallengeData[_no].mClearType)
			{
			case Define.ClearType05_DropOut:	// every target off the desk
				Do("hit Target" + i + " GoalCheck");
				break;
			case Define.ClearType06_Soccer:		// a target rests in the goal for a second
				if (i == 0) Do("hit Goal Target0");
				break;
			case Define.ClearType07_Switch:		// every target knocked over
				Do("turn Target" + i + " 90 0 0");
				break;
			case Define.ClearType11_GetPoint:	// the eraser rests in the scoring zone
				if (i == 0) Do("hit GetPoint0 " + EraserModel.name);
				break;
			case Define.ClearType13_Rot:		// every target stood upright
				Do("turn Target" + i + " 0 0 0");
				break;
			case Define.ClearType14_AllDelete:	// the eraser touches every target away
			case Define.ClearType16_Gather:
				Do("hit Target" + i + " " + EraserModel.name);
				break;
			case Define.ClearType15_BasketGather:	// every target in the basket
				Do("hit Basket Target" + i);
				break;
			}	// ClearType10_Kill: the targets come to rest on the desk, none lost
		}
		for (int i = 0; i < 300 && !Challenge_StageManager.Instance.IsGameClear(); i++) Do("wait 0.1");
		Assert.True(Challenge_StageManager.Instance.IsGameClear());
		Assert.False(Challenge_Data.GetChallengeClearData(_no));	// not until the eraser has rested
		Do("wait 5");
		Assert.True(Challenge_Data.GetChallengeClearData(_no));
		Assert.True(Shown("ClearAnchor0"));
	}

	[Fact]
	public void ARetryStartsTheChallengeAfresh()
	{
		ToChallenge(7);
		for (int i = 0; i < Stage.mTarget.Length; i++) Do("hit Basket Target" + i);
		Do("wait 3");
		Assert.True(Challenge_Data.GetChallengeClearData(7));
		Do("tap ClickRetryButton ResultObject0", "wait 4");
		Assert.False(Challenge_StageManager.Instance.IsGameClear());
		Assert.Equal(2, Challenge_PlayerManager.Instance.GetStockNum());
	}

	[Theory]
	[InlineData(0, "out of stock")]
	[InlineData(0, "eraser falls")]
	[InlineData(3, "a target falls")]
	[InlineData(4, "points out of reach")]
	public void AChallengeFails(int _no, string _how)
	{
		ToChallenge(_no);
		switch (_how)
		{
		case "out of stock":
		case "points out of reach":
			for (int i = 0; i < 3; i++) Do("drag 320 600 320 900", "wait 4");
			break;
		case "eraser falls":
			Do("drag 320 600 320 900", "hit " + Eraser.name + " GoalCheck");
			break;
		case "a target falls":
			Do("drag 320 600 320 900", "hit Target0 GoalCheck");
			break;
		}
		Do("wait 4");
		Assert.True(Shown("FailedAnchor0"));
		Assert.False(Shown("ClearAnchor0"));
		Assert.False(Challenge_Data.GetChallengeClearData(_no));
	}
}

public class ChallengeResultTests : ChallengePlay
{
	// Challenge _no (a drop-out or a gathering) cleared and its result showing.
	void Clear(int _no)
	{
		ToChallenge(_no);
		for (int i = 0; i < Stage.mTarget.Length; i++) Do("hit Target" + i + " " + (_no == 0 ? "GoalCheck" : EraserModel.name));
		Do("wait 4");
	}

	[Fact]
	public void AClearIsRecordedAndItsRewardEraserAnnounced()
	{
		Clear(0);
		Assert.True(Challenge_Data.GetChallengeClearData(0));
		Assert.True(Shown("ClearAnchor0"));
		Assert.Equal(1, PlayerPrefs.GetInt("PREF_OPEN_ERASER0", 0));
		Assert.Equal(0, PlayerPrefs.GetInt("PREF_OPEN_ERASER1", 0));
		Assert.True(DialogOpen);
		string[] names = (string[])typeof(Challenge_Result).GetField("UNLOCK_ERASER_NAME", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Object.FindObjectOfType<Challenge_Result>());
		Assert.Contains("【" + names[0] + "】", Player.Find("DialogCenterText0").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void TheFifthClearAsksForAReviewWorth2000Points()
	{
		PlayerPrefs.SetInt("SAVE_CHALLENGE_REVIEW_COUNT" + GameSaveData.gsSaveNo, 3);
		Clear(0);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("[Dialog]"));
		Do("tap ClickRetryButton ResultObject0", "wait 4");
		DropTargets();
		int points = GameSaveData.GetEraserPoint();
		Assert.Contains(Do("wait 3"), l => l.StartsWith("[Dialog]"));
		Do("answer yes");
		Assert.Equal(points + 2000, GameSaveData.GetEraserPoint());
		Assert.Equal(1, PlayerPrefs.GetInt("SAVE_REVIEW_FLG" + GameSaveData.gsSaveNo));
	}

	[Fact]
	public void TheResultSharesAndGoesOnToTheNextChallenge()
	{
		Clear(0);
		Assert.Contains(Do("tap ClickTwitterButton"), l => l.StartsWith("[Share] SNSMessage.twitterMessage"));
		Assert.Contains(Do("tap ClickLineButton"), l => l.StartsWith("OpenURL: http://line.naver.jp/"));
		Do("tap ClickNextButton", "wait 4");
		Assert.Equal("Scene_Challenge", Screen);
		Assert.Equal(1, Scene_Challenge.GetSelectChallengeNo());
		Assert.True(DialogOpen);	// the next challenge's rules
	}

	[Fact]
	public void AfterTheLastChallengeNextGoesBackToTheSelect()
	{
		Clear(8);
		Do("tap ClickNextButton", "wait 4");
		Assert.Equal("Scene_ChallengeSelect", Screen);
		Assert.Equal(8, Scene_Challenge.GetSelectChallengeNo());
	}

	[Theory]
	[InlineData("ClickRetryButton", "Scene_Challenge")]
	[InlineData("ClickChallengeButton", "Scene_ChallengeSelect")]
	[InlineData("ClickTitleButton", "Scene_Title")]
	public void TheResultButtonsLeave(string _button, string _screen)
	{
		Clear(0);
		Do("tap " + _button + " ResultObject0", "wait 4");
		Assert.Equal(_screen, Screen);
		Assert.False(Tk2dDialogManager.Instance.IsOpenDialog());	// a retry skips the rules
	}

	[Fact]
	public void TheScreenshotHidesTheResultWhileItIsTaken()
	{
		Clear(0);
		Do("tap ClickDialogButton", "wait 1");
		Object.FindObjectOfType<Scene_Challenge>().ClickScreenShotButton();
		Assert.False(Shown("ResultObject0"));
		System.Collections.Generic.List<string> log = Do("wait 0.1");
		Assert.Contains(log, l => l.StartsWith("ScreenShot : "));
		Assert.Contains(log, l => l.StartsWith("[Share] AndroidSocialGate.StartShareIntent"));
		Assert.True(Shown("ResultObject0"));
	}
}

public class ChallengePauseTests : ChallengePlay
{
	[Fact]
	public void AScreenshotInPlayPausesOnlyWhileItIsTaken()
	{
		ToChallenge(0);
		Assert.Contains(Do("tap ClickScreenShotButton", "wait 0.1"), l => l.StartsWith("ScreenShot : "));
		Do("drag 320 600 320 900");
		Assert.Equal(1, Challenge_PlayerManager.Instance.GetStockNum());
	}

	[Fact]
	public void PauseHoldsThePlayUntilResumed()
	{
		ToChallenge(0);
		Do("tap ClickPauseButton");
		Assert.True(Shown("PauseObject0"));
		Do("drag 320 600 320 900");
		Assert.Equal(2, Challenge_PlayerManager.Instance.GetStockNum());
		Do("tap ClickResumeButton", "wait 0.1");
		Assert.False(Shown("PauseObject0"));
		Do("drag 320 600 320 900");
		Assert.Equal(1, Challenge_PlayerManager.Instance.GetStockNum());

		Do("wait 4", "key Escape");	// the Back key
		Assert.True(Shown("PauseObject0"));
	}

	[Fact]
	public void NoPauseOnceTheResultShows()
	{
		ToChallenge(0);
		DropTargets();
		Do("wait 3", "tap ClickPauseButton", "key Escape");
		Assert.False(Shown("PauseObject0"));
	}

	[Theory]
	[InlineData("ClickChallengeButton", "Scene_ChallengeSelect")]
	[InlineData("ClickTitleButton", "Scene_Title")]
	[InlineData("ClickRetryButton", "Scene_Challenge")]
	public void ThePauseMenuLeaves(string _button, string _screen)
	{
		ToChallenge(0);
		Do("tap ClickPauseButton", "tap " + _button + " PauseObject0", "wait 4");
		Assert.Equal(_screen, Screen);
		Assert.False(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
	}

	[Fact]
	public void ThePauseMenuTurnsTheSoundAndOpensTheHelp()
	{
		ToChallenge(0);
		Do("tap ClickPauseButton");
		bool se = AudioManager.Instance.GetSeFlg();
		Do("tap ClickSoundButton PauseObject0");
		Assert.NotEqual(se, AudioManager.Instance.GetSeFlg());
		Do("tap ClickSoundButton PauseObject0");
		Assert.Equal(se, AudioManager.Instance.GetSeFlg());
		Do("tap ClickHelpButton PauseObject0", "wait 1");
		Assert.True(Shown("BackGround0"));
	}
}

// The stage parts that each challenge's stage carries besides its clear rule, acting by play.
public class ChallengeStagePartTests : ChallengePlay
{
	static float Apart(string _a, string _b)
	{
		return Vector3.Distance(Player.Find(_a).transform.position, Player.Find(_b).transform.position);
	}

	// Challenge 1 (soccer): the rival shoots on along its route, the pad launches its ball, the cushion slows the eraser,
	// the booster pushes it, the trampoline sends it off at 10, a target that leaves the goal early does not score,
	// and coming back into the drain fails (unless the reset zone came between).
	[Fact]
	public void TheSoccerStagesPartsAct()
	{
		ToChallenge(1);
		GameObject rival = Player.Find("Rival");
		Vector3 start = rival.transform.position;
		for (int i = 0; i < 120 && rival.rigidbody.velocity == Vector3.zero; i++) Do("hit Route0 RivalModel");	// it rests at its route's start
		Assert.True(Vector3.Dot(rival.rigidbody.velocity.normalized, (Player.Find("Route1").transform.position - start).normalized) > 0.98f);	// within 10 degrees
		Assert.Null(Player.Find("PadBall"));
		Do("wait 2");
		Assert.True(Player.Find("PadBall").rigidbody.velocity.z > 0f);

		Do("hit Goal Target0", "wait 0.5", "leave Goal Target0", "wait 1");
		Assert.False(Challenge_StageManager.Instance.IsGameClear());

		Do("drag 320 600 320 900");
		float speed = Eraser.rigidbody.velocity.magnitude;
		Do("hit Cushion " + Eraser.name);
		Assert.True(Eraser.rigidbody.velocity.magnitude < speed * 0.6f);
		speed = Eraser.rigidbody.velocity.magnitude;
		Do("hit Cushion " + EraserModel.name);	// the model's contact: the eraser that it belongs to is slowed once
		Assert.InRange(Eraser.rigidbody.velocity.magnitude, speed * 0.4f, speed * 0.6f);
		speed = Eraser.rigidbody.velocity.z;
		Do("hit Booster " + EraserModel.name);
		Assert.True(Eraser.rigidbody.velocity.z < speed - 1.5f);
		Do("wait 1", "leave Trampoline " + EraserModel.name);	// the model's contact bounces the eraser that it belongs to
		Assert.True(Eraser.rigidbody.velocity.magnitude > 9f);
		Assert.Equal(Eraser.transform.position, EraserModel.transform.position);

		string model = EraserModel.name;
		Do("hit Drain " + model, "leave Drain " + model, "hit DrainReset " + model, "hit Drain " + model);
		Assert.False(Challenge_StageManager.Instance.IsGameFailed());
		Do("leave Drain " + model, "hit Drain " + model);
		Assert.True(Challenge_StageManager.Instance.IsGameFailed());
	}

	[Fact]
	public void TheRotStageIsDarkWithAWanderingSpotLightAndASmallerEraser()
	{
		ToChallenge(5);
		Assert.False(Shown("MainLight0"));
		Assert.Equal(0.8f, Eraser.transform.localScale.x, 3);
		Assert.Equal(-4.9f, Physics.gravity.y, 3);
		Vector3 spot = Player.Find("SpotTarget0").transform.position;
		Do("wait 2");
		Assert.NotEqual(spot, Player.Find("SpotTarget0").transform.position);
		Do("tap ClickPauseButton", "tap ClickTitleButton PauseObject0", "wait 4");
		Assert.Equal(-9.81f, Physics.gravity.y, 3);	// the stage's gravity goes with it
	}

	[Fact]
	public void OnTheDeleteStageATouchedTargetFadesAndGoes()
	{
		ToChallenge(6);
		GameObject target = Player.Find("Target0");
		Do("drag 320 600 320 900", "hit Target0 " + EraserModel.name, "wait 0.2");
		Assert.InRange(target.GetComponent<TextMesh>().color.a, 0.01f, 0.99f);
		Do("wait 0.4");
		Assert.False(target.activeSelf);
		AudioSource door = Sound(AudioManager.SE_INDEX.OBJ_HIT05);
		Assert.False(door.isPlaying);
		Do("hit Door " + EraserModel.name);
		Assert.True(door.isPlaying);
		for (int i = 1; i < Stage.mTarget.Length; i++) Do("hit Target" + i + " " + EraserModel.name);
		Do("wait 4");
		Assert.True(Shown("ClearAnchor0"));
	}

	[Fact]
	public void OnTheGatherStageTheCameraFollowsTheEraser()
	{
		ToChallenge(8);
		Transform camera = Challenge_PlayerManager.Instance.Get3DCamera().transform;
		Assert.Equal(2f, camera.position.z - Eraser.transform.position.z, 1);	// 2 ahead of the eraser
		Do("drag 320 600 320 900", "wait 4");
		Assert.True(Eraser.transform.position.z < -4f);
		Assert.True(camera.position.z < -2f);
		Assert.Equal(10f, camera.position.y, 3);	// along the desk, at its height
	}

	// Challenge 0 (drop out): the targets walk to their anchor and stop there, four out bring the next wave of walkers,
	// the ghost patrols its anchors, a pellet sounds, and the ghost's touch fails the shot.
	[Fact]
	public void TheDropOutStagesWalkersComeInWavesAndItsGhostFailsAShot()
	{
		ToChallenge(0);
		float far = Apart("Target8", "MoveAnchor"), near0 = far, near1 = far;
		for (int i = 0; i < 50; i++)
		{
			Do("wait 0.1");
			near0 = Mathf.Min(near0, Apart("Ghost", "GhostAnchor0"));
			near1 = Mathf.Min(near1, Apart("Ghost", "GhostAnchor1"));
		}
		Assert.True(Apart("Target8", "MoveAnchor") < far - 2f);	// 0.5 a second for 5 seconds
		Do("wait 5");
		Assert.True(Apart("Target8", "MoveAnchor") < 0.05f);	// it stands at the anchor and goes no further
		Assert.True(near0 < 0.1f && near1 < 0.1f);

		Do("hit Pellet#2 " + EraserModel.name);
		Assert.True(Sound(AudioManager.SE_INDEX.ITEM_GET01).isPlaying);

		for (int i = 0; i < 3; i++) Do("hit Target" + i + " GoalCheck");
		Assert.Null(Player.Find("Walker0"));
		Do("hit Target3 GoalCheck");
		Assert.NotNull(Player.Find("Walker3"));

		Do("hit Ghost " + EraserModel.name, "wait 2");
		Assert.True(Shown("FailedAnchor0"));
	}

	[Fact]
	public void TheDefenceStagesRivalShootsBackAndItsBaseHoleAndPickupAct()
	{
		ToChallenge(3);
		Do("drag 320 600 320 900", "wait 3");
		Assert.True(Eraser.IsStop());
		Assert.True(Player.Find("Enemy0").rigidbody.velocity.z < -0.5f);	// the rival shoots at the eraser once it rests
		Do("wait 3");
		Assert.True(Eraser.IsStandby());	// the turn is back once the rival rests
		Do("hit Enemy0 GoalCheck", "hit Pickup " + EraserModel.name);
		Assert.True(Player.Find("Enemy0").GetComponent<Challenge_Enemy>().IsDrop());
		Assert.True(Sound(AudioManager.SE_INDEX.ITEM_GET01).isPlaying);
		Do("drag 320 600 320 900", "wait 3");
		Assert.True(Player.Find("Enemy0").GetComponent<Challenge_Enemy>().IsDrop());	// a rival off the desk shoots no more
		Do("hit Hole Target0");
		Assert.True(Challenge_StageManager.Instance.IsGameOnceFaile());
		Do("wait 2", "tap ClickRetryButton ResultObject0", "wait 4", "hit Base Enemy0");
		Assert.True(Challenge_StageManager.Instance.IsGameOnceFaile());
	}

	[Fact]
	public void TheBasketHoldsATargetFastAndThePadStopsTheEraser()
	{
		ToChallenge(7);
		Do("hit Basket Target0", "wait 1.1");
		Assert.Equal("Basket", Player.Find("Target0").transform.parent.name);
		Do("drag 320 600 320 900", "wait 0.1", "hit Pad " + EraserModel.name);
		Assert.True(Eraser.IsStop());	// judged stopped while it still slides
		Assert.True(Eraser.rigidbody.velocity.z < -5f);
	}

	[Fact]
	public void TheSwitchStageShipCarriesTheEraserAndShootsStraightPastMovingParts()
	{
		ToChallenge(2);
		Transform ship = Player.Find("Galaxip").transform, obstacle = Player.Find("Obstacle").transform, spinner = Player.Find("Spinner").transform;
		float shipX = ship.position.x, obstacleX = obstacle.position.x, spin = spinner.eulerAngles.y;
		Do("wait 0.5");
		Assert.NotEqual(shipX, ship.position.x);	// the ship sways and the waiting eraser rides it
		Assert.InRange(Eraser.transform.position.x - ship.position.x, -0.05f, 0.05f);
		Assert.NotEqual(obstacleX, obstacle.position.x);
		Assert.NotEqual(spin, spinner.eulerAngles.y);

		Do("drag 320 600 420 900");	// a slanted flick goes straight
		Assert.Equal(0f, Eraser.rigidbody.velocity.x);
		Assert.True(Eraser.rigidbody.velocity.z < -5f);

		Vector3 placed = spinner.position;	// a retry sets the spinner down elsewhere
		Do("wait 4", "tap ClickPauseButton", "tap ClickRetryButton PauseObject0", "wait 4");
		Assert.NotEqual(placed, Player.Find("Spinner").transform.position);
	}

	[Fact]
	public void TheGetPointStageTurnsTheEraserToTheDragAndItsFormationDives()
	{
		ToChallenge(4);
		Assert.Contains("タップ", Do("drag 320 600 400 900"));
		Assert.InRange(Eraser.transform.eulerAngles.y, 190f, 200f);	// facing the flick, away from the pull

		Transform formation = Player.Find("GalagaFormation").transform, diver = Player.Find("GalagaEnemy0").transform;
		float formationX = formation.position.x, diverZ = diver.position.z;
		Do("wait 3");
		Assert.NotEqual(formationX, formation.position.x);
		Assert.True(diver.position.z < diverZ - 1f);	// the first member dives towards the eraser's place

		AudioSource sound = Sound(AudioManager.SE_INDEX.ITEM_GET02);
		Assert.False(sound.isPlaying);
		Do("hit GalagaEnemy1 " + EraserModel.name);
		Assert.True(sound.isPlaying);
	}
}
