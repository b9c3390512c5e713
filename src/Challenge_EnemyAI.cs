/*
 * Moves this object around a looping list of anchor transforms once the game has started and holds
 * it still after clear or failure, optionally turning it toward its travel direction or mirroring
 * its x scale. Start creates two child helper objects and the direction list and picks the first
 * target anchor.
 */
using UnityEngine;
using System.Collections.Generic;

public class Challenge_EnemyAI : MonoBehaviour
{
#region Enum
    //	四方向管理
    enum eEVERY_DIRECTION
    {
        TOP = 0,
        RIGHT,
        BOTTOM,
        LEFT
    };
    //	移動タイプ
    enum eMOVE_TYPE
    {
        SEARCHING = 0,
        ANCHOR,
    };
#endregion	Enum

    [SerializeField, Label("移動アンカー")]       Transform[] mMoveAnchor;
    //   初期のアンカー番号 人為的にいじれる
    [SerializeField, Label("初期アンカー番号")]   int     START_ANCHOR_NO;
	int mMoveNo;

    //	インスペクター表記の調整
    [SerializeField, Label("移動タイプ")]
    eMOVE_TYPE          MOVE_TYPE = eMOVE_TYPE.SEARCHING;
    [SerializeField,Label("移動速度")]
	float               MOVE_SPEED;
    float               WALL_CHECK_DISTANCE	= 0.5f;
    /// <summary>
    /// In world units: beyond SHORT_CHECK_DISTANCE the object moves at full speed, between it and
    /// CHECK_PRECISION it slows, and within CHECK_PRECISION it counts as arrived.
    /// </summary>
    [SerializeField,Label("近距離チェック距離")]
    float               SHORT_CHECK_DISTANCE = 0.2f;
    float               CHECK_PRECISION		= 0.05f;

    //	ＡＩ用オブジェクト格納用
    GameObject[]	mAiObject = new GameObject[2];
    //	壁チェック用
    RaycastHit		mWallCheckHit;
    //	移動方向格納用
    Vector3			mMoveDir;
    Vector3			mCalcVector3;
    //	すべての方向格納用
    List<eEVERY_DIRECTION> 	mEveryDirection;

    //	自動回転を行うかどうか
	[SerializeField, Label("自動回転")]
    bool		AUTO_ROT;
    float			mAutoRot;
    //	回転時間
    [SerializeField,Label("自動回転時間")]
    float	AUTO_ROT_TIME;

    //	左右の反転のみならTRUE
    [SerializeField, Label("自動回転左右のみ")]
    bool		AUTO_ROT_LR;

    //　はじめの動き開始処理
    void Start()
    {
        //	オブジェクトの生成
        for (int a = 0; a < mAiObject.Length; a++)
        {
            mAiObject[a] = new GameObject();
            mAiObject[a].transform.parent = transform;
            mAiObject[a].name = "AiObject" + a;
        }
        mEveryDirection = new List<eEVERY_DIRECTION>();

        //	誘導位置番号の初期化
        mMoveNo = START_ANCHOR_NO;
    }

