/*
 * Drives the game through the harness's Do script steps (tap, drag, wait, key, hit) and reads the
 * outcome from the live MainEraserManager and ItemManager singletons, from PlayerPrefs and from
 * the engine log. StartMulti and StartSingle each walk from the title into a running match and
 * fail the test if any step logs an exception, so every test begins on a known turn and stage.
 * Flick reads GetNowTurn before it acts, so the turn order decides which half of the screen is
 * touched. The save tests rely on the state built by their own earlier steps, so those steps can't
 * be reordered freely.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The 2 to 4 player endless match, the pause menu with save and continue, the screenshot and the
// main game's debug buttons.
public class MultiTests : Play
{
	/// <summary>
	/// Read through the singleton on every access rather than stored, so a test that reloads the
	/// scene with retry or continue never keeps a reference taken before the reload.
	/// </summary>
	static MainEraserManager Erasers
	{
		get { return SingletonCustom<MainEraserManager>.Instance; }
	}

	static GameObject Scene(string _name)
	{
		// First throws when no object has the name, so a menu that was never built fails the test
		// instead of reading as inactive.
		return Engine.Objects().First(o => o.name == _name);
	}

	// Title -> multiplayer -> player count -> start (unpicked players get eraser 0) -> stage 1 -> play.
	void StartMulti(int _players)
	{
		// Only exception lines are checked here; each caller asserts the scene it expects.
		Assert.DoesNotContain(Do("tap ClickMultiButton", "wait 3", "tap Click" + _players + "PlayerButton SelectPlayerNumObjectPref0(Clone)", "wait 1",
			"tap ClickStartButton", "wait 3", "tap ClickButton Button1", "wait 6"), l => l.StartsWith("Exception"));
	}

	// Title -> single -> eraser 3 -> area 1 -> play.
	void StartSingle()
	{
		// Eraser 3 is unlocked before the select screen is reached, so the PuckButton3 tap picks
		// it; later checks compare GetUsePuckNo with 3.
		GameSaveData.OpenEraser(3, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
		Assert.DoesNotContain(Do("tap ClickSingleButton", "wait 3", "tap ClickButton PuckButton3", "tap ClickStartButton", "wait 3",
			"tap ClickButton Button0", "wait 7"), l => l.StartsWith("Exception"));
	}

	// A flick of the player whose turn it is; two players hold the device from both ends, so player 1
	// drags in the lower half and player 2 in the upper one (_wrongHalf: the other).
	void Flick(bool _wrongHalf = false)
	{
		// The turn test is compared with _wrongHalf, so turn 0 with false drags in the lower half,
		// turn 0 with true in the upper half, and turn 1 reverses both.
		bool lower = (Erasers.GetNowTurn() == 0) != _wrongHalf;
		Do(lower ? "drag 320 400 320 200" : "drag 320 800 320 1000");
	}

	[Fact]
	public void TwoPlayersTakeTurnsAndATouchOutsideYourHalfIsIgnored()
	{
		StartMulti(2);
		Assert.Equal("Scene_Main", Screen);
		Assert.Equal(2, Erasers.GetPlayerNum());
		int first = Erasers.GetNowTurn();

		// A touch in the other player's half must leave the turn player's eraser standing by.
		Flick(true);
		Assert.True(Erasers.IsEraserStandBy(first));

		Flick();
		// Straight after a valid flick, with no wait, the eraser reports IsStopCheck and has a
		// non-zero velocity.
		Assert.True(Erasers.GetEraser(first).IsStopCheck());
		Assert.NotEqual(Vector3.zero, Erasers.GetEraser(first).rigidbody.velocity);
		Do("wait 6");
		// With two players the next turn is 1 - first: 0 gives 1 and 1 gives 0.
		Assert.Equal(1 - first, Erasers.GetNowTurn());
		Assert.True(Erasers.IsEraserStandBy(1 - first));
	}

	[Fact]
	public void PicksGoInPlayerOrderAndEachPlaysTheirOwnEraser()
	{
		// Erasers 1 to 3 are unlocked so that all three picks are accepted.
		for (int i = 1; i <= 3; i++) GameSaveData.OpenEraser(i, GameSaveData.ERASER_COLOR_TYPE.NORMAL);
		Do("tap ClickMultiButton", "wait 3", "tap Click3PlayerButton SelectPlayerNumObjectPref0(Clone)", "wait 1",
			"tap Click3pButton", "tap ClickButton PuckButton3", "tap ClickButton PuckButton2", "tap ClickButton PuckButton1");
		// The picks were tapped as 3, 2, 1, so player slots 0, 1 and 2 hold 3, 2 and 1: a pick
		// goes to the player whose turn it is, not to a slot chosen by eraser number.
		Assert.Equal(new[] { 3, 2, 1 }, Enumerable.Range(0, 3).Select(PuckStatusManager.GetMultiUseEraserNo));

		Do("tap ClickStartButton", "wait 3", "tap ClickButton Button2", "wait 6");
		Assert.Equal(3, Erasers.GetPlayerNum());
		// Three distinct positions show that each player's eraser was placed on its own.
		Assert.Equal(3, Enumerable.Range(0, 3).Select(i => Erasers.GetEraser(i).transform.position).Distinct().Count());
		// Stage Button2 was tapped, so the stored stage number is 2.
		Assert.Equal(2, PlayerPrefs.GetInt("PREF_MULTI_STAGE_SELECT_NO"));
		// player 3's turn effect is blue
		Assert.Equal(new Color(0f, 33f / 255f, 1f), Erasers.GetEraser(2).GetComponentsInChildren<ParticleSystem>().First(p => p.name == "TurnEffect0").startColor);
		int first = Erasers.GetNowTurn();
		Flick();
		Do("wait 6");
		// The turn advances modulo the player count: a first turn of 2 gives (2 + 1) % 3 = 0.
		Assert.Equal((first + 1) % 3, Erasers.GetNowTurn());
	}

	[Fact]
	public void TheLastPlayerWithStockWinsAndTheResultOffersARetry()
	{
		StartMulti(2);
		// Each flicks in turn; player 1 falls off the desk whenever player 2 flicks, until the stock is gone.
		for (int round = 0; round < 12 && !Erasers.GetGameEndFlg(); round++)
		{
			// Read before the flick, because the turn changes during the wait that follows.
			bool second = Erasers.GetNowTurn() == 1;
			Flick();
			// The plain clone name reaches the first eraser, while the item test adds #2 to reach
			// the second one, so this puts player 1's eraser into the goal check.
			if (second) Do("hit MainObjectEraser(Clone) GoalCheck");
			Do("wait 6");
		}
		// Twelve rounds bound the loop, so a match whose stock never runs out fails here instead
		// of looping forever.
		Assert.True(Erasers.GetGameEndFlg());
		Assert.Equal(MainEraserManager.PLAYER_TYPE.PLAYER_2, Erasers.GetWinPlayer());

		Do("wait 4");
		// The winner is also written to the engine log once the result delay has passed.
		Assert.Contains("winPlayer : PLAYER_2", Engine.Log);
		Assert.True(Scene("MultiResultObject0").activeSelf);
		// Escape closes the menu that was opened from the result screen.
		Do("tap ClickMenuButton", "key Escape");
		Assert.False(Scene("MultiMenuObject0").activeSelf);

		Do("tap ClickRetryButton", "wait 9");
		Assert.Equal("Scene_Main", Screen);
		// Retry rebuilds the match, so the end flag and the winner are back at their starting
		// values.
		Assert.False(Erasers.GetGameEndFlg());
		Assert.Equal(MainEraserManager.PLAYER_TYPE.NONE, Erasers.GetWinPlayer());
	}

	[Fact]
	public void AnItemBoxGivesAnItemAndGoesWhenItFallsOff()
	{
		StartMulti(2);
		Flick();
		Do("wait 6");
		// An item box is on the desk after the first turn.
		Assert.NotNull(Player.Find("itemBoxPrefab0(Clone)"));
		int now = Erasers.GetNowTurn();
		Flick();
		// The second player's eraser is addressed by its name plus #2, and the hit lands the turn
		// player's eraser on the box.
		Do("hit " + Erasers.GetEraser(now).name + (now == 1 ? "#2" : "") + " itemBoxPrefab0(Clone)");
		Assert.True(SingletonCustom<ItemManager>.Instance.IsItemActiveFlg(now));

		// Pushing the box into the goal check removes it.
		Do("hit itemBoxPrefab0(Clone) GoalCheck");
		Assert.Null(Player.Find("itemBoxPrefab0(Clone)"));
		// a new box comes after four more turns
		for (int i = 0; i < 4; i++)
		{
			Assert.Null(Player.Find("itemBoxPrefab0(Clone)"));
			Flick();
			Do("wait 6");
		}
		Assert.NotNull(Player.Find("itemBoxPrefab0(Clone)"));
	}

	[Fact]
	public void ThePauseMenuHoldsTheGameAndLeadsOn()
	{
		StartMulti(2);
		int first = Erasers.GetNowTurn();
		// Escape pauses the game, and a flick made while paused must leave the eraser standing by.
		Do("key Escape");
		Assert.True(Scene("MultiMenuObject0").activeSelf);
		Flick();
		Assert.True(Erasers.IsEraserStandBy(first));

		Do("tap ClickResumeButton");
		Assert.False(Scene("MultiMenuObject0").activeSelf);
		Flick();
		Assert.True(Erasers.GetEraser(first).IsStopCheck());

		// Retry from the pause menu reloads the main scene with the turn player ready.
		Do("key Escape", "tap ClickMultiRetryButton", "wait 9");
		Assert.Equal("Scene_Main", Screen);
		Assert.True(Erasers.IsEraserStandBy(Erasers.GetNowTurn()));

		Do("key Escape", "tap ClickStageSelectButton", "wait 3");
		Assert.Equal("Scene_MultiStageSelect", Screen);
		// Stage 1 is started again so that the pause menu can also lead to the eraser select.
		Do("tap ClickButton Button1", "wait 6", "key Escape", "tap ClickEraserSelectButton", "wait 3");
		Assert.Equal("Scene_PuckSelect", Screen);
	}

	[Fact]
	public void ASavedRunContinuesFromTheTitle()
	{
		StartSingle();
		// The long wait lets the single flick settle before the positions are taken.
		Do("drag 320 400 320 200", "wait 12");
		Assert.True(Erasers.IsEraserStandBy(0));
		Vector3[] at = { Erasers.GetEraser(0).transform.localPosition, Erasers.GetEraser(1).transform.localPosition };
		Assert.NotEqual(at[0], at[1]);

		// A life-up (stock 2 -> 3) and a skill item for each.
		Erasers.AddEraserStock(MainEraserManager.PLAYER_TYPE.PLAYER_1, 1);
		// DebugSkillButton grants the item that the restore check expects later; saving writes
		// CONTINUE_FLG and the SAVE_ keys.
		Do("tap DebugSkillButton", "key Escape", "tap ClickSaveButton");
		Assert.Equal(1, PlayerPrefs.GetInt("CONTINUE_FLG"));
		// 3 is the stock after the added life.
		Assert.Equal(3, PlayerPrefs.GetInt("SAVE_ERASER_STOCK0"));
		// SAVE_ERASER_TYPE holds the eraser number that StartSingle picked.
		Assert.Equal(3, PlayerPrefs.GetInt("SAVE_ERASER_TYPE"));
		Assert.Equal("StateStandby", PlayerPrefs.GetString("SAVE_ERASER_STATE0"));
		Assert.True(Scene("SingleMenuObject0").transform.Find("SaveAnchor0").gameObject.activeSelf);

		// Save & quit, then the eraser select of a multiplayer game picks eraser 0 meanwhile.
		Do("tap ClickOKButton", "wait 3", "tap ClickMultiButton", "wait 3", "tap ClickReturnButton", "wait 3");
		// Entering the multiplayer select left 0 as the current pick, so the continue has to bring
		// back 3 from the save and not from this value.
		Assert.Equal(0, PuckStatusManager.GetUsePuckNo());
		Do("tap ClickSingleButton");
		// With a save present, the single button shows the continue prompt on the title.
		Assert.True(Player.Find("ContinueAnchor0") != null);
		Do("tap ClickYesButton", "wait 7");

		Assert.Equal("Scene_Main", Screen);
		Assert.Equal(3, PuckStatusManager.GetUsePuckNo());
		Assert.Equal(0, Erasers.GetNowTurn());
		Assert.True(Erasers.IsEraserStandBy(0));
		Assert.Equal(at[0], Erasers.GetEraser(0).transform.localPosition);
		Assert.Equal(at[1], Erasers.GetEraser(1).transform.localPosition);
		Assert.True(SingletonCustom<ItemManager>.Instance.IsItemActiveFlg(0));
		// Continuing clears the flag.
		Assert.Equal(0, PlayerPrefs.GetInt("CONTINUE_FLG"));
		// The key is removed so the next save has to write it again, and reading 3 once more shows
		// that the restored stock is saved.
		PlayerPrefs.DeleteKey("SAVE_ERASER_STOCK0");
		Do("key Escape", "tap ClickSaveButton");
		Assert.Equal(3, PlayerPrefs.GetInt("SAVE_ERASER_STOCK0"));
	}

	[Fact]
	public void SaveIsRefusedWhileYourEraserMoves()
	{
		StartSingle();
		// Save is tapped while the eraser is still moving after the drag; even after OK the game
		// stays in the main scene and no continue flag is set.
		Do("drag 320 400 320 200", "key Escape", "tap ClickSaveButton", "tap ClickOKButton", "wait 3");
		Assert.Equal(0, PlayerPrefs.GetInt("CONTINUE_FLG"));
		Assert.Equal("Scene_Main", Screen);
	}

	[Fact]
	public void TheScreenshotIsSharedAndTheGameGoesOn()
	{
		StartMulti(2);
		var log = Do("tap ClickScreenShotButton", "wait 1");
		Assert.Contains(log, l => l.StartsWith("[Share] AndroidSocialGate.StartShareIntent"));
		// After sharing, the game pause level is clear, so the flick that follows still moves the
		// eraser.
		Assert.False(StateBaseClass.CheckPauseFlg(StateBaseClass.PAUSE_LEVEL.GAME));
		int first = Erasers.GetNowTurn();
		Flick();
		Assert.True(Erasers.GetEraser(first).IsStopCheck());
	}

	[Fact]
	public void TheDebugButtonsWinAndJumpStages()
	{
		StartSingle();
		Do("tap DebugAdd5AreaButton", "wait 10");
		Assert.Equal(4, GameSaveData.LoadEndlessNowData());
		Do("tap DebugNextAreaButton", "wait 10");
		Assert.Equal(5, GameSaveData.LoadEndlessNowData());
		Do("tap DebugAdd10AreaButton", "wait 10");
		Assert.Equal(15, GameSaveData.LoadEndlessNowData());

		Do("tap DebugSkillButton");
		Assert.True(SingletonCustom<ItemManager>.Instance.IsItemActiveFlg(0));
	}

	[Fact]
	public void TheMultiplayerDebugSkillButtonGivesEachPlayerAnItem()
	{
		StartMulti(3);
		Assert.DoesNotContain(Do("tap DebugSkillButton"), l => l.StartsWith("Exception"));
		// Every player index from 0 to 2 has an active item.
		Assert.True(Enumerable.Range(0, 3).All(SingletonCustom<ItemManager>.Instance.IsItemActiveFlg));
	}
}
