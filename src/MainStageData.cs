/*
 * Holds stage layouts per area, set up as serialized arrays on a component, and returns one by
 * area and stage index. Each STAGE_DATE groups several things: a field depth count, target
 * positions, objects to spawn (each with a type, position and move vector), warp zone start and
 * end pairs, and left and right field limits.
 */
using UnityEngine;

public class MainStageData : MonoBehaviour
{
	//読み込むデータ.
	private STAGE_DATE[] mStateData;
	//ステージ1に読み込まれるデータ.
	public STAGE_DATE[] mStateData01 = new STAGE_DATE[ Define.STAGE_NUM ];
	//ステージ2に読み込まれるデータ.
	public STAGE_DATE[] mStateData02 = new STAGE_DATE[ Define.STAGE_NUM ];
	//ステージ3に読み込まれるデータ.
	public STAGE_DATE[] mStateData03 = new STAGE_DATE[ Define.STAGE_NUM ];

	//オブジェクトの種類.
	public enum OBJECT_TYPE
	{
		PENCIL ,
		SCISSORS ,
		BANANA ,
		RULER ,
		CAR1 ,
		SKI_CHARA ,
		SUSHI_MAGURO ,
		SUSHI_TAMAGO ,
		FUDEBAKO ,
		NOTE ,
		CAR2 ,
		CONPAS ,

		MAX_NUM ,
	}

	//オブジェクトの生成方向.
	[System.Serializable]
	public class CREATE_OBJ_DATE
	{
		//オブジェクトの種類.
		public OBJECT_TYPE		mType;
		//作成する位置.
		public Vector3			mCreatePos;
		//移動ベクトル.
		public Vector3			mMoveDir;
	}

	//ワープゾーンの生成.
	[System.Serializable]
	public class CREATE_WARP_DATE
	{
		//作成する位置.
		public Vector3			mCreatePosStart;
		public Vector3			mCreatePosEnd;
		//移動ベクトル.
		public Vector3			mMoveDirStart;
		public Vector3			mMoveDirEnd;
	}

	[System.Serializable]
	public class STAGE_DATE
	{
		//フィールドを奥に移動させる数.
		public int					mFieldAddNum;
		//デフォルトの目標の位置.
		public Vector3[]			mTargetPos;
		//オブジェクト生成位置.
		public CREATE_OBJ_DATE[]	mCreateObjData;
		//ワープゾーン.
		public CREATE_WARP_DATE[]	mWarpZone;
		//フィールド左端.
		public float[]				mFieldLeftSidePos;
		//フィールド右端.
		public float[]				mFieldRightSidePos;
	}
	

	/// <summary>
	/// Areas 0, 1 and 2 select the three arrays, and any other area falls back to stage 0 of area
	/// 0. The stage index must be below Define.STAGE_NUM for the chosen array.
	/// </summary>
	public STAGE_DATE GetStageData( int _areaNo , int _stageNo )
	{
		switch( _areaNo ){
		case 0:
			return mStateData01[ _stageNo ];
		case 1:
			return mStateData02[ _stageNo ];
		case 2:
			return mStateData03[ _stageNo ];
		}
		return mStateData01[ 0 ];
	}

	//オブジェクトのデータ管理最大数取得.
	public int GetObjectMaxNum()
	{
		// MAX_NUM comes after the twelve object types, so its value is the type count, 12.
		return (int)MainStageData.OBJECT_TYPE.MAX_NUM;
	}
}
