/*
 * Chooses one shot per call for an enemy eraser on a desk and applies it as the enemy rigidbody's
 * velocity and angular velocity. EnemyAction walks invisible probe objects from the enemy toward
 * the player and casts short downward rays; a ray that hits nothing marks a hole or the desk edge.
 * The first pick is NORMAL_ATTTACK or, when a hole lies on the way, HOLE_AVOID with a bridge
 * target. Five checks then run in a fixed order, and each may replace the action type, direction
 * or power left by earlier ones. The chosen attack method turns these into mMoveVector and
 * mRotPower. CalcManager.mCalcVector3 and mCalcFloat serve as shared scratch values that every
 * method here overwrites.
 */
using UnityEngine;


/// <summary>
/// 敵AI
/// </summary>
public class EnemyArtificialIntelligence : MonoBehaviour
{
	// 敵の基本情報
	private GameObject mEnemy;			// 自身
	private GameObject mPlayer;			// 標的
	private float mPlayerLength;		// プレイヤーとの距離

	/// <summary>
	/// Two probe objects created in Start as children of this object. Most methods move them to
	/// test floor positions and leave them wherever the last test stopped, so no method may rely on
	/// their position after calling another method.
	/// </summary>
	GameObject[] mAiObject = new GameObject[2];	// AI演算オブジェクト
	RaycastHit mAiCheckHit;					// AI演算用レイキャストヒット情報
	/// <summary>
	/// Four markers placed by NormalAttack at the probe points beside the player that had no floor.
	/// Each call destroys the previous four before placing new ones.
	/// </summary>
	GameObject[] mHoleMarker = new GameObject[4];	// プレイヤー穴確認座標の目印
	
	private enum ACTION_TYPE					// 行動の種類
	{
		NORMAL_ATTTACK,		// 通常攻撃
		ROT_ATTTACK,		// 回転攻撃
		HOLE_AVOID,			// 穴を避ける
		CENTER_AVOID,		// 中央を避ける
		OBSTACLE_AVOID,		// 障害物を避ける
	}
	private ACTION_TYPE mActionType;			// 行動の種類
	private Vector3		mMoveDir;				// 移動方向
	private float		mMovePower;				// 移動力
	private Vector3		mMoveVector;			// 速度

	private Vector3		mRotPower;				// 回転力

	/// <summary>
	/// A target counts as close at 0.5 or less; CheckNearPlayer and NormalAttack both use this
	/// threshold.
	/// </summary>
	private float		CHECK_SHORT_DISTANCE = 0.5f;	// 近距離確定確認距離
	/// <summary>
	/// Step size for every probe walk, so a walk of 3 units takes 60 steps. RoadDetection and
	/// ObstacleAvoid also reuse it as a width counter and as an angle in degrees.
	/// </summary>
	private float		CHECK_PRECISION		= 0.05f;	// 精度

	/// <summary>
	/// Width of the strip RoadDetection scans across the travel direction. Only one of x or z is
	/// nonzero, and it counts down as the scan advances.
	/// </summary>
	private Vector3		mLoadCheckRange;				// 道を確認する距離

	private enum DIR_TYPE						// 方向の種類
	{
		VERTICAL,			// 縦方向
		HORIZONTAL,			// 横方向
	}
	/// <summary>
	/// HORIZONTAL is chosen when the move direction is mostly along x, and RoadDetection then scans
	/// along z; VERTICAL scans along x.
	/// </summary>
	private DIR_TYPE	mBridgeType;				// 橋状況の種類

	private Vector3		mHolePos;					// 穴の位置
	private bool		mRoadDetectionFlg;			// 道を検知したか
	private bool		mRetryCheckFlg;				// 再試行確認フラグ
	/// <summary>
	/// Pass counter for the hole retry loop in EnemyAction and the two-sided try loop in
	/// ObstacleAvoid.
	/// </summary>
	private int			mLoopCnt;					// ループ回数

	// 強さ調整
	private float		MAX_SPEED;					// 最大威力
	private float		MIN_SPEED;					// 最小威力
	private float		SPEED_ADJUST = 3.0f;		// 威力調整値
	/// <summary>
	/// π/72 radians is 2.5 degrees, the widest random turn of a normal or rotation shot; the
	/// hole-based nudge uses a quarter of it, 0.625 degrees.
	/// </summary>
	private float		TARGET_DIR_TILT = Mathf.PI / 72f;		// 攻撃時の射線をずらす最大値
	private float		ROT_POWER;					// 回転力
	private float		ROT_ADJUST = 1.0f;			// 回転調整値

	/// <summary>
	/// プレイヤーの机における相対位置
	/// </summary>
	private int					mPlayerPositionType;
	/// <summary>
	/// Bit flags OR-ed into mPlayerPositionType, one for each of the four points NormalAttack
	/// probes around the player, so several sides can be set at once.
	/// </summary>
	private enum PLAYER_POSITION_TYPE			// プレイヤーの位置の種類
	{
		SAFETY		= 0,		// 基本
		BACK_HOLE	= 1 << 0,	// 後ろに穴がある
		RIGHT_HOLE	= 1 << 1,	// 右に穴がある
		FRONT_HOLE	= 1 << 2,	// 前に穴がある
		LEFT_HOLE	= 1 << 3,	// 左に穴がある
	}
	/// <summary>
	/// An edge counts as near in EraserRotation when it is closer than this, or closer than 20% of
	/// the desk size on that axis.
	/// </summary>
	private float		DESK_SIDE_RANGE		= 2.0f;		// 机際範囲

	/// <summary>
	/// 有効な行動種類
	/// </summary>
	private int					mEffectiveActionType;
	/// <summary>
	/// Bit mask read by CheckNearPlayer; ROT_ATTTACK must be set in mEffectiveActionType before a
	/// close player can trigger the rotation attack.
	/// </summary>
	private enum EFFECTIVE_ACTION_TYPE			// 行動種類
	{
		NOTHING			= 0,		// 何もしない
		ROT_ATTTACK		= 1 << 0,	// 回転攻撃
	}


	/// <summary>
	/// 消しゴムと机の位置関係
	/// </summary>
	private ERASER_TO_DESK_POS	mEnemyGetOnDeskData;
	/// <summary>
	/// Rough distances from the enemy to each desk edge along the world axes, as measured by
	/// DeskSideLength. mDeskLength.x is left plus right, and mDeskLength.z is top plus bottom.
	/// </summary>
	private struct ERASER_TO_DESK_POS
	{
		public float mDeskSideLengthLeft;	// 机左側端までの大まかな距離
		public float mDeskSideLengthRight;	// 机右側端までの大まかな距離
		public float mDeskSideLengthTop;	// 机奥端までの大まかな距離
		public float mDeskSideLengthBottom;	// 机手前端までの大まかな距離

		public Vector3 mDeskLength;			// 大まかな机の大きさ
	}

	// 障害物回避
	private int			mObstaclePercent;			// 障害物に関わる確率

	/// <summary>
	/// Thresholds compared with one roll of 0 to 99 in CheckTravelingDirectionObject; see the trace
	/// there for how the three ranges overlap.
	/// </summary>
	private int			NEGLECT_OBSTACLE_PERCENT	= 60;	// 障害物を無視する確率
	private int			AVOID_OBSTACLE_PERCENT		= 80;	// 障害物を避ける確率
	private int			LEAVE_OBSTACLE_PERCENT		= 70;	// 障害物から離れる確率
	private float		OBSTACLE_NEED_LENGTH		= 1.0f;	// 障害物回避をしない距離

	private GameObject	mObstacleObj;			// 障害物オブジェクト
	private int			NOT_ROT_PERCENT = 10;	// 回転を無くす

	/// <summary>
	/// Direction of every floor probe; the probes pass 2.0 as the ray length.
	/// </summary>
	private Vector3		DOWN_CHECK			= Vector3.down * 3;		// 床確認方向

