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
		Do("tap ClickSingleButton", "wait 3", "tap ClickButton PuckButton0", "tap ClickStartButton", "wait 3", "tap ClickButton Button" + _area, "wait 5");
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

	[Fact]
	public void ASingleRunSetsUpAStageAgainstTheComputer()
	{
		Begin();
		Assert.Equal("Scene_Main", Screen);
		Assert.Equal(2, Engine.Objects().Count(o => o.activeInHierarchy && o.GetComponent<MainObjectEraser>() != null));
		// the start direction ends with your turn: your eraser waits for a flick
		Assert.Equal(0, Manager.GetNowTurn());
		Assert.True(Eraser(0).IsStandby());
		Assert.True(Manager.GetGameStartFlg());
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
		Console.WriteLine("angles " + Angle(shot, toPlayer) + " " + Angle(shot, toAnchor) + " " + shot + toPlayer + toAnchor);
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
		Console.WriteLine("AI " + Eraser(1).rigidbody.velocity + Manager.GetNowTurn() + string.Join("|", Player.NewLog().Where(l => !l.StartsWith("mEraser[i]"))));
		Assert.Contains(Player.NewLog(), l => l.StartsWith("威力 = "));
		Assert.NotEqual(Vector3.zero, Eraser(1).rigidbody.velocity);
	}
}
