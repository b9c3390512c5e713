// Stand-in for the Unity player: it loads the first scene (a GameObject holding Scene_Loading), builds the
// scene "Scene_Main" that Scene_Loading asks for (the game's root: a parent object with SceneManager below
// it and the skill cut-in, AdManager with its FelloAd, and a GoalCheck below the desk), runs frames and feeds a player's commands to the engine stand-in.
// It is the one file of stubs/ that names the game's classes: the first scene, and what the game's authored scenes and
// prefabs would hold (ArrayLength, Authored: array sizes, parts that start hidden, tags, the scripts a part carries,
// field values, the main game's desk objects and layouts, the challenge stages' layouts).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
	// Where PlayerPrefs are kept between starts (the Player's working folder).
	public const string PREFS_FILE = "player.prefs";

	static int mLogRead;

	// Loads the first scene and runs its first frame.
	public static void Boot(string _prefsFile)
	{
		PlayerPrefs.FilePath = _prefsFile;
		Engine.Reset();
		Engine.LevelLoader = LoadLevel;
		Engine.ArrayLength = ArrayLength;
		Engine.Authored = Authored;
		mLogRead = 0;
		GameObject first = new GameObject("Scene_Loading");
		first.AddComponent<Scene_Loading>();
		Engine.Frame();
	}

	// The scene "Scene_Main": what Unity would load from the scene file.
	static void LoadLevel(string _name)
	{
		foreach (GameObject obj in Engine.Objects().ToList())
		{
			if (obj.transform.parent == null) UnityEngine.Object.Destroy(obj);
		}
		if (_name != "Scene_Main")
		{
			Debug.Log("LoadLevel: no scene " + _name);
			return;
		}
		GameObject ad = new GameObject("AdManager");
		ad.SetActive(false);
		ad.AddComponent<AdManager>();
		new GameObject("FelloAd").AddComponent<FelloAd>().transform.parent = ad.transform;
		GameObject root = new GameObject("Root");
		root.SetActive(false);
		GameObject scene = new GameObject("SceneManager");
		scene.transform.parent = root.transform;
		scene.AddComponent<SceneManager>();
		// The skill cut-in that the play screens show: a band, a portrait and a ray effect.
		GameObject cutIn = new GameObject("SkillCutInManager");
		cutIn.transform.parent = root.transform;
		foreach (string part in new[] { "Back", "Chara" })	// shown only during a cut-in
		{
			GameObject sprite = new GameObject(part, typeof(tk2dSprite));
			sprite.transform.parent = cutIn.transform;
			sprite.SetActive(false);
		}
		new GameObject("RayEffect").AddComponent<ParticleSystem>().transform.parent = cutIn.transform;
		cutIn.AddComponent<SkillCutInManager>();
		ad.SetActive(true);
		root.SetActive(true);
		// What a falling eraser lands on below the desk (a contact partner for hit): a part of the floor.
		GameObject goal = new GameObject("GoalCheck");
		goal.tag = "GoalCheck";
		goal.transform.parent = new GameObject("Floor").transform;
		// The eraser prefab as authored: its tag, and the desk's friction (drag) that brings it to rest.
		GameObject eraser = (GameObject)Resources.Load("MainObjectEraser");
		eraser.tag = "CharaEraser";
		DeskFriction(eraser.rigidbody);
		// The desk objects as authored: a body that sways when its stage moves it, and a tag that gives its hit sound.
		string[] kinds = { "NormalObj", "PlasticObj", "WoodenObj", "MetalObj", "HeavyObj", "LightObj", "AluminumObj" };
		for (MainStageData.OBJECT_TYPE type = 0; type < MainStageData.OBJECT_TYPE.MAX_NUM; type++)
		{
			GameObject deskObject = (GameObject)Resources.Load("MainObject/" + type);
			deskObject.tag = kinds[(int)type % kinds.Length];
			deskObject.AddComponent<MainNormalObject>();
			deskObject.AddComponent<Rigidbody>();
			deskObject.AddComponent<BoxCollider>();
		}
		// The gacha screen as authored: its debug button's script sits beside the screen's own.
		((GameObject)Resources.Load("Scene_Gacha")).AddComponent<_GachaDebugScript>();
	}

	// The authored sizes of the prefabs' arrays where the stand-in's own rule does not meet them.
	static int ArrayLength(FieldInfo _field, GameObject _owner)
	{
		switch (_field.DeclaringType.Name + "." + _field.Name)
		{
		case "Scene_ChallengeSelect.mButtonAreaList":
		case "Scene_ChallengeSelect.mLock":
			return Challenge_Data.CHALLENGE_SET_NUM;
		case "ScrollManager.mAnchor":
			for (Transform t = _owner.transform; t != null; t = t.parent)
			{
				if (t.GetComponent<Scene_PuckSelect>() != null) return 9;	// the eraser select: a page a game title
				if (t.GetComponent<Scene_ChallengeSelect>() != null) return Challenge_Data.CHALLENGE_SET_NUM + 1;	// page 0, then one a lock (the last: the set to come)
			}
			return 2;	// the area and stage selects: two pages
		case "NextStageWarning.frameAnchor":
		case "NextStageWarning.frameEndPos":
		case "NextStageWarning.frameMovePos":
			return 2;
		case "Scene_PuckSelect.mScrollManager":
			return 1;
		case "Scene_PuckSelect.mPuckButton":	// filled in Start from the page prefab
		case "Scene_PuckSelect.mPuckLockObj":
		case "Scene_PuckSelect.mDifferentColorButton":
		case "Scene_PuckSelect.mDifferentColorLock":
			return -1;
		case "Scene_PuckSelect.mPlayerButton":
		case "Scene_PuckSelect.mPlayerIcon":
		case "Scene_PuckSelect.mTurnIcon":
			return 4;
		case "ScrollObjAnchor.mPuckButton":
		case "ScrollObjAnchor.mPuckLockObj":
		case "ScrollObjAnchor.mDifferentColorButton":
		case "ScrollObjAnchor.mDifferentColorLock":
			return 54;
		case "MiniGame_MiniGameManager.mStagePref":
		case "MiniGame_MiniGameManager.mPlayerPref":
			return MiniGame_Data.mMiniGameData.Length;
		case "Challenge_EraserRaceAI.mRouteAnchor":	// authored on the stage beside the rival
		case "Challenge_AllDelete.mTarget":	// the stage's targets, set with the stage
			return -1;
		case "Challenge_EnemyManager.mEnemy":	// one rival eraser (the turn waits for every rival at rest, so a second that fell would hold it for ever)
			return 1;
		case "Challenge_GalagaEnemy.mEnemy":	// a formation of three
			return 3;
		}
		return 0;
	}

	// The authored scene's placeholders that start hidden (shown by the code) or carry a script besides.
	static void Authored(FieldInfo _field, GameObject _obj)
	{
		switch (_field.DeclaringType.Name + "." + _field.Name)
		{
		case "Scene_Main.mSingleMenuObject":
		case "Scene_Main.mMultiMenuObject":
		case "Scene_Main.mSelectObjNumObject":
		case "Tk2dDialogManager.mDialog":
		case "Tk2dDialogManager.mTouchBlock":
		case "Scene_Help.mBackGround":
		case "Scene_Help.mReturnButton":
		case "HelpManager.mHelpList":
		case "LoadingManager.mLoadingObject":
		case "Scene_PuckSelect.mHelpObj":
		case "Scene_PuckSelect.mHelpBack":
		case "Scene_PuckSelect.mReleaseCheckObject":
		case "Scene_SingleAreaSelect.mHelpObj":
		case "Scene_SingleAreaSelect.mHelpBack":
		case "Scene_Main.mResultClearObject":
		case "Scene_Main.mResultFailedObject":
		case "Scene_Main.mResultEndlessClearObject":
		case "Scene_Main.mResultEndlessFailedObject":
		case "Scene_ChallengeSelect.mHelpObj":
		case "Scene_ChallengeSelect.mHelpBack":
		case "Scene_Challenge.mResultObject":
		case "Challenge_Result.mClearAnchor":
		case "Challenge_Result.mFailedAnchor":
		case "Challenge_Result.mOpenErasrDialogBack":
		case "Scene_Gacha.NewText":
		case "Scene_Gacha.retryButton":
		case "Scene_Gacha.backbrack":
		case "Scene_Gacha.arrowEffect":
		case "Scene_Gacha.rotArrowEffect":
		case "Scene_Gacha.capsuleOpenEffect":
		case "Scene_Gacha.backLightEffect":
		case "Scene_Gacha.pointMinusText":
		case "Scene_Gacha.helpWindow":
		case "Scene_Gacha.helpObj":
		case "Scene_Gacha.helpBack":
		case "AdvanceReservationsCodeManager.mDialogObj":
		case "AdvanceReservationsCodeManager.mTouchBack":
		case "Result_HomerunEraser.HomeRun":
		case "Result_HomerunEraser.ThreeBase":
		case "Result_HomerunEraser.TwoBase":
		case "Result_HomerunEraser.Hit":
		case "Result_HomerunEraser.Out":
		case "Result_HomerunEraser.DoublePlay":
			_obj.SetActive(false);
			break;
		case "Scene_Title.titleAnimation":	// the intro's timings in seconds (the logo shrinks from 3 times its size)
			foreach (var (name, value) in new[] { ("BACK_FADEIN_TIME", 0.8f), ("WHITE_FADEOUT_TIME", 0.4f), ("LOGO_SCALE_MAX", 3f),
				("LOGO_SCALE_TIME", 0.4f), ("WHITE_FADEIN_TIME", 0.4f), ("BG_MIN_ALPHA", 0.6f), ("BG_ANIME_TIME", 1f) })
				Set(_obj.GetComponent<TitleAnimation>(), name, value);
			break;
		case "ScrollObjAnchor.mDifferentColorButton":	// the eraser select tells a second-colour button by this name
			_obj.name = "DifferentColorButton1";
			break;
		case "ERASER_OBJECT_LIST.eraserObjectPrefab":	// every eraser comes in a second colour too, as the eraser select shows
			Set(_obj.GetComponent<EraserObject>(), "differentColorFlg", true);
			break;
		case "Main3DObjectManger.mStageManager":	// the main game's managers live in its scene, beside the stage they play on
			_obj.AddComponent<MainEraserManager>();
			_obj.AddComponent<ItemManager>();
			break;
		case "MainStageManager.mStage":	// each area's desk: a box whose top is just below the erasers (10 long, as FIELD_LENGTH)
			GameObject desk = new GameObject("Desk");
			desk.transform.parent = _obj.transform;
			desk.transform.localPosition = new Vector3(0f, -0.51f, 0f);
			desk.transform.localScale = new Vector3(6f, 1f, 10f);
			desk.AddComponent<BoxCollider>();
			desk.tag = "Field";
			break;
		case "MainStageManager.mStageData":	// each area's five layouts: two desk objects beside the erasers' line, the second sways along the desk
			MainStageData layouts = _obj.GetComponent<MainStageData>();
			int layout = 0, types = (int)MainStageData.OBJECT_TYPE.MAX_NUM;
			foreach (MainStageData.STAGE_DATE[] area in new[] { layouts.mStateData01, layouts.mStateData02, layouts.mStateData03 })
			{
				foreach (MainStageData.STAGE_DATE stageData in area)
				{
					stageData.mCreateObjData = new[] {
						new MainStageData.CREATE_OBJ_DATE { mType = (MainStageData.OBJECT_TYPE)(layout % types), mCreatePos = new Vector3(-1.5f, 0f, 0f) },
						new MainStageData.CREATE_OBJ_DATE { mType = (MainStageData.OBJECT_TYPE)((layout + types / 2) % types), mCreatePos = new Vector3(1.5f, 0f, 0f), mMoveDir = new Vector3(0f, 0f, 1f) } };
					layout++;
				}
			}
			break;
		case "Main_Stage.createAnchor2Player":	// the player at the near end of the desk, the other at the far end
			_obj.transform.localPosition = new Vector3(0f, 0f, _obj.name.EndsWith("0") ? -3f : 3f);
			break;
		case "Main_Stage.createAnchor3Player":	// round the desk: near, far left, far right
		case "Main_Stage.createAnchor4Player":	// round the desk: near left, near right, far right, far left
			int seat = _obj.name[_obj.name.Length - 1] - '0';
			Vector3[] seats = _field.Name == "createAnchor3Player"
				? new[] { new Vector3(0f, 0f, -3f), new Vector3(-2f, 0f, 3f), new Vector3(2f, 0f, 3f) }
				: new[] { new Vector3(-2f, 0f, -3f), new Vector3(2f, 0f, -3f), new Vector3(2f, 0f, 3f), new Vector3(-2f, 0f, 3f) };
			_obj.transform.localPosition = seats[seat];
			break;
		case "ItemManager.itemPrefab":	// an item, and it goes when it falls off
			_obj.tag = "Item";
			_obj.AddComponent<ItemObject>();
			break;
		case "ItemManager.lifeUpItemPrefab":
			_obj.tag = "ItemLifeUp";
			_obj.AddComponent<ItemObject>();
			break;
		case "Challenge_ItemManager.itemPrefab":
			_obj.tag = "Item";
			_obj.AddComponent<Challenge_ItemObject>();
			break;
		case "ItemManager.itemBoxPrefab":	// the box that gives an item, and goes when it falls off
			_obj.tag = "ItemBox";
			_obj.AddComponent<ItemBoxObject>();
			break;
		case "Scene_Main.mMainScreenObject":
			_obj.AddComponent<MainScreenManager>();
			break;
		case "Scene_Main.mMultiResultObject":
			_obj.SetActive(false);
			_obj.AddComponent<MultiResultManager>();
			break;
		case "PauseMenuManager.mMainStageManager":	// the pause menu saves the stage in play
			PauseMenuManager menu = _obj.transform.parent.GetComponent<PauseMenuManager>();
			_field.SetValue(menu, menu.transform.parent.GetComponent<Scene_Main>().mMain3DObjectManger.mStageManager);
			break;
		case "MainEraserManager.mTouchAreaObj":	// two players face each other: player 1 touches the lower half, player 2 the upper
			_obj.AddComponent<BoxCollider>();
			_obj.transform.position = new Vector3(320, _obj.name.EndsWith("0") ? 284 : 852, 0);
			_obj.transform.localScale = new Vector3(640, 568, 1);
			break;
		case "Scene_Challenge.mPauseObject":
			_obj.SetActive(false);
			_obj.AddComponent<Challenge_Pause>();
			break;
		case "Scene_Gacha.mHitCheck":	// the area over the prize that turns it, in the middle of the screen
			_obj.SetActive(false);
			_obj.AddComponent<BoxCollider>();
			_obj.transform.position = new Vector3(320, 568, 100);
			_obj.transform.localScale = new Vector3(640, 640, 100);
			break;
		case "Challenge_StageManager.mPlayerPref":	// its tag, and the desk's friction (drag) that brings it to rest
			_obj.tag = Scene_Challenge.TAG_PLAYER;
			DeskFriction(_obj.rigidbody);
			break;
		case "Challenge_Stage.mTarget":
			_obj.tag = Scene_Challenge.TAG_TARGET_OBJ;
			break;
		case "Challenge_EnemyManager.mEnemy":	// the rival at the desk's far end; the desk's friction brings it to rest
			_obj.tag = Scene_Challenge.TAG_ENEMY;
			_obj.transform.localPosition = new Vector3(0f, 0f, 3f);
			DeskFriction(_obj.rigidbody);
			break;
		case "Scene_Challenge.m3DCamera":
			// the camera looks down at the desk; the play's managers belong to the scene (each retry starts them afresh), the stage's below the camera on the desk
			_obj.transform.rotation = Quaternion.Euler(90, 0, 0);
			foreach (Type manager in new[] { typeof(Challenge_StageManager), typeof(Challenge_PlayerManager), typeof(Challenge_ItemManager), typeof(Challenge_EnemyManager) })
			{
				new GameObject(manager.Name, manager).transform.parent = _obj.transform.parent;
			}
			break;
		case "STAGE_LIST.mStagePref":	// each challenge's stage holds what its rule needs (one set: the entry is the challenge)
			Challenge_Stage stage = _obj.GetComponent<Challenge_Stage>();
			stage.mFallRot = new Vector3(30, 360, 30);	// a target tilted 30 degrees has fallen
			switch (Challenge_Data.mChallengeData[_obj.name[_obj.name.Length - 1] - '0'].mClearType)
			{
			case Define.ClearType05_DropOut:	// an item giver that the eraser strikes
				Part(_obj, "ItemGiver", typeof(Valkyrie_Item)).AddComponent<Rigidbody>();
				// the targets walk across the desk to an anchor, each both a walker and an invader, so that neither group is out before every target is
				Transform anchor = new GameObject("MoveAnchor").transform;
				anchor.parent = _obj.transform;
				anchor.localPosition = new Vector3(0f, 0f, 3f);
				List<Challenge_Valkyrie> walkers = new List<Challenge_Valkyrie>();
				List<Challenge_InvasionDefense> invaders = new List<Challenge_InvasionDefense>();
				foreach (Challenge_Object target in stage.mTarget)
				{
					walkers.Add(target.gameObject.AddComponent<Challenge_Valkyrie>());
					invaders.Add(target.gameObject.AddComponent<Challenge_InvasionDefense>());
					Set(invaders[invaders.Count - 1], "CHECK_ROT_RANGE", -1f);	// only a drop puts one out (upside down is not off the desk)
					DeskFriction(target.rigidbody);	// as the eraser has it: a walker slows and is aimed again
				}
				for (int i = 0; i < 4; i++)	// the next wave of four walkers (not targets), hidden until four are out
				{
					GameObject walker = Part(_obj, "Walker" + i, typeof(Challenge_Object));
					DeskFriction(walker.AddComponent<Rigidbody>());
					walkers.Insert(4 + i, walker.AddComponent<Challenge_Valkyrie>());
					walker.SetActive(false);
				}
				foreach (MonoBehaviour mover in walkers.Cast<MonoBehaviour>().Concat(invaders))
				{
					Set(mover, "MOVE_ANCHOR", anchor);
					Set(mover, "MOVE_SEED", 0.5f);
				}
				// the two groups' mains: each clears once all of its own are out and the eraser rests
				Challenge_Valkyrie valkyrie = Part(_obj, "Valkyrie", typeof(Challenge_Valkyrie)).GetComponent<Challenge_Valkyrie>();
				Set(valkyrie, "MAIN_PROCESSING", true);
				valkyrie.mObject = walkers.ToArray();
				Challenge_InvasionDefense defense = Part(_obj, "InvasionDefense", typeof(Challenge_InvasionDefense)).GetComponent<Challenge_InvasionDefense>();
				Set(defense, "MAIN_PROCESSING", true);
				defense.mObject = invaders.ToArray();
				// a ghost that patrols between two anchors on the desk and fails the shot at the eraser's touch
				GameObject ghost = Part(_obj, "Ghost", typeof(Challenge_EnemyAI));
				ghost.AddComponent<Challenge_PlayerNG>();
				ghost.AddComponent<Challenge_PacManEnemy>();
				ghost.AddComponent<Rigidbody>();
				ghost.AddComponent<BoxCollider>().isTrigger = true;
				Transform[] patrol = { new GameObject("GhostAnchor0").transform, new GameObject("GhostAnchor1").transform };
				for (int i = 0; i < patrol.Length; i++)
				{
					patrol[i].parent = _obj.transform;
					patrol[i].localPosition = new Vector3(i == 0 ? -2f : 2f, 0f, 1f);
				}
				ghost.transform.localPosition = patrol[0].localPosition;
				Challenge_EnemyAI ghostAI = ghost.GetComponent<Challenge_EnemyAI>();
				Set(ghostAI, "mMoveAnchor", patrol);
				Set(ghostAI, "MOVE_TYPE", 1);	// ANCHOR
				Set(ghostAI, "MOVE_SPEED", 2f);
				for (int i = 0; i < 3; i++)	// pellets on the ghost's path: the eraser picks them up with a sound
				{
					GameObject pellet = Part(_obj, "Pellet", typeof(Challenge_PacManFeed));
					pellet.AddComponent<BoxCollider>().isTrigger = true;
					pellet.transform.localPosition = new Vector3(i - 1f, 0f, 1f);
				}
				break;
			case Define.ClearType06_Soccer:	// the goal: a target resting in it scores
				Part(_obj, "Goal", typeof(Challenge_SoccerCheck)).AddComponent<BoxCollider>().isTrigger = true;
				Challenge_Cushion cushion = Part(_obj, "Cushion", typeof(BoxCollider)).AddComponent<Challenge_Cushion>();	// a cushion: what strikes it loses half its speed
				Set(cushion, "HIT_EFFECT", true);
				Set(cushion, "DECAY_POWER_HIT", 2f);
				GameObject booster = Part(_obj, "Booster", typeof(Challenge_Acceleration));	// a booster: the eraser in it is pushed on along the desk
				booster.AddComponent<BoxCollider>().isTrigger = true;
				Set(booster.GetComponent<Challenge_Acceleration>(), "ACCEL_SPEED", new Vector3(0f, 0f, -10f));
				GameObject pad = Part(_obj, "LaunchingPad", typeof(Challenge_LaunchingPad));	// a launching pad: 3 seconds after the start it shoots its ball out
				GameObject ball = pad.transform.Find("Object0").gameObject;
				ball.name = "PadBall";
				ball.SetActive(false);
				ball.AddComponent<Rigidbody>().drag = 2f;
				Set(pad.GetComponent<Challenge_LaunchingPad>(), "SHOT_DELAY", 3f);
				Set(pad.GetComponent<Challenge_LaunchingPad>(), "MOVE_POWER", new Vector3(0f, 0f, 5f));
				GameObject drain = Part(_obj, "Drain", typeof(Challenge_PinballFailed));	// a drain: the eraser that rests in it or comes back into it fails
				drain.AddComponent<BoxCollider>().isTrigger = true;
				GameObject drainReset = Part(_obj, "DrainReset", typeof(Challenge_PinballFailed));	// the zone that makes coming back into the drain safe again
				drainReset.AddComponent<BoxCollider>().isTrigger = true;
				Set(drainReset.GetComponent<Challenge_PinballFailed>(), "RESET_PROCESS", true);
				Set(drainReset.GetComponent<Challenge_PinballFailed>(), "mResetProcess", drain.GetComponent<Challenge_PinballFailed>());
				Set(Part(_obj, "Trampoline", typeof(BoxCollider)).AddComponent<Challenge_MappyTrampoline>(), "ANIMATION_TIME", 0.5f);	// a trampoline: what comes off it goes at 10
				Part(_obj, "MappyEnemy", typeof(Challenge_MappyEnemy)).AddComponent<Rigidbody>();	// a Mappy enemy (its script holds no behaviour)
				// a rival that shoots along its route, from route point to route point (it aims at the one after the point it rests in)
				GameObject rival = Part(_obj, "Rival", typeof(Rigidbody));
				Part(rival, "RivalModel", typeof(BoxCollider));
				rival.tag = Scene_Challenge.TAG_ENEMY;
				rival.transform.localPosition = new Vector3(2f, 0f, 2f);
				DeskFriction(rival.rigidbody);
				rival.AddComponent<Challenge_Enemy>();
				Challenge_EraserRaceAI ai = rival.AddComponent<Challenge_EraserRaceAI>();
				Set(ai, "START_WAIT_TIME", 2f);
				Set(ai, "WAIT_TIME", 1f);
				Vector3[] route = { new Vector3(2f, 0f, 2f), new Vector3(-2f, 0f, 2f), new Vector3(-2f, 0f, -2f), new Vector3(2f, 0f, -2f) };
				ai.mRouteAnchor = new Challenge_EraserRaceAnchor[route.Length];
				for (int i = 0; i < route.Length; i++)
				{
					ai.mRouteAnchor[i] = Part(_obj, "Route" + i, typeof(Challenge_EraserRaceAnchor)).GetComponent<Challenge_EraserRaceAnchor>();
					ai.mRouteAnchor[i].gameObject.AddComponent<BoxCollider>().isTrigger = true;
					ai.mRouteAnchor[i].transform.localPosition = route[i];
				}
				break;
			case Define.ClearType07_Switch:
				// the ship that carries the eraser while it waits: it sways side to side (1 either way), and the eraser shoots from it straight ahead only
				Challenge_Galaxip ship = Part(_obj, "Galaxip", typeof(Challenge_Galaxip)).GetComponent<Challenge_Galaxip>();
				ship.gameObject.AddComponent<Rigidbody>();
				foreach (var (name, value) in new (string, object)[] { ("GET_TO", true), ("MOVE_SPEED", new Vector3(1, 0, 0)), ("GET_TO_RANGE", new Vector3(1, 0, 0)) }) Set(ship, name, value);
				// an obstacle that crosses the desk ahead, 1 a second, and starts again from its place after 2
				GameObject obstacle = Part(_obj, "Obstacle", typeof(Challenge_Move));
				obstacle.AddComponent<Rigidbody>();
				obstacle.AddComponent<BoxCollider>();
				obstacle.transform.localPosition = new Vector3(-1, 0, 1.5f);
				foreach (var (name, value) in new (string, object)[] { ("MOVE_SPEED", new Vector3(1, 0, 0)), ("ROOP", true), ("ROOP_POS", new Vector3(2, 0, 0)) }) Set(obstacle.GetComponent<Challenge_Move>(), name, value);
				// a spinner, half a turn a second, set down up to 1 from its place each try
				GameObject spinner = Part(_obj, "Spinner", typeof(Challenge_Rot));
				spinner.AddComponent<Rigidbody>();
				spinner.AddComponent<BoxCollider>();
				spinner.transform.localPosition = new Vector3(0, 0, 3);
				spinner.GetComponent<Challenge_Rot>().ROT_SPEED = new Vector3(0, Mathf.PI, 0);
				Set(spinner.AddComponent<Challenge_PosRandom>(), "RANDOM_RANGE", new Vector2(1, 1));
				break;
			case Define.ClearType10_Kill:	// the targets creep towards the edge from the stage's start (for about 25 seconds), and must not fall
				foreach (Challenge_Object target in stage.mTarget)
				{
					target.rigidbody.velocity = new Vector3(0f, 0f, 0.3f);
					target.rigidbody.drag = 0.03f;
					Set(target, "DROP_NG_FLG", true);
				}
				Set(stage, "ENEMY_FLG", true);	// the rival shoots back after each shot
				Part(_obj, "Base", typeof(Challenge_EnemyNG)).AddComponent<BoxCollider>().isTrigger = true;	// a rival in the base fails the shot
				Part(_obj, "Hole", typeof(Challenge_ObjectNG)).AddComponent<BoxCollider>().isTrigger = true;	// a target in the hole fails the shot
				Part(_obj, "Pickup", typeof(Challenge_DigDugItem)).AddComponent<BoxCollider>().isTrigger = true;	// the eraser picks it up with a sound
				break;
			case Define.ClearType11_GetPoint:	// one scoring zone worth the quota
				stage.mGetPoint[0].gameObject.AddComponent<BoxCollider>().isTrigger = true;
				Set(stage.mGetPoint[0], "GET_POINT", 100);
				stage.CLEAR_POINT = 100;
				Set(stage, "HIGHEST_POINT", 100);
				// the waiting eraser turns to face the way a drag aims it, and eases back straight half a second after (it stands where the eraser starts)
				GameObject fighter = Part(_obj, "Galaga", typeof(Challenge_Galaga));
				Set(fighter.GetComponent<Challenge_Galaga>(), "RESET_ROT_SPEED", 5f);
				// the enemy formation at the far end: it steps side to side, and a member dives at the eraser's start (mPlayer) every 1 to 2 seconds
				GameObject formation = Part(_obj, "GalagaFormation", typeof(Challenge_GalagaEnemy));
				formation.AddComponent<Rigidbody>();
				formation.transform.localPosition = new Vector3(0, 0, 4);
				formation.transform.Find("mEnemy").parent = _obj.transform;	// the members beside it (they move by their own bodies, as it steps them)
				foreach (var (name, value) in new (string, object)[] { ("mPlayer", fighter.transform), ("HORIZONTAL_LENGTH", 1f), ("HORIZONTAL_MOVE_SPEED", 1f), ("HORIZONTAL_MOVE_INTERVAL", 1f),
					("ENEMY_MOVE_INTERVAL", 1f), ("ENEMY_ROT_SPEED", 0.1f), ("ENEMY_MOVE_SPEED", 2f), ("ENEMY_TURN_LENGTH", 1f) })
					Set(formation.GetComponent<Challenge_GalagaEnemy>(), name, value);
				break;
			case Define.ClearType13_Rot:	// the targets lie on their sides; upright is within 10 degrees
				foreach (Challenge_Object target in stage.mTarget) target.transform.rotation = Quaternion.Euler(90, 0, 0);
				Set(stage, "mCheckRot", new Vector3(10, 360, 10));
				Part(_obj, "Darkness", typeof(Challenge_Darkness));	// the stage is played in the dark: the main light goes off
				GameObject spot = Part(_obj, "SpotLight", typeof(Challenge_SpotLight));	// a spot light above the desk wanders over it (a new point at least 1 away, at speed 1)
				Challenge_SpotLight spotLight = spot.GetComponent<Challenge_SpotLight>();
				Set(spotLight, "STOP_RANGE", new Vector2(2, 3));
				Set(spotLight, "MOVE_SPEED", 1f);
				Set(spotLight, "RESET_LENGTH", 1f);
				spot.transform.Find("SpotLight0").localPosition = new Vector3(0, 5, 0);
				Set(Part(_obj, "PlayerScale", typeof(Challenge_PlayerScale)).GetComponent<Challenge_PlayerScale>(), "PLAYER_SCALE", 0.8f);	// a smaller eraser
				Set(Part(_obj, "Gravity", typeof(Gravity_Change)).GetComponent<Gravity_Change>(), "GRAVITY", new Vector3(0, -4.9f, 0));	// half the pull while the stage is on
				break;
			case Define.ClearType14_AllDelete:	// the targets fade at the eraser's touch and go; clear when all are gone and the eraser rests
				Challenge_AllDelete allDelete = Part(_obj, "AllDelete", typeof(Challenge_AllDelete)).GetComponent<Challenge_AllDelete>();
				allDelete.mTarget = stage.mTarget.Select(t => t.gameObject.AddComponent<Challenge_DeleteObj>()).ToArray();
				foreach (Challenge_Object target in stage.mTarget)
				{
					target.gameObject.AddComponent<Renderer>();	// each target is a sign: its text and the renderer that draws it
					target.gameObject.AddComponent<TextMesh>();
					target.GetComponent<BoxCollider>().isTrigger = true;
				}
				Part(_obj, "Door", typeof(Challenge_DruageDoor)).AddComponent<BoxCollider>().isTrigger = true;	// a door that sounds as the eraser passes
				break;
			case Define.ClearType16_Gather:	// the targets vanish at the eraser's touch
				foreach (Challenge_Object target in stage.mTarget)
				{
					Set(target, "HIT_INVISIBLE", true);
					target.GetComponent<BoxCollider>().isTrigger = true;
				}
				Part(_obj, "CameraFlattery", typeof(Challenge_CameraFlattery));	// the camera follows the eraser up and down the desk
				Part(_obj, "CharStartZoomIn", typeof(Challenge_CharStartZoomIn));	// the start's zoom on the eraser (its script is empty)
				break;
			case Define.ClearType15_BasketGather:	// the basket holds a target fast a second after it comes in; on a pad the eraser counts as stopped while it slides on
				GameObject basket = Part(_obj, "Basket", typeof(Challenge_BasketGather));
				basket.AddComponent<BoxCollider>().isTrigger = true;
				basket.AddComponent<Challenge_ObjectFix>();
				Part(_obj, "Pad", typeof(Challenge_DirectStop)).AddComponent<BoxCollider>().isTrigger = true;
				break;
			}
			break;
		case "Challenge_GalagaEnemy.mEnemy":	// a member of the formation, side by side: a body, and a trigger that sounds at the eraser's touch
			int member = _obj.name[_obj.name.Length - 1] - '0';
			_obj.name = "GalagaEnemy" + member;
			_obj.transform.localPosition = new Vector3(member - 1, 0, 0);
			_obj.AddComponent<Rigidbody>();
			_obj.AddComponent<BoxCollider>().isTrigger = true;
			_obj.AddComponent<Challenge_GalagaEnemySE>();
			break;
		case "Scene_MiniGame.mHomerunEraser":	// the home-run game carries the mini game's managers
			_obj.AddComponent<MiniGame_MiniGameManager>();
			_obj.AddComponent<MiniGame_PlayerManager>();
			break;
		case "Scene_MiniGame.mPauseObject":
			_obj.SetActive(false);
			_obj.AddComponent<MiniGame_Pause>();
			break;
		case "MiniGame_MiniGameManager.mStagePref":	// the home-run field: a trigger zone for each result number
			string[] zones = { "ThreeBase", "DoublePlay", "HomeRun", "Out", "TwoBase", "Hit" };
			for (int i = 0; i < zones.Length; i++)
			{
				GameObject zone = new GameObject(zones[i] + "Zone");
				zone.transform.parent = _obj.transform;
				zone.AddComponent<BoxCollider>().isTrigger = true;
				Set(zone.AddComponent<PointCheck_HomerunEraser>(), "POINT_NUM", i);
			}
			break;
		case "MiniGame_MiniGameManager.mPlayerPref":	// its tag, and the desk's friction (drag) that brings it to rest
			_obj.tag = Scene_MiniGame.TAG_PLAYER;
			DeskFriction(_obj.rigidbody);
			break;
		case "MiniGame_MiniGame.mCheckAnchor":	// the line a shot must pass
			_obj.transform.localPosition = new Vector3(0f, 0f, 2f);
			break;
		case "MiniGame_MiniGame.mResultObj":	// the field holds the home-run result
			_obj.SetActive(false);
			GameObject result = new GameObject("HomerunResult");
			result.transform.parent = _obj.transform.parent;
			_field.SetValue(_obj.transform.parent.GetComponent<MiniGame_MiniGame>(), result.AddComponent<Result_HomerunEraser>());
			break;
		}
	}

	// A part of an authored prefab: a child carrying that script.
	static GameObject Part(GameObject _parent, string _name, Type _script)
	{
		GameObject part = new GameObject(_name, _script);
		part.transform.parent = _parent.transform;
		return part;
	}

	// An authored value of a script's serialized field.
	static void Set(object _script, string _field, object _value)
	{
		_script.GetType().GetField(_field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(_script, _value);
	}

	// The desk's friction (drag) that brings a body on it to rest.
	static void DeskFriction(Rigidbody _body)
	{
		_body.drag = 2f;
		_body.angularDrag = 2f;
	}

	// Runs one command line; returns false on quit.
	public static bool Command(string _line)
	{
		string[] w = _line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
		case "quit":
			return false;
		case "wait":
			Engine.Run(w.Length > 1 ? F(w[1]) : 1.0f);
			break;
		case "tap":
			Tap(w[1], w.Length > 2 ? w[2] : null);
			Engine.Frame();
			break;
		case "key":
			Engine.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
			Engine.Frame();
			break;
		case "drag":
		case "drag2":
			Drag(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])), w[0] == "drag2" ? 2 : 1);
			break;
		case "turn":	// the pose a physics engine would leave the object in
			GameObject turned = Find(w[1]);
			if (turned == null) Debug.Log("turn: no object " + w[1]);
			else turned.transform.eulerAngles = new Vector3(F(w[2]), F(w[3]), F(w[4]));
			Engine.Frame();
			break;
		case "hit":
		case "leave":	// a contact that ends
			GameObject target = Find(w[1]);
			GameObject other = Find(w[2]);
			if (target == null || other == null) Debug.Log(w[0] + ": no object " + (target == null ? w[1] : w[2]));
			else if (w[0] == "leave") Engine.Leave(target, other, IsTrigger(target) || IsTrigger(other));
			else if (IsTrigger(target) || IsTrigger(other)) Engine.Trigger(target, other);	// a trigger's contact, as Unity sends it
			else Engine.Collide(target, other);
			Engine.Frame();
			break;
		case "answer":
			DialogManager.Instance.Answer(w[1] == "yes");
			Engine.Frame();
			break;
		case "type":
			GameObject field = Find(w[1]);
			if (field == null || field.GetComponent<UnityEngine.UI.Text>() == null) Debug.Log("type: no text field " + w[1]);
			else field.GetComponent<UnityEngine.UI.Text>().text = w.Length > 2 ? w[2] : "";
			Engine.Frame();
			break;
		default:
			Debug.Log("unknown command: " + w[0] + " (tap, key, drag, drag2, hit, leave, turn, answer, type, wait, quit)");
			break;
		}
		return true;
	}

	static bool IsTrigger(GameObject _obj)
	{
		Collider c = _obj.GetComponent<Collider>();
		return c != null && c.isTrigger;
	}

	static float F(string _s)
	{
		return float.Parse(_s, CultureInfo.InvariantCulture);
	}

	// A button press: a touch down and up in the middle of the screen, then the message goes to the
	// named active object, or to every active object that has it.
	public static void Tap(string _message, string _object)
	{
		Engine.TouchDown(0, new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2));
		Engine.Frame();
		Engine.TouchUp(0);
		if (_object != null)
		{
			GameObject obj = Find(_object);
			if (obj == null) Debug.Log("tap: no active object " + _object);
			else obj.SendMessage(_message);
			return;
		}
		const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		List<GameObject> targets = Engine.Objects().Where(o => o.activeInHierarchy
			&& o.GetComponents<MonoBehaviour>().Any(c => c != null && c.enabled && c.GetType().GetMethod(_message, FLAGS) != null)).ToList();
		if (targets.Count == 0) Debug.Log("tap: nothing active has " + _message);
		foreach (GameObject obj in targets) if (obj.activeInHierarchy) obj.SendMessage(_message);	// not one an earlier receiver hid
	}

	// A drag in screen pixels over a third of a second, with one finger or two side by side (40 pixels apart).
	public static void Drag(Vector2 _from, Vector2 _to, int _fingers = 1)
	{
		Vector2 apart = new Vector2(40, 0);
		for (int f = 0; f < _fingers; f++) Engine.TouchDown(f, _from + apart * f);
		Engine.Frame();
		for (int i = 1; i <= 20; i++)
		{
			for (int f = 0; f < _fingers; f++) Engine.TouchMove(f, _from + (_to - _from) * (i / 20.0f) + apart * f);
			Engine.Frame();
		}
		for (int f = _fingers - 1; f >= 0; f--) Engine.TouchUp(f);
		Engine.Frame();
	}

	// The active object of that name.
	// "NAME#N": the N-th active object of that name (N from 1), e.g. the second of two clones.
	public static GameObject Find(string _name)
	{
		int n = _name.LastIndexOf('#'), nth;
		if (n <= 0 || !int.TryParse(_name.Substring(n + 1), out nth)) nth = 1;
		else _name = _name.Substring(0, n);
		return Engine.Objects().Where(o => o.activeInHierarchy && o.name == _name).Skip(nth - 1).FirstOrDefault();
	}

	// The scenes that SceneManager holds and shows now.
	public static string Screen()
	{
		SceneManager manager = UnityEngine.Object.FindObjectOfType<SceneManager>();
		if (manager == null) return "(none)";
		List<string> shown = new List<string>();
		foreach (Transform child in manager.transform)
		{
			if (child.gameObject.activeSelf && child.name.StartsWith("Scene_")) shown.Add(child.name.Replace("(Clone)", ""));
		}
		string fade = manager.GetFadeFlg() ? " (fading)" : "";
		return (shown.Count == 0 ? "(none)" : string.Join(", ", shown)) + fade;
	}

	// What the game logged since the last call.
	public static List<string> NewLog()
	{
		List<string> lines = Engine.Log.Skip(mLogRead).ToList();
		mLogRead = Engine.Log.Count;
		return lines;
	}

	static void Main(string[] _args)
	{
		Engine.Echo = true;
		Boot(PREFS_FILE);
		Console.WriteLine("screen: " + Screen());
		NewLog();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			bool go;
			try
			{
				go = Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
				go = true;
			}
			if (!go) break;
			NewLog();
			Console.WriteLine("screen: " + Screen());
		}
		PlayerPrefs.Save();
	}
}