	private enum ENEMY_POSITION_TYPE			// AIの位置の種類
	{
		TOP,
		BOTTOM,
		LEFT,
		RIGHT,
	}
	/// <summary>
	/// The side ObstacleAvoid tries first. It fixes the sign of the 0.05-degree sweep and the side
	/// the landing point is shifted to.
	/// </summary>
	private ENEMY_POSITION_TYPE		mEnemyPositionType;		// AIの位置

	/// <summary>
	/// Iteration counters that cap the probe loops at 10000 steps each (500 units at 0.05 per
	/// step). They are cleared only at the start of EnemyAction, and DeskSideLength clears index 2,
	/// so one cap covers every loop that shares an index during a decision.
	/// </summary>
	private int[] mLoopTest = new int[50];

	/// <summary>
	/// 開始の処理
	/// </summary>
	private void Start()
	{
		// The probes are children of this object, so Translate on them moves along their own axes,
		// which follow this object's rotation, while `+=` on position moves in world space.
		for (int i = 0; i < mAiObject.Length; ++i)
		{
			mAiObject[i] = new GameObject();
			mAiObject[i].transform.parent = transform;
			mAiObject[i].name = "AiObject" + i;
		}
		// Defaults matching a speed of 150: about 8.82 and 3.0. EnemyAction replaces both on every
		// call.
		MAX_SPEED = 150f / 17;
		MIN_SPEED = 150f / 50;
	}

	/// <summary>
	/// 行動設定
	/// </summary>
	public void EnemyAction( GameObject _enemy, GameObject _player, float _speed, float _rot,bool _useSkill)
	{
		// The enemy and player are passed in on each call and not kept from earlier calls; the
		// rotation strength is passed in as well and caps the spin set by EraserRotation.
		mEnemy		= _enemy;
		ROT_POWER	= _rot;
		mPlayer		= _player;


		// Clears the loop caps so each decision gets a full 10000 steps per counter.
		for (int i = 0; i < mLoopTest.Length; ++i)
		{
			mLoopTest[i] = 0;
		}

		// 行動の種類を初期化
		mActionType = ACTION_TYPE.NORMAL_ATTTACK;
		// For example, a speed of 170 gives MAX_SPEED 10 and MIN_SPEED 3.4. A normal attack with
		// nothing else changing it uses the full MAX_SPEED.
		MAX_SPEED	= _speed / 17;
		MIN_SPEED	= _speed / 50;
		mMovePower = MAX_SPEED;

		// 移動方向を決める
		mMoveDir = Vector3.Normalize(mPlayer.transform.position - mEnemy.transform.position);

		// プレイヤーとの距離
		mPlayerLength = CalcManager.Length(mEnemy.transform.position, mPlayer.transform.position);

		// 移動の演算位置をエネミーの現在位置に合わせる
		mAiObject[0].transform.position = mEnemy.transform.position;

		// AI演算を行いながら机の奥まで進める
		while (CalcManager.Length(mEnemy.transform.position, mAiObject[0].transform.position)
				< mPlayerLength)
		{
			// The scan below steps mAiObject[0] 0.05 toward the player until it is as far from the
			// enemy as the player is. The first point with no floor beneath it switches to hole
			// avoidance and ends the scan.
			mLoopTest[8] += 1;
			if (mLoopTest[8] >= 10000)
			{
				Debug.Log("ループ事故");
				break;
			}
			// 穴があるかを確認
			if (!Physics.Raycast(mAiObject[0].transform.position, DOWN_CHECK, out mAiCheckHit, 2.0f))
			{
				// The hole point is kept so that RoadDetection can scan sideways from it for a
				// bridge.
				Debug.Log("プレイヤーとの間に穴を検知");

				// 穴の位置を記憶
				mHolePos = mAiObject[0].transform.position;
				
				// どのように橋がかかっているかの種類を決める
				// 横の移動距離が大きい
				if (Mathf.Abs(mMoveDir.x) > Mathf.Abs(mMoveDir.z))
				{
					mBridgeType		= DIR_TYPE.HORIZONTAL;	// 横移動
				}
				else
				{
					mBridgeType		= DIR_TYPE.VERTICAL;	// 縦移動
				}

				// mLoopCnt counts passes of the retry loop below. Only pass 0 runs the checks that
				// can set mRetryCheckFlg, and a retry clears that flag, so the loop makes at most
				// two passes.
				mLoopCnt			= 0;
				mRoadDetectionFlg	= false;
				mLoopTest[0] += 1;
				if (mLoopTest[0] >= 10000)
				{
					Debug.Log("ループ事故");
					break;
				}
				// 橋に沿って道が続いているかを確認、調整
				while (true)
				{
					mLoopTest[1] += 1;
					if (mLoopTest[1] >= 10000)
					{
						Debug.Log("ループ事故");
						break;
					}
					// 道があるかを確認
					if (mBridgeType == DIR_TYPE.HORIZONTAL)
					{
						// On success RoadDetection leaves mAiObject[0] at the middle of the strip
						// of floor it found. If the first axis finds nothing, the other axis is
						// tried and mBridgeType is switched to it.
						mRoadDetectionFlg	= RoadDetection(mHolePos, DIR_TYPE.HORIZONTAL);
					}
					else
					{
						mRoadDetectionFlg	= RoadDetection(mHolePos, DIR_TYPE.VERTICAL);
					}
					if (!mRoadDetectionFlg)//道がない
					{
						if (mBridgeType == DIR_TYPE.VERTICAL)
						{
							mRoadDetectionFlg	= RoadDetection(mHolePos, DIR_TYPE.HORIZONTAL);
							mBridgeType			= DIR_TYPE.HORIZONTAL;
						}
						else
						{
							mRoadDetectionFlg	= RoadDetection(mHolePos, DIR_TYPE.VERTICAL);
							mBridgeType			= DIR_TYPE.VERTICAL;
						}
					}

					// 進行先を求める
					// 穴の位置から当たった位置を求める
					mMoveDir = Vector3.Normalize(mAiObject[0].transform.position - mEnemy.transform.position);
					mAiObject[1].transform.position = mAiObject[0].transform.position;
					while (true)
					{
						// Walks mAiObject[1] along the new direction until the floor ends. The
						// backward step that follows leaves it on the last probe point that still
						// had floor.
						mAiObject[1].transform.Translate(mMoveDir * CHECK_PRECISION);
						mLoopTest[2] += 1;
						if (mLoopTest[2] >= 10000)
						{
							Debug.Log("ループ事故");
							break;
						}
						if (!Physics.Raycast(mAiObject[1].transform.position, DOWN_CHECK, out mAiCheckHit, 2.0f))
						{
							break;
						}
					}
					mAiObject[1].transform.Translate(-mMoveDir * CHECK_PRECISION);


					if (mLoopCnt == 0)
					{
						// 道が短い場合
						if (CalcManager.Length(mEnemy.transform.position, mAiObject[1].transform.position) < 0.5f)
						{
							// A floor run under 0.5 from the enemy is too short to aim along, so
							// this pass is marked for a retry on the other bridge axis.
							Debug.Log("道が短すぎる場合");
							mRetryCheckFlg = true;
						}

						// Re-walks from the enemy along the new direction up to the end point
						// found above. A gap on the way is stepped across, and a gap of 0.1 or
						// more also marks a retry.
						mAiObject[0].transform.position = mEnemy.transform.position;
						// 道の終わりをプレイヤーの位置に再設定
						while (true)
						{
							// 穴があるかを確認
							if (!Physics.Raycast(mAiObject[0].transform.position, DOWN_CHECK, out mAiCheckHit, 2.0f))
							{
								Debug.Log("向かう先との間に穴を検知");

								// Start of the gap, kept so its width can be measured as the probe
								// crosses it.
								CalcManager.mCalcVector3 = mAiObject[0].transform.position;
								// 穴が終わるまで移動させる
								while (true)
								{
									mAiObject[0].transform.Translate(mMoveDir * CHECK_PRECISION);
									mLoopTest[9] += 1;
									if (mLoopTest[9] >= 10000)
									{
										Debug.Log("ループ事故");
										break;
									}
									// 穴が一定以下の大きさか
									if (CalcManager.Length(CalcManager.mCalcVector3, mAiObject[0].transform.position) >= 0.1f)
									{
										Debug.Log("穴が一定以上大きい場合");
										mRetryCheckFlg = true;
										break;
									}
									// 床があるかを確認
									if (Physics.Raycast(mAiObject[0].transform.position, DOWN_CHECK, out mAiCheckHit, 2.0f))
									{
										break;
									}
								}
								// The walk ends after the first gap whether or not it was crossed.
								break;
							}
							mAiObject[0].transform.Translate(mMoveDir * CHECK_PRECISION);

							mLoopTest[7] += 1;
							if (mLoopTest[7] >= 10000)
							{
								Debug.Log("ループ事故");
								break;
							}
							// Stops once the probe is as far from the enemy as the end point in
							// mAiObject[1].
							if (CalcManager.Length(mAiObject[0].transform.position, mEnemy.transform.position)
										>= CalcManager.Length(mAiObject[1].transform.position, mEnemy.transform.position))
							{
								break;
							}
						}
					}

					// 再試行
					if (mRetryCheckFlg)
					{
						// A retry aims at the player again and flips the bridge axis before
						// RoadDetection runs once more.
						mMoveDir = Vector3.Normalize(mPlayer.transform.position - mEnemy.transform.position);
						mLoopCnt++;
						if (mBridgeType == DIR_TYPE.HORIZONTAL)
						{
							mBridgeType	= DIR_TYPE.VERTICAL;
						}
						else
						{
							mBridgeType	= DIR_TYPE.HORIZONTAL;
						}
						mRetryCheckFlg	= false;
						mRoadDetectionFlg = true;
					}
					else
					{
						break;
					}
				}
				// Power grows with the run length and is capped at half of MAX_SPEED. With
				// MIN_SPEED 3.4, MAX_SPEED 10 and a run of 0.8: 3.4 + 0.8 * 3 = 5.8, capped to 5.
				mMovePower = MIN_SPEED + CalcManager.Length(mEnemy.transform.position, mAiObject[1].transform.position) * SPEED_ADJUST;
				// 橋渡りを確認
				if (mMovePower >= MAX_SPEED * 0.5f)
				{
					mMovePower = MAX_SPEED * 0.5f;
				}

				// Ends the player-ward scan; the checks below may still change this choice.
				mActionType = ACTION_TYPE.HOLE_AVOID;
				break;
			}
			// 机に沿って前進
			mAiObject[0].transform.position += mMoveDir * CHECK_PRECISION;
			
			
			
		}

		// 橋を渡らないように確認(30％)
		DontCrossBridge();

		// プレイヤーが近いとき回転攻撃に変更
		CheckNearPlayer();

		// 机から落ちないように確認
		CheckBackDeskWhen(_useSkill);

		// 進行方向に穴が有るか無いかを確認
		CheckTravelingDirectionHole();

		// 進行方向に障害物が有るか無いかを確認
		CheckTravelingDirectionObject();

		// 決定した行動種類に合わせて力を設定
		switch (mActionType)
		{
		// Each case sets mMoveVector, and some set mRotPower. A case that leaves mRotPower alone
		// keeps the value from the previous decision, and that value is still applied below.
		case ACTION_TYPE.NORMAL_ATTTACK:
			Debug.Log("通常攻撃");
			NormalAttack(mMoveDir, mMovePower);
			break;
		case ACTION_TYPE.ROT_ATTTACK:
			Debug.Log("回転攻撃");
			RotAttack(mMoveDir, mMovePower);
			break;
		case ACTION_TYPE.HOLE_AVOID:
			Debug.Log("穴回避");
			GoBridge(mMoveDir, mMovePower);
			break;
		case ACTION_TYPE.CENTER_AVOID:
			Debug.Log("中央回避");
			CenterAvoid(mMoveDir, mMovePower);
			break;
		case ACTION_TYPE.OBSTACLE_AVOID:
			Debug.Log("障害物");
			ObstacleAvoid(mMoveDir, mMovePower);
			break;
		}

		// 演算した力をエネミーに加える
		mEnemy.rigidbody.velocity = mMoveVector;
		// The result is applied at once, and GetMoveVector and GetRotVector return the same two
		// values afterwards.
		mEnemy.rigidbody.angularVelocity = mRotPower;
	}

