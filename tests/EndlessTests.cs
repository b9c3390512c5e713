using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The single-player endless run: title -> ClickSingleButton -> eraser select -> pick -> Start -> area select -> area -> main game.
public class EndlessTests : Play
{
	MainEraserManager Manager { get { return SingletonCustom<MainEraserManager>.Instance; } }
	MainObjectEraser Eraser(int _no) { return Manager.GetEraser(_no); }

	// From the title into the main game at that area, until the player's first turn.
	void Begin(int _area = 0)
	{
		Do("tap ClickSingleButton", "wait 3", "tap ClickButton PuckButton0", "tap ClickStartButton", "wait 3", "tap ClickButton Button" + _area, "wait 3");
		Until(() => Manager.GetGameStartFlg() && Manager.GetNowTurn() == 0 && Eraser(0).IsStandby());
	}

	// Runs frames until the condition holds (at most that many seconds of game time).
	static void Until(Func<bool> _done, float _seconds = 10f)
	{
		for (int i = 0; i < _seconds * 60 && !_done(); i++) Engine.Frame();
	}

	static double Angle(Vector3 _a, Vector3 _b)
	{
		return Math.Acos(Math.Clamp((_a.x * _b.x + _a.z * _b.z) / (_a.magnitude * _b.magnitude), -1.0, 1.0)) * 180.0 / Math.PI;
	}

	// The icons of the player's stock shown on screen.
	int StockShown()
	{
		return Manager.transform.Find("stockObjectManager/stockObjectManager0").transform.Cast<Transform>().Count(t => t.gameObject.activeSelf && t.name.EndsWith("(Clone)"));
	}

	// Your flick, then the computer's turn played out, until it is yours again.
	void FlickAndWaitForTheComputer()
	{
		Do("drag 320 800 320 600");
		Until(() => Manager.GetNowTurn() == 1);
		Until(() => Manager.GetNowTurn() == 0 && Eraser(0).IsStandby());
	}

	// Your flick, and the computer's eraser falls off the desk: the stage is won; waits for the next stage's first turn.
	void WinStage()
	{
		int now = GameSaveData.LoadEndlessNowData();
		Do("drag 320 800 320 600", "hit MainObjectEraser(Clone)#2 GoalCheck");
		Until(() => GameSaveData.LoadEndlessNowData() > now);
		Until(() => Manager.GetGameStartFlg() && Manager.GetNowTurn() == 0 && Eraser(0).IsStandby());
	}

	// Your flick falls off the desk; waits for your next turn or the end.
	void LoseEraser()
	{
		Do("drag 320 800 320 600", "hit MainObjectEraser(Clone) GoalCheck");
		Until(() => Manager.GetNowTurn() == 1);
		Until(() => Manager.GetGameEndFlg() || Manager.GetNowTurn() == 0 && Eraser(0).IsStandby(), 15);
	}

	void LoseRun()
	{
		for (int i = 0; i < 3; i++) LoseEraser();
		Do("wait 2");
	}

	// The digits a number display shows (one sprite a digit, named after it).
	static string Shown(NumberSpriteManager _number)
	{
		return string.Concat(_number.GetComponentsInChildren<tk2dSprite>().Where(d => d.gameObject.activeSelf && d.CurrentSprite != null).Select(d => d.CurrentSprite.name.Last()));
	}

	ResultEndlessFailedManager Result { get { return Player.Find("ResultEndlessFailedObject0")?.GetComponent<ResultEndlessFailedManager>(); } }

