using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// メインのステージ管理. Shows the area's stage (one scene object an area), places the erasers on
/// its anchors, and builds the stage's objects from MainStageData. SaveGameObject writes what a
/// continue reads back: each eraser's state and motion, the eraser in use, and the objects.
/// </summary>
public class MainStageManager : MonoBehaviour
{
	[SerializeField]
	private MainStageData	mStageData;					//ステージの配置データ
	[SerializeField]
	private Main_Stage[]	mStage;						//エリアごとのステージ
	[SerializeField]
	private float			FIELD_LENGTH = 10.0f;		//フィールドの長さ
	[SerializeField]
	private float			FIELD_ADD_LENGTH = 2.0f;	//奥へ伸ばす１回分の長さ

	private const string	ERASER_PREF_NAME = "MainObjectEraser";	//消しゴムのPrefab
	private const string	OBJECT_PREF_PATH = "MainObject/";		//オブジェクトのPrefab（種類の名前）
	private const int		ENEMY_ERASER_NUM = 45;					//敵の消しゴム数（１タイトル５体）

	private int					mAreaNo;
	private int					mFieldAddNum;
	private MainObjectEraser[]	mEraser;
	private List<MainObjectBase>	mObject = new List<MainObjectBase>();
	private List<int>			mObjectDataNo = new List<int>();		//オブジェクトの配置データ番号

	/// <summary>
	/// A fixed stage: the layout of that area and stage with two erasers.
	/// </summary>
	public void CreateStage( int _areaNo, int _stageNo )
	{
		CreateEndlessStage( _areaNo, _stageNo, true, 0, 2 );
	}

	/// <summary>
	/// _flg is single mode. The layout is that area's stage _stageNo % Define.STAGE_NUM; its first
	/// _objNum objects are placed (0: all), or on a single player continue the saved ones.
	/// </summary>
	public void CreateEndlessStage( int _areaNo, int _stageNo, bool _flg, int _objNum, int _playerNum )
	{
		mAreaNo = _areaNo;
		for( int i = 0; i < mStage.Length; i++ ){
			mStage[ i ].gameObject.SetActive( i == mAreaNo );
		}

		MainStageData.STAGE_DATE data = mStageData.GetStageData( mAreaNo, _stageNo % Define.STAGE_NUM );
		mFieldAddNum = data.mFieldAddNum;

		// 続きからは保存した消しゴムを使う
		if( _flg && PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 1 ){
			PuckStatusManager.SetUsePuckNo( PlayerPrefs.GetInt( "SAVE_ERASER_TYPE" ) );
			PuckStatusManager.SetUseEraserColor( PlayerPrefs.GetInt( "SAVE_ERASER_COLOR_TYPE" ) );
		}

		// 消しゴムはステージごとに作る（敵はステージで変わる）
		if( mEraser == null ){
			CreateEraser( _flg, _playerNum );
		}

		if( _flg && PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 1 ){
			for( int i = 0; i < PlayerPrefs.GetInt( "SAVE_OBJECT_NUM" ); i++ ){
				CreateObject( data, PlayerPrefs.GetInt( "SAVE_OBJECT_DATA_NO" + i ) );
				mObject[ i ].transform.localPosition = PlayerPrefsCustom.GetVector3( "SAVE_OBJECT_POSITION" + i );
				mObject[ i ].transform.localEulerAngles = PlayerPrefsCustom.GetVector3( "SAVE_OBJECT_ROTATION" + i );
			}
		}else{
			for( int i = 0; i < data.mCreateObjData.Length && ( _objNum == 0 || i < _objNum ); i++ ){
				CreateObject( data, i );
			}
		}
	}

	/// <summary>
	/// Player 0 uses the chosen eraser, the single mode enemy GetEnemyEraserNo, multiplayer each
	/// player's choice. Eraser numbers pack six a title, enemy numbers five.
	/// </summary>
	private void CreateEraser( bool _singleFlg, int _playerNum )
	{
		mEraser = new MainObjectEraser[ _playerNum ];
		for( int i = 0; i < _playerNum; i++ ){
			Transform anchor = mStage[ mAreaNo ].GetCreateEraserTransform( _playerNum, i );
			mEraser[ i ] = ( (GameObject)Instantiate( Resources.Load( ERASER_PREF_NAME ), anchor.position, anchor.rotation ) ).GetComponent<MainObjectEraser>();
			mEraser[ i ].transform.parent = transform;

			if( !_singleFlg ){
				CalcManager.mCalcInt = PuckStatusManager.GetMultiUseEraserNo( i );
			}else if( i == 0 ){
				CalcManager.mCalcInt = PuckStatusManager.GetUsePuckNo();
			}else{
				CalcManager.mCalcInt = GetEnemyEraserNo() / 5 * 6 + GetEnemyEraserNo() % 5;
			}

			//見た目
			GameObject model = SingletonCustom<EraserObjectManager>.Instance.GetEraserObject( (EraserObjectManager.GAME_TITLE_LIST)( CalcManager.mCalcInt / 6 ), CalcManager.mCalcInt % 6 );
			GameObject eraserObject = (GameObject)Instantiate( model, mEraser[ i ].transform.position, model.transform.rotation );
			eraserObject.transform.parent = mEraser[ i ].transform;
		}

		SingletonCustom<MainEraserManager>.Instance.SetPlayerNum( _playerNum );
		SingletonCustom<MainEraserManager>.Instance.SetEraser( mEraser );
	}