	/// <summary>
	/// 通常攻撃
	/// </summary>
	private void NormalAttack(Vector3 _dir,float _power)
	{
		// プレイヤーの最も近くの机際に対して攻撃しないように制御
		CalcManager.mCalcVector3 = _dir;
		// Probes four points one unit from the player: the first is player plus the unit shot
		// direction (beyond the player as seen from the enemy), and each later one is that offset
		// passed through PosRotation2D with 90 degrees about Y. A point with no floor sets its
		// side's flag.
		mPlayerPositionType = (int)PLAYER_POSITION_TYPE.SAFETY;
		for (int i = 0; i < 4; ++i)
		{
			// The marker left on this side by the previous decision goes, so only the latest holes
			// are marked.
			Destroy(mHoleMarker[i]);
			// The marker is placed only where the probe found no floor.
			if (!Physics.Raycast(mPlayer.transform.position + CalcManager.mCalcVector3,
				DOWN_CHECK, out mAiCheckHit, 2f))
			{
				GameObject _ray = mHoleMarker[i] = new GameObject();
				_ray.transform.parent = transform;
				_ray.transform.position = mPlayer.transform.position + CalcManager.mCalcVector3;
				_ray.name = "プレイヤー穴確認座標";

				switch (i)
				{
				case 0:
					Debug.Log("プレイヤーの後方に穴");
					mPlayerPositionType |= (int)PLAYER_POSITION_TYPE.BACK_HOLE;
					_ray.name = "プレイヤーの後方に穴";
					break;
				case 1:
					Debug.Log("プレイヤーの右方に穴");
					mPlayerPositionType |= (int)PLAYER_POSITION_TYPE.RIGHT_HOLE;
					_ray.name = "プレイヤーの右方に穴";
					break;
				case 2:
					Debug.Log("プレイヤーの前方に穴");
					mPlayerPositionType |= (int)PLAYER_POSITION_TYPE.FRONT_HOLE;
					_ray.name = "プレイヤーの前方に穴";
					break;
				case 3:
					Debug.Log("プレイヤーの左方に穴");
					mPlayerPositionType |= (int)PLAYER_POSITION_TYPE.LEFT_HOLE;
					_ray.name = "プレイヤーの左方に穴";
					break;
				}
			}
			CalcManager.mCalcVector3 = CalcManager.PosRotation2D(CalcManager.mCalcVector3,
					Vector3.zero, 90f, CalcManager.AXIS.Y);
		}

		// プレイヤーの後ろが机際の場合威力を調整
		if ((mPlayerPositionType & (int)PLAYER_POSITION_TYPE.BACK_HOLE) != 0)
		{
			// With a hole behind the player, power depends on distance instead: MIN_SPEED * 2 +
			// distance * 0.75, capped at MAX_SPEED. For MIN 3.4, MAX 10 and a distance of 4: 6.8 +
			// 3 = 9.8.
			_power	= MIN_SPEED * 2 + CalcManager.Length(mPlayer.transform.position, mEnemy.transform.position) * SPEED_ADJUST * 0.25f;
			if (_power >= MAX_SPEED)
			{
				_power = MAX_SPEED;
			}
			Debug.Log("プレイヤーの後ろが机際の場合威力を調整");
		}

		// 弾く方向
		Vector3 _shot		= _dir = _dir * _power;

		// 全体的に前気味に弾く向きを調整
		if ((mPlayerPositionType & (int)PLAYER_POSITION_TYPE.RIGHT_HOLE) != 0
			&& (mPlayerPositionType & (int)PLAYER_POSITION_TYPE.BACK_HOLE) == 0)
		{
			// A hole to the right with no hole behind turns the shot by −0.625 degrees in the x-z
			// plane. The left check runs only when the right one fails, so holes on both sides
			// take this branch.
			CalcManager.mCalcFloat = -TARGET_DIR_TILT * 0.25f;
			_shot.x = _dir.x * Mathf.Cos(CalcManager.mCalcFloat) - _dir.z * Mathf.Sin(CalcManager.mCalcFloat);
			_shot.z = _dir.x * Mathf.Sin(CalcManager.mCalcFloat) + _dir.z * Mathf.Cos(CalcManager.mCalcFloat);
			Debug.Log("弾く方向を少し左にずらす");
		}
		else if ((mPlayerPositionType & (int)PLAYER_POSITION_TYPE.LEFT_HOLE) != 0
			&& (mPlayerPositionType & (int)PLAYER_POSITION_TYPE.BACK_HOLE) == 0)
		{
			CalcManager.mCalcFloat = TARGET_DIR_TILT * 0.25f;
			_shot.x = _dir.x * Mathf.Cos(CalcManager.mCalcFloat) - _dir.z * Mathf.Sin(CalcManager.mCalcFloat);
			_shot.z = _dir.x * Mathf.Sin(CalcManager.mCalcFloat) + _dir.z * Mathf.Cos(CalcManager.mCalcFloat);
			Debug.Log("弾く方向を少し右にずらす");
		}
		else
		{
			// Otherwise the shot gets a random turn of up to 2.5 degrees either way. The rotation
			// uses _dir, which has already been scaled by the power.
			CalcManager.mCalcFloat = Random.Range(-TARGET_DIR_TILT, TARGET_DIR_TILT);
			_shot.x = _dir.x * Mathf.Cos(CalcManager.mCalcFloat) - _dir.z * Mathf.Sin(CalcManager.mCalcFloat);
			_shot.z = _dir.x * Mathf.Sin(CalcManager.mCalcFloat) + _dir.z * Mathf.Cos(CalcManager.mCalcFloat);
		}
		// The shot stays on the desk plane.
		_shot.y = 0;
		mMoveVector = _shot;

		// 弾く攻撃に回転を加えるか
		if (Random.Range(0, 100) <= NOT_ROT_PERCENT)
		{
			mRotPower = CalcManager.mVector3Zero;
		}
		else
		{
			// 後ろに穴があれば回転しない
			if ((mPlayerPositionType & (int)PLAYER_POSITION_TYPE.BACK_HOLE) == 0)
			{
				// Random.Range(0, 100) gives 0 to 99, so the roll of 10 or less above means no
				// spin 11% of the time. Otherwise a shot with no hole behind the player gets spin
				// from its own length.
				EraserRotation(_shot);
			}
			else if (CalcManager.Length(mEnemy.transform.position, mPlayer.transform.position) <= CHECK_SHORT_DISTANCE)
			{
				// With a hole behind, spin is added only when the player is within 0.5. Scaling by
				// MAX_SPEED makes EraserRotation almost surely reach its ROT_POWER cap. When the
				// player is farther, mRotPower is not assigned here.
				EraserRotation(_shot * MAX_SPEED);
			}
		}
	}