    //　更新処理
    void Update()
    {
		// Until the player manager reports the game start, the object is left as physics has it.
		if(!SingletonCustom<Challenge_PlayerManager>.Instance.GetGameStartFlg())
		{
			return;
		}
		// Zeroing velocity on every frame after clear or failure holds the object in place.
		if(SingletonCustom<Challenge_StageManager>.Instance.IsGameClear() ||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameFailed() ||
			SingletonCustom<Challenge_StageManager>.Instance.IsGameOnceFaile())
		{
			//	ゲーム終了していたら
			gameObject.rigidbody.velocity = CalcManager.mVector3Zero;
			return;
		}
		
        switch (MOVE_TYPE)
        {
            case eMOVE_TYPE.SEARCHING:
                break;
            case eMOVE_TYPE.ANCHOR:
                mMoveDir = Vector3.Normalize(mMoveAnchor[mMoveNo].position - transform.position);
                if (CalcManager.Length(transform.position, mMoveAnchor[mMoveNo].position) >= SHORT_CHECK_DISTANCE)
                {
                    gameObject.rigidbody.velocity = mMoveDir * MOVE_SPEED;
                }
                else if (CalcManager.Length(transform.position, mMoveAnchor[mMoveNo].position) >= CHECK_PRECISION)
                {
                    // Near the anchor, speed scales by distance plus 0.1: at 0.15 units away with
                    // MOVE_SPEED 2 it moves at 2 × 0.25 = 0.5.
                    gameObject.rigidbody.velocity = mMoveDir * MOVE_SPEED * (CalcManager.Length(transform.position, mMoveAnchor[mMoveNo].position) + CHECK_PRECISION*2);
                }
                else
                {
                    // On arrival the object halts for this frame, the next anchor is chosen and
                    // its direction stored, so the rotation code below already turns toward it.
                    gameObject.rigidbody.velocity = CalcManager.mVector3Zero;
                    //	位置番号の更新
                    mMoveNo = (mMoveNo + 1) % mMoveAnchor.Length;

                    mMoveDir = Vector3.Normalize(mMoveAnchor[mMoveNo].position - transform.position);
                }
                break;
        }

        //	自動回転が有効なら
        if(AUTO_ROT)
        {
            CalcManager.mCalcVector3 = transform.rotation.eulerAngles;
            //　上下移動なら
            if (Mathf.Abs(mMoveDir.z) > Mathf.Abs(mMoveDir.x))
            {
                // Atan2 gives the travel angle from +x toward +z, e.g. moving along +z gives 90 +
                // 90 = 180 degrees; mostly-x motion adds 270 instead, and SmoothDampAngle eases
                // toward the target over about AUTO_ROT_TIME using mAutoRot as its velocity state.
                CalcManager.mCalcVector3.y = Mathf.SmoothDampAngle(transform.rotation.eulerAngles.y, Mathf.Atan2(mMoveDir.z, mMoveDir.x) * Mathf.Rad2Deg + 90, ref mAutoRot, AUTO_ROT_TIME);
            }
            else
            {
                CalcManager.mCalcVector3.y = Mathf.SmoothDampAngle(transform.rotation.eulerAngles.y, Mathf.Atan2(mMoveDir.z, mMoveDir.x) * Mathf.Rad2Deg + 270, ref mAutoRot, AUTO_ROT_TIME);
            }
            //	回転させる
            transform.rotation = Quaternion.Euler(CalcManager.mCalcVector3);
        }
        //	左右の反転のみなら処理
        if(AUTO_ROT_LR)
        {
            // Only x scale is set, to 1 or -1; motion straight along z (x = 0) counts as left and
            // gives -1.
            CalcManager.mCalcVector3 = transform.localScale;
            //	X値がプラスの場合
            if(mMoveDir.x > 0)
            {
                //	左に反転しない
                CalcManager.mCalcVector3.x = 1;
            }else{
                //	左に反転
                CalcManager.mCalcVector3.x = -1;
            }
            //	拡縮を更新
            transform.localScale = CalcManager.mCalcVector3;
        }
    }

    //　壁チェック
    bool CheckWall()
    {
        //	XZ平面に下にレイを飛ばす
        if (Physics.Raycast(transform.position, Vector3.down, out mWallCheckHit, WALL_CHECK_DISTANCE))
        {
            return true;
        }
        return false;
    }

    //　壁に衝突していないかのチェック
    void CheckNotWall()
    {
        //	初期化
        mEveryDirection.Clear();
        //	基点を見ずらいので原点に
        mCalcVector3.x = 0;
        mCalcVector3.y = 0;
        // The probe starts at +z and is rotated 90 degrees about Y after each pass, so index a
        // names one of four probes 90 degrees apart.
        mCalcVector3.z = 1;
        for (int a = 0; a < 4; a++)
        {
            //　上下左右のレイを飛ばして推移
            if (!Physics.Raycast(transform.position, mCalcVector3, out mWallCheckHit, WALL_CHECK_DISTANCE))
            {
                // Only directions with no hit within 0.5 units are added, so an empty list means
                // all four are blocked.
                mEveryDirection.Add((eEVERY_DIRECTION)a);
            }
            //	次の角度に回す
            mCalcVector3 = CalcManager.PosRotation2D(mCalcVector3, Vector3.zero, 90, CalcManager.AXIS.Y);
        }
    }
}