	//配置データの_no番目のオブジェクトを作る
	private void CreateObject( MainStageData.STAGE_DATE _data, int _no )
	{
		MainStageData.CREATE_OBJ_DATE createData = _data.mCreateObjData[ _no ];
		MainObjectBase obj = ( (GameObject)Instantiate( Resources.Load( OBJECT_PREF_PATH + createData.mType ) ) ).GetComponent<MainObjectBase>();
		obj.transform.parent = mStage[ mAreaNo ].transform;
		obj.transform.localPosition = createData.mCreatePos;
		obj.SetObjectType( (int)createData.mType );
		// 移動ベクトルがないものは動かさない
		if( createData.mMoveDir != Vector3.zero ){
			obj.SetMoveDir( createData.mMoveDir );
		}
		mObject.Add( obj );
		mObjectDataNo.Add( _no );
	}

	/// <summary>
	/// The stage's objects and erasers go; the next stage makes its own.
	/// </summary>
	public void AllDeleteObject()
	{
		for( int i = 0; i < mObject.Count; i++ ){
			mObject[ i ].ObjectDestroy();
		}
		mObject.Clear();
		mObjectDataNo.Clear();
		for( int i = 0; mEraser != null && i < mEraser.Length; i++ ){
			Destroy( mEraser[ i ].gameObject );
		}
		mEraser = null;
	}

	/// <summary>
	/// 続きから用のセーブ. The eraser keys are what MainObjectEraser.STATE_APPER, MainEraserManager
	/// and Scene_PuckSelect read; the object keys are read back by CreateEndlessStage.
	/// </summary>
	public void SaveGameObject()
	{
		for( int i = 0; i < SingletonCustom<MainEraserManager>.Instance.GetPlayerNum(); i++ ){
			MainObjectEraser eraser = SingletonCustom<MainEraserManager>.Instance.GetEraser( i );
			// The state is saved by its method name, e.g. "StateStandby".
			PlayerPrefs.SetString( "SAVE_ERASER_STATE" + i, eraser.GetStateMethod().Method.Name );
			PlayerPrefsCustom.SetVector3( "SAVE_ERASER_POSITION" + i, eraser.transform.localPosition );
			PlayerPrefsCustom.SetVector3( "SAVE_ERASER_ROTATION" + i, eraser.transform.localEulerAngles );
			PlayerPrefsCustom.SetVector3( "SAVE_ERASER_VELOCITY" + i, eraser.rigidbody.velocity );
			PlayerPrefsCustom.SetVector3( "SAVE_ERASER_ANGULARVELOCITY" + i, eraser.rigidbody.angularVelocity );
		}
		PlayerPrefs.SetInt( "SAVE_ERASER_TYPE", PuckStatusManager.GetUsePuckNo() );
		PlayerPrefs.SetInt( "SAVE_ERASER_COLOR_TYPE", PuckStatusManager.GetUseEraserColor() );

		PlayerPrefs.SetInt( "SAVE_OBJECT_NUM", mObject.Count );
		for( int i = 0; i < mObject.Count; i++ ){
			PlayerPrefs.SetInt( "SAVE_OBJECT_DATA_NO" + i, mObjectDataNo[ i ] );
			PlayerPrefsCustom.SetVector3( "SAVE_OBJECT_POSITION" + i, mObject[ i ].transform.localPosition );
			PlayerPrefsCustom.SetVector3( "SAVE_OBJECT_ROTATION" + i, mObject[ i ].transform.localEulerAngles );
		}
	}

	public float GetFieldLength()
	{
		return FIELD_LENGTH + mFieldAddNum * FIELD_ADD_LENGTH;
	}

	public int GetFieldAddNum( int _areaNo, int _stageNo )
	{
		return mStageData.GetStageData( _areaNo, _stageNo ).mFieldAddNum;
	}

	/// <summary>
	/// The single mode enemy follows the endless stage: five a title, the fifth (a boss stage) last,
	/// e.g. stage 7 gives 7 (title 1, slot 2).
	/// </summary>
	public int GetEnemyEraserNo()
	{
		return GameSaveData.LoadEndlessNowData() % ENEMY_ERASER_NUM;
	}

	public GameObject NowStageObject()
	{
		return mStage[ mAreaNo ].gameObject;
	}
}