	/// <summary>
	/// 回転攻撃
	/// </summary>
	private void RotAttack(Vector3 _dir, float _power)
	{
		// 回る
		_dir *= _power * 0.1f;
		// Velocity is a tenth of the given power, and the same random turn of up to 2.5 degrees is
		// applied as in NormalAttack.
		Vector3 _shot = _dir;

		// 全体的に前気味に弾く向きを調整
		CalcManager.mCalcFloat = Random.Range(-TARGET_DIR_TILT, TARGET_DIR_TILT);
		_shot.x = _dir.x * Mathf.Cos(CalcManager.mCalcFloat) - _dir.z * Mathf.Sin(CalcManager.mCalcFloat);
		_shot.z = _dir.x * Mathf.Sin(CalcManager.mCalcFloat) + _dir.z * Mathf.Cos(CalcManager.mCalcFloat);
		_shot.y = 0;
		
		mMoveVector = _shot;
		// Multiplying by 10 undoes the 0.1 scale, so the spin is computed from the full power
		// length.
		EraserRotation(_shot * 10);
	}

	/// <summary>
	/// 橋渡り
	/// </summary>
	private void GoBridge(Vector3 _dir, float _power)
	{
		// Bridge moves go straight along the chosen direction with no spin.
		_dir *= _power;
		mMoveVector = _dir;
		mRotPower = CalcManager.mVector3Zero;
	}

	/// <summary>
	/// 中央回避
	/// </summary>
	private void CenterAvoid(Vector3 _dir, float _power)
	{
		// Only velocity is set here; mRotPower keeps its earlier value.
		mMoveVector = _dir * _power;
	}