	[Fact]
	public void ASingleRunSetsUpAStageAgainstTheComputer()
	{
		Begin();
		Assert.Equal("Scene_Main", Screen);
		Assert.Equal(2, Engine.Objects().Count(o => o.activeInHierarchy && o.GetComponent<MainObjectEraser>() != null));
		Assert.Null(Player.Find("SelectObjNumObject0"));	// the object-count popup is for another mode
		// the start direction ends with your turn: your eraser waits for a flick
		Assert.Equal(0, Manager.GetNowTurn());
		Assert.True(Eraser(0).IsStandby());
		Assert.True(Manager.GetGameStartFlg());
		Assert.False(Manager.GetGameClearFlg());	// nothing is decided yet
		Assert.Equal(2, StockShown());
		Assert.Equal(0, GameSaveData.LoadEndlessNowData());
		Assert.True(SingletonCustom<AudioManager>.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.MAIN));
		Assert.Equal(1, PlayerPrefs.GetInt(Scene_Main.ENDLESS_RESTART_FLG));
	}

	[Fact]
	public void AFlickSendsYourEraserAndTheTurnPassesToTheComputer()
	{
		Begin();
		Vector3 from = Eraser(0).transform.position;
		Do("drag 320 800 320 600");
		Assert.True(Eraser(0).IsStopCheck());
		Assert.True(Eraser(0).rigidbody.velocity.z > 5f);
		Until(() => Eraser(0).IsStop());
		Assert.True(Eraser(0).transform.position.z > from.z + 2f);
		Engine.Frame();
		Assert.Equal(1, Manager.GetNowTurn());
		// the computer flicks a second later, at your eraser or its target, turned by at most TARGET_DIR_TILT
		Until(() => Eraser(1).rigidbody.velocity != Vector3.zero);
		Vector3 shot = Eraser(1).rigidbody.velocity;
		Vector3 toPlayer = Eraser(0).transform.position - Eraser(1).transform.position;
		Vector3 toAnchor = Manager.mTargetDirAnchor.position - Eraser(1).transform.position;
		shot.y = toPlayer.y = toAnchor.y = 0f;
		Assert.True(Math.Min(Angle(shot, toPlayer), Angle(shot, toAnchor)) <= 9.01);
		Until(() => Manager.GetNowTurn() == 0 && Eraser(0).IsStandby());
		Assert.True(Eraser(0).IsStandby());
	}

	[Fact]
	public void AFlickTooShortIsCancelled()
	{
		Begin();
		Do("drag 320 800 320 780");
		Do("wait 2");
		Assert.True(Eraser(0).IsStandby());
		Assert.Equal(Vector3.zero, Eraser(0).rigidbody.velocity);
		Assert.Equal(0, Manager.GetNowTurn());
	}

	[Fact]
	public void FromStage55TheComputerThinksWithItsAI()
	{
		Begin();
		GameSaveData.SaveEndlessNowData(55);
		Do("drag 320 800 320 600");
		Until(() => Eraser(1).rigidbody.velocity != Vector3.zero);
		// the AI logs the action it chose
		Assert.Contains("通常攻撃", Player.NewLog());
		Assert.NotEqual(Vector3.zero, Eraser(1).rigidbody.velocity);
	}

	[Fact]
	public void EveryFifthStageIsABossStage()
	{
		Scene_SingleAreaSelect.SetAreaUnlockButton(1);
		Begin(1);
		Assert.Equal(4, GameSaveData.LoadEndlessNowData());
		Assert.True(SingletonCustom<AudioManager>.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.BOSS));
		Assert.False(SingletonCustom<AudioManager>.Instance.IsBgmPlaying(AudioManager.BGM_INDEX.MAIN));
		Assert.Equal(0, Manager.GetNowTurn());
		Assert.True(Eraser(0).IsStandby());
	}

	// Your flicks that hit the computer's eraser, until one puts out your item.
	GameObject ItemFromHits()
	{
		GameObject item = null;
		for (int k = 0; k < 10 && item == null; k++)
		{
			Do("drag 320 800 320 600", "hit MainObjectEraser(Clone) MainObjectEraser(Clone)#2");
			item = Player.Find("itemPrefab0(Clone)");
			if (item == null) FlickAndWaitForTheComputer();
		}
		return item;
	}

	[Fact]
	public void ItemsFromHitsGiveTheSkillShotAndTheExtraLife()
	{
		Begin();
		Assert.NotNull(ItemFromHits());
		// the computer's eraser does not take your item
		Do("hit MainObjectEraser(Clone)#2 itemPrefab0(Clone)");
		Assert.Equal(MainEraserManager.SKILL_LIST.NONE, Manager.GetEnabledSkill(1));
		Do("hit MainObjectEraser(Clone) itemPrefab0(Clone)");
		Assert.Equal(MainEraserManager.SKILL_LIST.SPEED_UP, Manager.GetEnabledSkill(0));
		Assert.Null(Player.Find("itemPrefab0(Clone)"));
		Until(() => Manager.GetNowTurn() == 1);
		Until(() => Manager.GetNowTurn() == 0 && Eraser(0).IsStandby());

		// two fingers: the cut-in, then the shot at twice the speed
		Assert.Null(Player.Find("Chara"));
		Do("drag2 300 800 300 600");
		Assert.NotNull(Player.Find("Chara"));
		Until(() => Eraser(0).rigidbody.velocity != Vector3.zero, 5);
		Assert.Null(Player.Find("Chara"));
		Assert.True(Eraser(0).rigidbody.velocity.z > 15f);
		Assert.Equal(MainEraserManager.SKILL_LIST.NONE, Manager.GetEnabledSkill(0));
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception in"));

		// an extra life: one more eraser in stock, four at most
		Until(() => Manager.GetNowTurn() == 0 && Eraser(0).IsStandby());
		for (int i = 0; i < 3; i++)
		{
			SingletonCustom<ItemManager>.Instance.CreateItem(0, Eraser(1).transform.position, false, true, true);
			Do("hit MainObjectEraser(Clone) lifeUpItemPrefab0(Clone)");
			Assert.Equal(Math.Min(3 + i, 4), StockShown());
		}
	}

	[Fact]
	public void AnItemThatFallsOffGoesAndAnotherCanCome()
	{
		Begin();
		Assert.NotNull(ItemFromHits());
		Do("hit itemPrefab0(Clone) GoalCheck");
		Assert.Null(Player.Find("itemPrefab0(Clone)"));
		Until(() => Manager.GetNowTurn() == 1);
		Until(() => Manager.GetNowTurn() == 0 && Eraser(0).IsStandby());
		Assert.NotNull(ItemFromHits());
	}

	// The stage's desk objects, in the order its layout lists them.
	static MainObjectBase[] DeskObjects()
	{
		return Engine.Objects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<MainObjectBase>()).Where(o => o != null).ToArray();
	}

	[Fact]
	public void EachStageBuildsItsDeskObjectsAndAMovingOneSways()
	{
		Begin();
		MainObjectBase[] objects = DeskObjects();
		Assert.Equal(new[] { 0, 6 }, objects.Select(o => o.GetObjectType()));
		Vector3 still = objects[0].transform.position, moving = objects[1].transform.position;
		Do("wait 2");
		Assert.Equal(still, objects[0].transform.position);
		Assert.NotEqual(moving, objects[1].transform.position);

		// an eraser's hit sounds by the object's kind
		Do("hit " + objects[0].name + " MainObjectEraser(Clone)");
		Assert.True(Sound(AudioManager.SE_INDEX.OBJ_HIT07).isPlaying);

		WinStage();
		Assert.Equal(new[] { 1, 7 }, DeskObjects().Select(o => o.GetObjectType()));
	}

	[Fact]
	public void TheDeskObjectsAreSavedAndComeBackOnContinue()
	{
		Begin();
		MainObjectBase[] saved = DeskObjects();
		Do("wait 2", "key Escape", "tap ClickSaveButton", "tap ClickOKButton", "wait 3", "tap ClickSingleButton", "tap ClickYesButton");
		Until(() => saved[1] == null && DeskObjects().Length > 0);
		MainObjectBase[] restored = DeskObjects();
		Assert.Equal(new[] { 0, 6 }, restored.Select(o => o.GetObjectType()));
		Assert.NotEqual(new Vector3(1.5f, 0f, 0f), restored[1].transform.localPosition);	// where it had swayed to, not where the layout puts it
		Assert.Equal(PlayerPrefsCustom.GetVector3("SAVE_OBJECT_POSITION1"), restored[1].transform.localPosition);
	}

	[Fact]
	public void ThePauseMenuRetryStartsTheStageAfresh()
	{
		Begin();
		WinStage();
		Do("tap ClickMenuButton", "tap ClickRetryButton", "wait 3");
		Until(() => Manager.GetGameStartFlg() && Manager.GetNowTurn() == 0 && Eraser(0).IsStandby());
		Assert.Equal(1, GameSaveData.LoadEndlessNowData());
		Do("drag 320 800 320 600");
		Assert.True(Eraser(0).IsStopCheck());
	}

	[Fact]
	public void AFallenEraserCostsAStockAndTheOtherIsRevived()
	{
		Begin();
		Do("drag 320 800 320 600", "hit MainObjectEraser(Clone)#2 GoalCheck", "hit MainObjectEraser(Clone) GoalCheck");
		Until(() => Manager.GetNowTurn() == 1);
		Assert.Equal(1, StockShown());
		Assert.False(Eraser(1).IsDrop());
		Assert.True(SingletonCustom<MainScreenManager>.Instance.mWordObj[1].activeSelf);
		Assert.False(Manager.GetGameEndFlg());
		Until(() => Manager.GetNowTurn() == 0 && Eraser(0).IsStandby());
		Assert.True(Eraser(0).IsStandby());
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception in"));
	}

	[Fact]
	public void ClearingAStageMovesOnAndABeatenBossOpensTheNextArea()
	{
		Begin();
		int points = GameSaveData.GetEraserPoint();
		WinStage();
		Assert.Equal(1, GameSaveData.LoadEndlessNowData());
		Assert.Equal(points + 10, GameSaveData.GetEraserPoint());
		Assert.Equal(1, PlayerPrefs.GetInt("AREA_CLEAR_NUM"));
		Assert.Equal(2, Engine.Objects().Count(o => o.activeInHierarchy && o.GetComponent<MainObjectEraser>() != null));
		Assert.False(Scene_SingleAreaSelect.IsAreaUnlockButton(1));
		for (int i = 0; i < 4; i++) WinStage();
		Assert.Equal(5, GameSaveData.LoadEndlessNowData());
		Assert.True(Scene_SingleAreaSelect.IsAreaUnlockButton(1));
		Assert.Equal(points + 50, GameSaveData.GetEraserPoint());
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception in"));
	}

	[Fact]
	public void GameOverKeepsTheBestRecordAndSubmitsAFirstAreaRun()
	{
		Begin();
		WinStage();
		LoseRun();
		Assert.True(Result.gameObject.activeSelf);
		Assert.False(Manager.GetGameClearFlg());
		Assert.Equal(1, GameSaveData.LoadEndlessClearData());
		Assert.True(Result.mTextNewRecord.gameObject.activeSelf);
		// reached stage, best, points earned
		Assert.Equal("1", Shown(Result.mNowStageNum));
		Assert.Equal("1", Shown(Result.mMaxStageNum));
		Assert.Equal("10", Shown(Result.mGetPointNum));
		Assert.Contains(Social.Scores, s => s.Item2 == 1);
		Assert.Equal(0, PlayerPrefs.GetInt(Scene_Main.ENDLESS_RESTART_FLG));
	}

	[Fact]
	public void ARunFromALaterAreaIsNotSubmitted()
	{
		Scene_SingleAreaSelect.SetAreaUnlockButton(1);
		Begin(1);
		LoseRun();
		Assert.True(Result.gameObject.activeSelf);
		Assert.Empty(Social.Scores);
		Assert.Equal(4, GameSaveData.LoadEndlessClearData());
	}

	[Fact]
	public void TheResultScreenButtons()
	{
		PlayerPrefs.SetInt("SAVE_CHALLENGE_REVIEW_COUNT0", 4);
		Begin();
		WinStage();
		LoseRun();
		// the fifth result asks for a review: yes opens the store and gives 2000 points
		int points = GameSaveData.GetEraserPoint();
		Assert.Contains(Do("answer yes"), l => l.Contains("market://"));
		Assert.Equal(points + 2000, GameSaveData.GetEraserPoint());
		Assert.Equal(1, PlayerPrefs.GetInt("SAVE_REVIEW_FLG0"));
		Assert.Contains(Do("tap ClickRankingButton"), l => l.StartsWith("ShowLeaderBoard"));
		Assert.Contains(Do("tap ClickTwitterButton"), l => l.Contains("twitterMessage"));
		Assert.Contains(Do("tap ClickLineButton"), l => l.Contains("line.naver.jp"));
		Do("tap ClickMovieAdButton");
		Assert.True(SingletonCustom<PointGetManager>.Instance.IsOpenDialog());
		Do("wait 3");
		// retry: a fresh run from stage 1 (a second tap during the fade is refused)
		Do("tap ClickRetryButton", "tap ClickTitleButton", "wait 6");
		Assert.Equal("Scene_Main", Screen);
		Assert.Equal(0, GameSaveData.LoadEndlessNowData());
		Assert.Equal(0, PlayerPrefs.GetInt("AREA_CLEAR_NUM"));
		Assert.True(Eraser(0).IsStandby());
		Assert.Equal(2, StockShown());
		LoseRun();
		Do("tap ClickTitleButton", "wait 3");
		Assert.Equal("Scene_Title", Screen);
		Assert.DoesNotContain(Engine.Log, l => l.StartsWith("Exception in"));
	}

	[Fact]
	public void TheComputerKeepsItsChoiceOverAnObstacleInItsWay()
	{
		Begin();
		GameSaveData.SaveEndlessNowData(55);
		Do("drag 320 800 390 720");	// your eraser stops with the left desk object between it and the computer
		Until(() => Eraser(1).rigidbody.velocity != Vector3.zero);
		var log = Player.NewLog();
		// it chose to go at the obstacle: a normal attack, not the obstacle avoidance
		Assert.Contains("障害物に近づく", log);
		Assert.Contains("通常攻撃", log);
		Assert.DoesNotContain("障害物", log);
	}
}