	/// <summary>
	/// 障害物回避
	/// </summary>
	private void ObstacleAvoid(Vector3 _dir, float _power)
	{
		// 机に沿って回る(机の大雑把な大きさを調べて目的座標を決める)
		{
			// Measures the four edge distances from the enemy; DeskSideLength moves mAiObject[1]
			// in doing so.
			mEnemyGetOnDeskData.mDeskLength.x
					= mEnemyGetOnDeskData.mDeskSideLengthLeft
					= DeskSideLength(mEnemy.transform.position, -1, 0, 0);

			mEnemyGetOnDeskData.mDeskSideLengthRight = DeskSideLength(mEnemy.transform.position, 1, 0, 0);
			
			mEnemyGetOnDeskData.mDeskLength.x += mEnemyGetOnDeskData.mDeskSideLengthRight;
			mEnemyGetOnDeskData.mDeskLength.z
					= mEnemyGetOnDeskData.mDeskSideLengthTop
					= DeskSideLength(mEnemy.transform.position, 0, 0, 1);

			mEnemyGetOnDeskData.mDeskSideLengthBottom = DeskSideLength(mEnemy.transform.position, 0, 0, -1);

			mEnemyGetOnDeskData.mDeskLength.z += mEnemyGetOnDeskData.mDeskSideLengthBottom;
		}
		// Both start as the shot direction and are reset to it at the start of each try.
		Vector3 mDestination = _dir;		// 目的地
		Vector3 mCenterDir = _dir;			// 中心から離れる方向ベクトル

		// 障害物によって威力を調整
		// 障害物の距離が大きすぎる時は攻撃力を低下させる
		_power = CalcManager.Length(mObstacleObj.transform.position, mEnemy.transform.position)
				* SPEED_ADJUST;
		// Power depends on the distance to the obstacle, capped at MAX_SPEED, and is replaced
		// again once a landing point is found.
		if (_power >= MAX_SPEED)
		{
			_power = MAX_SPEED;
		}


		mLoopCnt = 0;

		// 距離が大きいほうから動く
		if (Mathf.Abs(_dir.x) > Mathf.Abs(_dir.z))
		{
			// A mostly-x shot tries first from the nearer of the top and bottom edges; a mostly-z
			// shot tries first from the nearer of the left and right edges.
			if (mEnemyGetOnDeskData.mDeskSideLengthBottom < mEnemyGetOnDeskData.mDeskSideLengthTop)
			{
				mEnemyPositionType = ENEMY_POSITION_TYPE.BOTTOM;
			}
			else
			{
				mEnemyPositionType = ENEMY_POSITION_TYPE.TOP;
			}
		}
		else
		{
			if (mEnemyGetOnDeskData.mDeskSideLengthLeft < mEnemyGetOnDeskData.mDeskSideLengthRight)
			{
				mEnemyPositionType = ENEMY_POSITION_TYPE.LEFT;
			}
			else
			{
				mEnemyPositionType = ENEMY_POSITION_TYPE.RIGHT;
			}
		}

		// ある程度動かす
		do
		{
			// 再試行フラグを下げる
			mRetryCheckFlg = false;

			// 中心から離れるベクトルに
			mDestination = _dir;
			// The inner loop turns mDestination by 0.05 degrees per pass, clockwise or
			// counterclockwise by side, until a ray along it no longer hits the same obstacle
			// within the player's distance.
			mCenterDir = _dir;
			// 目的地が机の範囲内
			while (true)
			{
				mCenterDir = mDestination;
				// 次に動く方向を算出
				if (mEnemyPositionType == ENEMY_POSITION_TYPE.BOTTOM
					|| mEnemyPositionType == ENEMY_POSITION_TYPE.LEFT)
				{
					// CHECK_PRECISION is used here as an angle in degrees.
					CalcManager.mCalcFloat	= CHECK_PRECISION * Mathf.Deg2Rad;	// 回転角度
					mDestination.x		= mCenterDir.x * Mathf.Cos(CalcManager.mCalcFloat) - mCenterDir.z * Mathf.Sin(CalcManager.mCalcFloat);
					mDestination.z		= mCenterDir.x * Mathf.Sin(CalcManager.mCalcFloat) + mCenterDir.z * Mathf.Cos(CalcManager.mCalcFloat);
				}
				else if (mEnemyPositionType == ENEMY_POSITION_TYPE.TOP
					|| mEnemyPositionType == ENEMY_POSITION_TYPE.RIGHT)
				{
					CalcManager.mCalcFloat = -CHECK_PRECISION * Mathf.Deg2Rad;	// 回転角度
					mDestination.x = mCenterDir.x * Mathf.Cos(CalcManager.mCalcFloat) - mCenterDir.z * Mathf.Sin(CalcManager.mCalcFloat);
					mDestination.z = mCenterDir.x * Mathf.Sin(CalcManager.mCalcFloat) + mCenterDir.z * Mathf.Cos(CalcManager.mCalcFloat);
				}

				// 障害物を避ける位置に障害物があるかを確認
				if (Physics.Raycast(mEnemy.transform.position, mDestination, out mAiCheckHit
						, CalcManager.Length(mPlayer.transform.position, mEnemy.transform.position)))
				{
					// 避ける方向にまだ同じ障害物がある場合はさらに回転させる
					if (mAiCheckHit.transform.gameObject == mObstacleObj)
					{
						// The same obstacle still blocks this heading, so the turn goes on.
						continue;
					}
					// 障害物が一定より近い時は再試行
					if (CalcManager.Length(mObstacleObj.transform.position, mEnemy.transform.position)
							> CalcManager.Length(mAiCheckHit.transform.position, mEnemy.transform.position))
					{
						// A different object closer than the obstacle blocks the turned heading,
						// so this side fails.
						Debug.Log("障害物を避けるさいに手前に別の障害物を検知");
						mRetryCheckFlg = true;
						break;
					}
				}

				Debug.Log(mObstacleObj.transform.name + " : 障害物の座標 = " + mObstacleObj.transform.position);

				// 次に落とす位置を求める
				// 遠ざける障害物の位置
				if (mEnemyPositionType == ENEMY_POSITION_TYPE.BOTTOM
						|| mEnemyPositionType == ENEMY_POSITION_TYPE.TOP)
				{
					if (mDestination.x > 0)
					{
						// Finds the point on the turned heading whose x offset from the enemy
						// equals the obstacle's; z follows from the heading's slope. For example,
						// heading (0.8, 0, 0.6) and obstacle x offset 2 give z = 2 / 0.8 * 0.6 =
						// 1.5.
						CalcManager.mCalcVector3.x = mObstacleObj.transform.position.x - mEnemy.transform.position.x;
						Debug.Log("右に弾く : 障害物のX座標 = " + CalcManager.mCalcVector3.x);
					}
					else
					{
						CalcManager.mCalcVector3.x = mObstacleObj.transform.position.x - mEnemy.transform.position.x;
						Debug.Log("左に弾く : 障害物のX座標 = " + CalcManager.mCalcVector3.x);
					}
					CalcManager.mCalcVector3.z = CalcManager.mCalcVector3.x / mDestination.x * mDestination.z;
				}
				else
				{
					if (mDestination.z > 0)
					{
						CalcManager.mCalcVector3.z = mObstacleObj.transform.position.z - mEnemy.transform.position.z;
						Debug.Log("上に弾く : 障害物のZ座標 = " + CalcManager.mCalcVector3.z);
					}
					else
					{
						CalcManager.mCalcVector3.z = mObstacleObj.transform.position.z - mEnemy.transform.position.z;
						Debug.Log("下に弾く : 障害物のZ座標 = " + CalcManager.mCalcVector3.z);
					}
					// Same as above with x and z swapped, for left and right sides.
					CalcManager.mCalcVector3.x = CalcManager.mCalcVector3.z / mDestination.z * mDestination.x;
				}
				CalcManager.mCalcVector3.y = 0.0f;

				Debug.Log("障害物の座標 = " + CalcManager.mCalcVector3);

				// The offset becomes a world position, and mAiObject[0] marks it; the names label
				// the markers by what was found.
				CalcManager.mCalcVector3 += mEnemy.transform.position;
				mAiObject[0].transform.position = CalcManager.mCalcVector3;
				mAiObject[0].name = "目的地";

				// 次に向かう時に落ちない方向に修正
				if (mEnemyPositionType == ENEMY_POSITION_TYPE.BOTTOM
					|| mEnemyPositionType == ENEMY_POSITION_TYPE.LEFT)
				{
					// Moves the landing point sideways by the unit shot direction, turned 90
					// degrees to the side chosen above, before checking the floor there.
					CalcManager.mCalcVector3	+= CalcManager.PosRotation2D(_dir, CalcManager.mVector3Zero, -90f, CalcManager.AXIS.Y);
				}
				else if (mEnemyPositionType == ENEMY_POSITION_TYPE.TOP
				  || mEnemyPositionType == ENEMY_POSITION_TYPE.RIGHT)
				{
					CalcManager.mCalcVector3	+= CalcManager.PosRotation2D(_dir, CalcManager.mVector3Zero, 90f, CalcManager.AXIS.Y);
				}


				// 机の範囲外にないか
				if (!Physics.Raycast(CalcManager.mCalcVector3, DOWN_CHECK, out mAiCheckHit, 2.0f))
				{
					// A landing point with no floor fails this side, and the other side is tried.
					Debug.Log("障害物を避けた先に床がない");
					mRetryCheckFlg = true;
					mAiObject[1].transform.position = CalcManager.mCalcVector3;
					mAiObject[1].name = "床がない";
					break;
				}

				mAiObject[1].transform.position = CalcManager.mCalcVector3;
				mAiObject[1].name = "床検知";
				// On success the shot aims at the landing point, with power = distance * 3, capped
				// at MAX_SPEED.
				mDestination = Vector3.Normalize(CalcManager.mCalcVector3 - mEnemy.transform.position);

				// 実際に向かう障害物までの距離によって威力を調整
				_power = CalcManager.Length(CalcManager.mCalcVector3, mEnemy.transform.position) * SPEED_ADJUST;
				if (_power >= MAX_SPEED)
				{
					_power = MAX_SPEED;
				}
				Debug.Log("障害物を避けた　: 威力 = " + _power);
				break;
			}

			// 十文字か
			if (mEnemyPositionType == ENEMY_POSITION_TYPE.BOTTOM)
			{
				// The next try uses the opposite side.
				mEnemyPositionType = ENEMY_POSITION_TYPE.TOP;
			}
			else if (mEnemyPositionType == ENEMY_POSITION_TYPE.TOP)
			{
				mEnemyPositionType = ENEMY_POSITION_TYPE.BOTTOM;
			}
			else if (mEnemyPositionType == ENEMY_POSITION_TYPE.LEFT)
			{
				mEnemyPositionType = ENEMY_POSITION_TYPE.RIGHT;
			}
			else if (mEnemyPositionType == ENEMY_POSITION_TYPE.RIGHT)
			{
				mEnemyPositionType = ENEMY_POSITION_TYPE.LEFT;
			}
			// A failure sends the loop on to a second try on the other side. If that also fails,
			// the enemy moves back against the shot direction with a quarter of the power the
			// distance to that edge would give.
			mLoopCnt++;
			// 再試行数が規定値以上になったら障害物から離れる
			if (mLoopCnt >= 2 && mRetryCheckFlg)
			{
				Debug.Log("向かう先が見当たらないから障害物から離れる");
				mDestination	= -_dir;
				_power			= DeskSideLength(mEnemy.transform.position,
								mDestination.x, mDestination.y, mDestination.z) * SPEED_ADJUST * 0.25f;
				if (_power >= MAX_SPEED)
				{
					_power = MAX_SPEED;
				}
			}
		} while (mLoopCnt <= 1 && mRetryCheckFlg);
		
		Debug.Log("威力 = " + _power);
		// Obstacle moves never spin.
		mDestination *= _power;
		mMoveVector = mDestination;
		mRotPower	= CalcManager.mVector3Zero;
	}

	/// <summary>
	/// 消しゴム回転
	/// </summary>
	private void EraserRotation(Vector3 _shot)
	{
		// Spin is about the y axis only: |shot| * ROT_POWER + ROT_POWER / 2, capped at ROT_POWER.
		// For example, ROT_POWER 2 and a length of 0.2 give 0.4 + 1 = 1.4; any length of 0.5 or
		// more gives the cap.
		_shot.y = CalcManager.Length(CalcManager.mVector3Zero, _shot) * ROT_POWER + ROT_POWER * 0.5f;
		_shot.x = 0;
		_shot.z = 0;

		if (_shot.y > ROT_POWER)
		{
			_shot.y = ROT_POWER;
		}

		// 机に沿って回る(机の大雑把な大きさを調べて目的座標を決める)
		{
			// Refreshes the edge distances used to decide the spin sign below.
			mEnemyGetOnDeskData.mDeskLength.x
					= mEnemyGetOnDeskData.mDeskSideLengthLeft
					= DeskSideLength(mEnemy.transform.position, -1, 0, 0);

			mEnemyGetOnDeskData.mDeskSideLengthRight = DeskSideLength(mEnemy.transform.position, 1, 0, 0);
			
			mEnemyGetOnDeskData.mDeskLength.x += mEnemyGetOnDeskData.mDeskSideLengthRight;
			mEnemyGetOnDeskData.mDeskLength.z
					= mEnemyGetOnDeskData.mDeskSideLengthTop
					= DeskSideLength(mEnemy.transform.position, 0, 0, 1);

			mEnemyGetOnDeskData.mDeskSideLengthBottom = DeskSideLength(mEnemy.transform.position, 0, 0, -1);

			mEnemyGetOnDeskData.mDeskLength.z += mEnemyGetOnDeskData.mDeskSideLengthBottom;
		}

		// Zの距離が大きい時、横方向に回転を起こさせる
		// プレイヤーが下にいて机際にいるときは上に回転を起こさせないように調整
		if (Mathf.Abs(mPlayer.transform.position.x - mEnemy.transform.position.x)
				> Mathf.Abs(mPlayer.transform.position.z - mEnemy.transform.position.z))
		{
			// When the player is farther off along x, the sign depends on whether the player is
			// left or right of the enemy, and it flips when the enemy's nearer z edge is within
			// DESK_SIDE_RANGE or 20% of the desk depth.
			if (mPlayer.transform.position.z > mEnemy.transform.position.z)
			{
				Debug.Log("上にいるプレイヤーに向けて横に弾く");
				if (mEnemyGetOnDeskData.mDeskSideLengthBottom < mEnemyGetOnDeskData.mDeskSideLengthTop)
				{
					if (mEnemyGetOnDeskData.mDeskSideLengthBottom < DESK_SIDE_RANGE
							|| mEnemyGetOnDeskData.mDeskSideLengthBottom < mEnemyGetOnDeskData.mDeskLength.z * 0.2f)
					{
						Debug.Log("自身が下方の机際");
						if (mPlayer.transform.position.x > mEnemy.transform.position.x)
						{
							mRotPower = _shot * ROT_ADJUST;
						}
						else
						{
							mRotPower = _shot * -ROT_ADJUST;
						}
					}
					else
					{
						if (mPlayer.transform.position.x > mEnemy.transform.position.x)
						{
							mRotPower = _shot * -ROT_ADJUST;
						}
						else
						{
							mRotPower = _shot * ROT_ADJUST;
						}
					}
				}
				else
				{
					if (mPlayer.transform.position.x > mEnemy.transform.position.x)
					{
						mRotPower = _shot * -ROT_ADJUST;
					}
					else
					{
						mRotPower = _shot * ROT_ADJUST;
					}
				}
			}
			else
			{
				Debug.Log("下にいるプレイヤーに向けて横に弾く");
				if (mEnemyGetOnDeskData.mDeskSideLengthTop < mEnemyGetOnDeskData.mDeskSideLengthBottom)
				{
					if (mEnemyGetOnDeskData.mDeskSideLengthTop < DESK_SIDE_RANGE
							|| mEnemyGetOnDeskData.mDeskSideLengthTop < mEnemyGetOnDeskData.mDeskLength.z * 0.2f)
					{
						Debug.Log("自身が上方の机際");
						if (mPlayer.transform.position.x > mEnemy.transform.position.x)
						{
							mRotPower = _shot * -ROT_ADJUST;
						}
						else
						{
							mRotPower = _shot * ROT_ADJUST;
						}
					}
					else
					{
						if (mPlayer.transform.position.x > mEnemy.transform.position.x)
						{
							mRotPower = _shot * ROT_ADJUST;
						}
						else
						{
							mRotPower = _shot * -ROT_ADJUST;
						}
					}
				}
				else
				{
					if (mPlayer.transform.position.x > mEnemy.transform.position.x)
					{
						mRotPower = _shot * ROT_ADJUST;
					}
					else
					{
						mRotPower = _shot * -ROT_ADJUST;
					}
				}
			}
		}
		// X距離が大きい時、横方向に回転を起こさせる
		// プレイヤーが右にいて机際にいるときは左に回転を起こさせないように調整
		else
		{
			// When the player is farther off along z (or equally far), the same rule runs with the
			// axes swapped: the sign depends on the player's z side and flips near an x edge.
			if (mPlayer.transform.position.x > mEnemy.transform.position.x)
			{
				Debug.Log("右にいるプレイヤーに向けて縦に弾く");
				if (mEnemyGetOnDeskData.mDeskSideLengthLeft < mEnemyGetOnDeskData.mDeskSideLengthRight)
				{
					if (mEnemyGetOnDeskData.mDeskSideLengthLeft < DESK_SIDE_RANGE
							|| mEnemyGetOnDeskData.mDeskSideLengthLeft < mEnemyGetOnDeskData.mDeskLength.x * 0.2f)
					{
						Debug.Log("自身が左方の机際");
						if (mPlayer.transform.position.z > mEnemy.transform.position.z)
						{
							mRotPower = _shot * -ROT_ADJUST;
						}
						else
						{
							mRotPower = _shot * ROT_ADJUST;
						}
					}
					else
					{
						if (mPlayer.transform.position.z > mEnemy.transform.position.z)
						{
							mRotPower = _shot * ROT_ADJUST;
						}
						else
						{
							mRotPower = _shot * -ROT_ADJUST;
						}
					}
				}
				else
				{
					if (mPlayer.transform.position.z > mEnemy.transform.position.z)
					{
						mRotPower = _shot * ROT_ADJUST;
					}
					else
					{
						mRotPower = _shot * -ROT_ADJUST;
					}
				}
			}
			else
			{
				Debug.Log("左にいるプレイヤーに向けて縦に弾く");
				if (mEnemyGetOnDeskData.mDeskSideLengthRight < mEnemyGetOnDeskData.mDeskSideLengthLeft)
				{
					if (mEnemyGetOnDeskData.mDeskSideLengthRight < DESK_SIDE_RANGE
							|| mEnemyGetOnDeskData.mDeskSideLengthRight < mEnemyGetOnDeskData.mDeskLength.x * 0.2f)
					{
						Debug.Log("自身が左方の机際");
						if (mPlayer.transform.position.z > mEnemy.transform.position.z)
						{
							mRotPower = _shot * ROT_ADJUST;
						}
						else
						{
							mRotPower = _shot * -ROT_ADJUST;
						}
					}
					else
					{
						if (mPlayer.transform.position.z > mEnemy.transform.position.z)
						{
							mRotPower = _shot * -ROT_ADJUST;
						}
						else
						{
							mRotPower = _shot * ROT_ADJUST;
						}
					}
					
				}
				else
				{
					if (mPlayer.transform.position.z > mEnemy.transform.position.z)
					{
						mRotPower = _shot * -ROT_ADJUST;
					}
					else
					{
						mRotPower = _shot * ROT_ADJUST;
					}
				}
			}
			
		}
	}

	/// <summary>
	/// 道状況の確認を行う
	/// </summary>
	private bool RoadDetection(Vector3 _holePos, DIR_TYPE _bridgeType)
	{
		// 道を確認するときの場所の大きさを決める
		mLoadCheckRange = CalcManager.mVector3Zero;
		// The strip is 3 units wide, across the travel direction.
		if (_bridgeType == DIR_TYPE.HORIZONTAL)
		{
			Debug.Log("横の道があるかを確認");
			mLoadCheckRange.z = 3;
		}
		else
		{
			Debug.Log("縦の道があるかを確認");
			mLoadCheckRange.x = 3;
		}

		// Starts one step past the hole along the move direction, then half the strip width back,
		// so the scan covers ±1.5 around the hole.
		mAiObject[0].transform.position = _holePos;
		mAiObject[0].transform.position += mMoveDir * CHECK_PRECISION;
		mAiObject[0].transform.Translate(-mLoadCheckRange / 2);
		// Up to 60 probes, one every 0.05; the first probe that hits floor ends the scan.
		while (mLoadCheckRange.x + mLoadCheckRange.z > 0)
		{
			mLoopTest[5] += 1;
			if (mLoopTest[5] >= 10000)
			{
				Debug.Log("ループ事故");
				break;
			}
			// 床があるかを確認
			if (Physics.Raycast(mAiObject[0].transform.position, DOWN_CHECK, out mAiCheckHit, 2.0f))
			{
				// Measures the width of floor from the first hit onward in mCalcFloat, then places
				// mAiObject[0] at its middle. For example, floor found at −0.4 that ends after 0.3
				// gives a middle at −0.25.
				Debug.Log("道を検知");
				CalcManager.mCalcFloat		= 0;
				CalcManager.mCalcVector3	= mAiObject[0].transform.position;

				while(true)
				{
					mLoopTest[6] += 1;
					if (mLoopTest[6] >= 10000)
					{
						Debug.Log("ループ事故");
						break;
					}
					CalcManager.mCalcFloat		+= CHECK_PRECISION;
					if (_bridgeType == DIR_TYPE.HORIZONTAL)
					{
						mAiObject[0].transform.Translate(0, 0, CHECK_PRECISION);
					}
					else
					{
						mAiObject[0].transform.Translate(CHECK_PRECISION, 0, 0);
					}

					if (!Physics.Raycast(mAiObject[0].transform.position, DOWN_CHECK, out mAiCheckHit, 2.0f))
					{
						break;
					}
				}
				if (_bridgeType == DIR_TYPE.HORIZONTAL)
				{
					CalcManager.mCalcVector3.z	+= CalcManager.mCalcFloat / 2;
				}
				else
				{
					CalcManager.mCalcVector3.x	+= CalcManager.mCalcFloat / 2;
				}
				mAiObject[0].transform.position		= CalcManager.mCalcVector3;
				// Also sets the shared flag, which the caller assigns from this return value as
				// well.
				mRoadDetectionFlg	= true;
				return mRoadDetectionFlg;
			}
			if (_bridgeType == DIR_TYPE.HORIZONTAL)
			{
				mLoadCheckRange.z -= CHECK_PRECISION;
				mAiObject[0].transform.Translate(0, 0, CHECK_PRECISION);
			}
			else
			{
				mLoadCheckRange.x -= CHECK_PRECISION;
				mAiObject[0].transform.Translate(CHECK_PRECISION, 0, 0);
			}
		}
		// When nothing is found, mAiObject[0] is left at the far end of the strip.
		return false;
	}

	/// <summary>
	/// 机の距離を調べる
	/// </summary>
	private float DeskSideLength(Vector3 _startPos, float x, float y, float z)
	{
		// Steps mAiObject[1] from the start by (x, y, z) * 0.05 until a probe has no floor, then
		// returns the distance. The result is rounded up to a step: an edge at 1.23 along a unit
		// axis returns 1.25.
		mAiObject[1].transform.position = _startPos;
		mLoopTest[2] = 0;
		while (true)
		{
			mAiObject[1].transform.Translate(x * CHECK_PRECISION, y * CHECK_PRECISION, z * CHECK_PRECISION);
			mLoopTest[2] += 1;
			if (mLoopTest[2] >= 10000)
			{
				Debug.Log("ループ事故");
				break;
			}
			if (!Physics.Raycast(mAiObject[1].transform.position, DOWN_CHECK, out mAiCheckHit, 2.0f))
			{
				break;
			}
		}
		return CalcManager.Length(mAiObject[1].transform.position, _startPos);
	}
	/// <summary>
	/// Velocity chosen by the last EnemyAction call.
	/// </summary>
	public Vector3 GetMoveVector()
	{
		return mMoveVector;
	}
	/// <summary>
	/// Angular velocity chosen by the last EnemyAction call.
	/// </summary>
	public Vector3 GetRotVector()
	{
		return mRotPower;
	}

	/// <summary>
	/// 橋状況を渡らない
	/// </summary>
	private void DontCrossBridge()
	{
		// A roll of 30 or less out of 0 to 99 means that 31% of hole avoidances become a move
		// toward the origin of the object under the enemy (or this object's origin when no floor
		// is hit), at the enemy's height.
		if (mActionType == ACTION_TYPE.HOLE_AVOID && Random.Range(0, 100) <= 30)
		{
			mActionType = ACTION_TYPE.CENTER_AVOID;
			if (Physics.Raycast(mEnemy.transform.position, DOWN_CHECK, out mAiCheckHit, 2.0f))
			{
				CalcManager.mCalcVector3 = mAiCheckHit.transform.position;
			}
			else
			{	
			CalcManager.mCalcVector3 = transform.position;
			}
			CalcManager.mCalcVector3.y = mEnemy.transform.position.y;
			mAiObject[0].transform.position = CalcManager.mCalcVector3;
			mMoveDir = Vector3.Normalize(mAiObject[0].transform.position - mEnemy.transform.position);
			// Power = distance * 3, capped at MAX_SPEED; a target 2 away with MAX 10 gives 6.
			mMovePower = CalcManager.Length(mEnemy.transform.position, mAiObject[0].transform.position) * SPEED_ADJUST;
			if (mMovePower >= MAX_SPEED)
			{
				mMovePower = MAX_SPEED;
			}
		}
	}

	/// <summary>
	/// プレイヤーが近いとき回転攻撃に変更
	/// </summary>
	private void CheckNearPlayer()
	{
		// Applies only to a normal attack, within 0.5 of the player, with the rotation bit
		// enabled.
		if (mActionType == ACTION_TYPE.NORMAL_ATTTACK
			&& CalcManager.Length(mEnemy.transform.position, mPlayer.transform.position) <= CHECK_SHORT_DISTANCE
			&& (mEffectiveActionType & (int)EFFECTIVE_ACTION_TYPE.ROT_ATTTACK) != 0)
		{
			mActionType = ACTION_TYPE.ROT_ATTTACK;
		}
	}
	
	/// <summary>
	/// 机に落ちないように確認
	/// </summary>
	private void CheckBackDeskWhen(bool _useSkill)
	{
		// 机に落ちそうか
		if (mActionType == ACTION_TYPE.NORMAL_ATTTACK
			&& !Physics.Raycast(mEnemy.transform.position + -mMoveDir * 0.5f, DOWN_CHECK, out mAiCheckHit, 2.0f)
			&& !_useSkill ) // スキルを行使していない
		{
			// A normal attack with no floor 0.5 behind the enemy, and no skill in use, is
			// tentatively changed to a center move.
			mActionType = ACTION_TYPE.CENTER_AVOID;
			CalcManager.mCalcVector3.x = 0f;
			CalcManager.mCalcVector3.y = 0f;
			CalcManager.mCalcVector3.z = 1f;
			// Probes the four points one unit around the player, starting at +z. If any has no
			// floor, the player is near an edge, and the normal attack is kept.
			for (int i = 0; i < 4; ++i)
			{
				// プレイヤーの位置が落ちそうな机でない場合
				if (!Physics.Raycast(mPlayer.transform.position + CalcManager.mCalcVector3,
					DOWN_CHECK, out mAiCheckHit, 2f))
				{
					mActionType = ACTION_TYPE.NORMAL_ATTTACK;
					break;
				}
				CalcManager.mCalcVector3 = CalcManager.PosRotation2D(CalcManager.mCalcVector3,
						Vector3.zero, 90f, CalcManager.AXIS.Y);
			}
			
			// Even then, the center move is taken only one time in three (Random.Range(0, 3) gives
			// 0, 1 or 2); the target and power follow the same rule as in DontCrossBridge.
			if (mActionType == ACTION_TYPE.CENTER_AVOID
				&& Random.Range(0, 3) == 0)
			{
				if (Physics.Raycast(mEnemy.transform.position, DOWN_CHECK, out mAiCheckHit, 2.0f))
				{
					CalcManager.mCalcVector3 = mAiCheckHit.transform.position;
				}
				else
				{
					CalcManager.mCalcVector3 = transform.position;
				}
				CalcManager.mCalcVector3.y = mEnemy.transform.position.y;
				mAiObject[0].transform.position = CalcManager.mCalcVector3;
				mMoveDir = Vector3.Normalize(mAiObject[0].transform.position - mEnemy.transform.position);
				mMovePower = CalcManager.Length(mEnemy.transform.position, mAiObject[0].transform.position) * SPEED_ADJUST;
				if (mMovePower >= MAX_SPEED)
				{
					mMovePower = MAX_SPEED;
				}
				Debug.Log("中央回避 : " + CalcManager.mCalcVector3 + " : 攻撃力 = " + mMovePower);
			}
			else
			{
				mActionType = ACTION_TYPE.NORMAL_ATTTACK;
			}
		}
	}

	/// <summary>
	/// 進行方向に穴が有るか無いかを確認
	/// </summary>
	private void CheckTravelingDirectionHole()
	{
		// Leaves mMoveDir and mMovePower as they are, so a hole found here makes GoBridge shoot
		// straight at the player with the current power.
		if (mActionType == ACTION_TYPE.NORMAL_ATTTACK)
		{
			// Two probes 0.5 to each side of the enemy, built from the move direction scaled by
			// 0.5 and passed through PosRotation2D with ±90 degrees, sweep a strip about one unit
			// wide. They stop once their midpoint is as far from the enemy as the player.
			mAiObject[0].transform.position = mEnemy.transform.position
					+ CalcManager.PosRotation2D(mMoveDir * 0.5f, Vector3.zero, 90, CalcManager.AXIS.Y);
			mAiObject[1].transform.position = mEnemy.transform.position
					+ CalcManager.PosRotation2D(mMoveDir * 0.5f, Vector3.zero, -90, CalcManager.AXIS.Y);
			while (CalcManager.Length(mEnemy.transform.position, CalcManager.Vec3Center(mAiObject[0].transform.position, mAiObject[1].transform.position))
					< mPlayerLength)
			{
				// 穴が有るか
				if (!Physics.Raycast(mAiObject[0].transform.position, DOWN_CHECK, out mAiCheckHit, 2.0f)
					|| !Physics.Raycast(mAiObject[1].transform.position, DOWN_CHECK, out mAiCheckHit, 2.0f))
				{
					// The sweep does not stop at a hole, so the result stays HOLE_AVOID once it is
					// set.
					mActionType = ACTION_TYPE.HOLE_AVOID;
				}

				mLoopTest[4] += 1;
				if (mLoopTest[4] >= 10000)
				{
					Debug.Log("ループ事故");
					break;
				}
				for (int i = 0; i < mAiObject.Length; ++i)
				{
					mAiObject[i].transform.position += mMoveDir * CHECK_PRECISION;
				}
			}
		}
	}

	/// <summary>
	/// 障害物回避を行うか確認
	/// </summary>
	private void CheckTravelingDirectionObject()
	{
		// 進行方向に障害物があれば目的地を変更
		if (Mathf.Abs(mPlayer.transform.position.y - mEnemy.transform.position.y) <= 0.05f &&
			Physics.Raycast(mEnemy.transform.position, mMoveDir, out mAiCheckHit, CalcManager.Length(mPlayer.transform.position, mEnemy.transform.position)))
		{
			// Runs whatever the action type is, so a hit here can replace any earlier choice. It
			// only runs when the player is within 0.05 in height and a ray along the move
			// direction hits something within the player's distance.
			Debug.Log("Hit Object Tag = " + mAiCheckHit.transform.tag);

			// 障害物だったら
			if (mAiCheckHit.transform.tag.IndexOf("Obj") >= 0 )
			{
				// A roll of 0 to 59 ignores the obstacle unless it has no rigidbody. Otherwise, a
				// roll of 70 or less backs away when the obstacle is within 1.0, then 80 or less
				// goes around it, and 81 or more aims short of it. Without a rigidbody, low rolls
				// go through the same checks.
				mObstaclePercent = Random.Range(0, 100);
				// 無視するか、もしくは障害物を見ていない場合は無視
				if (mObstaclePercent >= NEGLECT_OBSTACLE_PERCENT
					|| mAiCheckHit.rigidbody == null)
				{
					// 最短角度で一定以下の距離の時は離れる
					if (mObstaclePercent <= LEAVE_OBSTACLE_PERCENT
						&& CalcManager.Length(mAiCheckHit.transform.position, mEnemy.transform.position) <= OBSTACLE_NEED_LENGTH)
					{
						// Backs straight away from the obstacle with half the power the distance
						// to the edge behind would give.
						mMoveDir = -Vector3.Normalize(mAiCheckHit.transform.position - mEnemy.transform.position);
						mMovePower = DeskSideLength(mEnemy.transform.position,
							mMoveDir.x, mMoveDir.y, mMoveDir.z) * SPEED_ADJUST * 0.5f;
						if (mMovePower >= MAX_SPEED)
						{
							mMovePower = MAX_SPEED;
						}
						Debug.Log("障害物が近すぎたので離れる");
					}
					// 避ける確率なら避ける
					else if (mObstaclePercent <= AVOID_OBSTACLE_PERCENT)
					{
						mObstacleObj = mAiCheckHit.transform.gameObject;
						mActionType = ACTION_TYPE.OBSTACLE_AVOID;
						Debug.Log("障害物を避ようとする");
					}
					// 通常攻撃実行
					else
					{
						// Keeps the direction and sets power from the obstacle distance, capped at
						// MAX_SPEED.
						mMovePower = CalcManager.Length(mEnemy.transform.position, mAiCheckHit.transform.position) * SPEED_ADJUST;
						if (mMovePower >= MAX_SPEED)
						{
							mMovePower = MAX_SPEED;
						}
						Debug.Log("障害物に近づく");
					}
				}
				else	// 無視
				{
					Debug.Log("障害物を無視");
				}
			}
		}
	}
}
