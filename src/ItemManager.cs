/*
 * Spawns and tracks one skill item and one life-up item for each player slot, up to four slots,
 * plus a single item box, all parented under this manager. CreateItem is the entry point. In solo
 * play it counts calls per slot, rolls a chance that rises after each miss, and takes either the
 * skill-item path or CreateLifeUpItem. Multi mode skips the roll. Active flags block further
 * spawns until DestroyItem or DestroyLifeUpItem clears them, and Init or InitLifeUpItem resets the
 * per-slot counter and chance that both item kinds share. SaveItemInfo writes this per-slot state
 * to PlayerPrefs, and Start reads it back when continuing.
 */
using UnityEngine;

public class ItemManager : SingletonCustom<ItemManager>  {

	// パラメータ
	private const int		ITEMBOX_MIN_CREATE_COUNT		= 4;		// アイテムボックス出現最小カウント数
	/// <summary>
	/// Used as the exclusive upper bound of Random.Range, so a life-up roll succeeds only when it
	/// returns 0, a 1 in 20 chance.
	/// </summary>
	private const	int		LIFEUP_CREATE_PERCENTAGE	= 20;		// ライフアップアイテムの出現確率
	/// <summary>
	/// A slot's chance roll starts only once its call count reaches this, so the third solo call is
	/// the first eligible one.
	/// </summary>
	private const	int		CREATE_COUNT_MIN			= 3;		// 出現最小カウント数
	/// <summary>
	/// Both the starting chance and the step added after each failed roll. The roll gives 0 to 99
	/// and is compared with &lt;=, so 50 passes 51 times in 100, and 100 or more always passes.
	/// </summary>
	private const int		ADD_CREATE_PERCENTAGE		= 50;       // 上昇する出現確率
	/// <summary>
	/// Horizontal spawn speed on each axis; ItemObject clamps x and z to the same 1.5, so a fresh
	/// item's sideways speed is not cut.
	/// </summary>
	private	const	float	ITEM_SPEED					= 1.5f;		// 出現速度
	private	const	float	CREATE_HEIGHT_OFFSET		= 0.7f;		// 生成する高さのオフセット
	private	const	float	INITIAL_VELOCITY_Y			= 4.0f;		// 生成時の上昇量
	/// <summary>
	/// Sizes every per-slot array, so every slot index _no passed in must be 0 to 3.
	/// </summary>
	private const	int		PLAYER_MAX					= 4;		// プレイヤーの最大数

	// Prefab
	[SerializeField]
	private GameObject[]			itemPrefab;				// 各エディタにあたるPrefab
	[SerializeField]
	private ParticleSystem[]		itemGetEffect;			// アイテム取得時のエフェクト
	[SerializeField]
	private GameObject				itemBoxPrefab;			// アイテムボックスのPrefab
	[SerializeField]
	private GameObject[]			lifeUpItemPrefab;		// 体力回復アイテムのPrefab
	[SerializeField]
	private ParticleSystem[]		lifeUpItemGetEffect;	// アイテム取得時のエフェクト
	[SerializeField]
	private ParticleSystem			itemBoxEffect;			// アイテムボックス打破時エフェクト

	// データ
	private bool[]					itemActiveFlg;			// アイテム有効フラグ
	private bool[]					itemCreateFlg;			// アイテム生成フラグ
	private GameObject[]			itemObject;				// アイテムのインスタンス
	private GameObject				itemBoxObject;			// アイテムボックスのインスタンス
	private int[]					itemCreateCnt;			// アイテム出現回数
	/// <summary>
	/// Percent chance for the next eligible roll; it only rises on a miss and drops back to 50
	/// through Init, InitLifeUpItem or a restore.
	/// </summary>
	private int[]					createPercentage;		// アイテム出現確率％	
	/// <summary>
	/// Applied as a local position after parenting, so it is relative to this manager.
	/// </summary>
	private Vector3					ITEMBOX_CREATE_POS		= new Vector3( 0, -6.5f, 4.5f );
	/// <summary>
	/// Starts at the threshold so the first CreateItemBox call in solo play spawns a box at once.
	/// </summary>
	private int						itemBoxCreateCnt		= ITEMBOX_MIN_CREATE_COUNT;
	/// <summary>
	/// While true, AddItemBoxCreateCount stops counting.
	/// </summary>
	private bool					itemBoxActiveFlg;			// アイテムボックスアクティブフラグ
	private bool[]					lifeUpItemActiveFlg;		// ライフアップアイテム有効フラグ
	private bool[]					lifeUpItemCreateFlg;		// ライフアップアイテム生成フラグ
	private GameObject[]			lifeUpItemObject;			// ライフアップアイテムのインスタンス

	/// <summary>
	/// Every per-slot array is allocated here, so no other method may run on this manager before
	/// Start.
	/// </summary>
	void Start()
	{
		itemActiveFlg = new bool[ PLAYER_MAX ];
		itemCreateFlg = new bool[ PLAYER_MAX ];

		itemObject = new GameObject[ PLAYER_MAX ];

		itemCreateCnt = new int[ PLAYER_MAX ];
		createPercentage = new int[ PLAYER_MAX ];
		lifeUpItemActiveFlg = new bool[ PLAYER_MAX ];
		lifeUpItemCreateFlg = new bool[ PLAYER_MAX ];
		lifeUpItemObject = new GameObject[ PLAYER_MAX ];
		for( int i = 0; i < createPercentage.Length; i++ ) {
			createPercentage[ i ] = ADD_CREATE_PERCENTAGE;
		}

		// コンテニュー時はアイテムState情報を読み込みます
		if( PlayerPrefs.GetInt( "CONTINUE_FLG" ) == 1 ) {
			// On continue, each slot that had an item is recreated at its saved position; the
			// saved counter and chance are applied afterwards.
			for( int i = 0; i < PLAYER_MAX; i++ ) {
				itemActiveFlg[ i ] = System.Convert.ToBoolean( PlayerPrefs.GetInt( "SAVE_ITEM_ACTIVE" + i, 0 ) );
				if( itemActiveFlg[ i ] == true ) {
					// アイテムを持っていた場合は出現状態にして、読み込んだ座標にスキルアイテムを生成します
					itemCreateCnt[ i ]		= CREATE_COUNT_MIN;
					// The preset count and 100 percent make CreateItem's roll pass: the call
					// raises the count to 4, which is at least 3, and every value from 0 to 99 is
					// <= 100.
					createPercentage[ i ]	= 100;
					itemCreateFlg[ i ]		= true;
					// Cleared so that CreateItem's active check lets the spawn go ahead;
					// CreateItem sets the flag true again when it instantiates.
					itemActiveFlg[ i ]		= false;
					SingletonCustom<MainEraserManager>.Instance.SetSkill( i, MainEraserManager.SKILL_LIST.NONE );
					CreateItem( i, PlayerPrefsCustom.GetVector3( "SAVE_ITEM_POS" + i ) );
				}
				lifeUpItemActiveFlg[ i ] = System.Convert.ToBoolean( PlayerPrefs.GetInt( "SAVE_LIFE_UP_ITEM_ACTIVE" + i, 0 ) );
				if( lifeUpItemActiveFlg[ i ] == true ) {
					// アイテムを持っていた場合は出現状態にして、読み込んだ座標にライフアップアイテムを生成します
					itemCreateCnt[ i ]				= CREATE_COUNT_MIN;
					createPercentage[ i ]			= 100;
					lifeUpItemCreateFlg[ i ]		= true;
					lifeUpItemActiveFlg[ i ]		= false;
					CreateItem( i, PlayerPrefsCustom.GetVector3( "SAVE_LIFE_UP_ITEM_POS" + i ) );
				}
				// Read after any recreation, these saved values replace the counter and chance
				// that CreateItem just changed, so the slot resumes its pre-save odds.
				itemCreateFlg[i]	= System.Convert.ToBoolean( PlayerPrefs.GetInt( "SAVE_ITEM_CREATE_FLG" + i, 0 ) );
				itemCreateCnt[i]	= PlayerPrefs.GetInt( "SAVE_ITEM_CREATE_COUNT" + i, 0 );
				createPercentage[i] = PlayerPrefs.GetInt( "SAVE_ITEM_PERCENTAGE" + i, ADD_CREATE_PERCENTAGE );
			}
		}
	}

	// *********************************************************************
	// アイテムインスタンス生成
	//  引数		int  	_no					: アイテム番号
	//				Vector3 _pos				: 生成座標
	//				bool    _multiModeFlg		: マルチモードフラグ
	//				bool	_debug				: デバッグモード
	//				bool	_lifeUpDebug		: ライフアップアイテム生成
	//				戻り値		GameObject		: 生成したアイテム
	// *********************************************************************
	public GameObject CreateItem( int _no,Vector3 _pos, bool _multiModeFlg = false, bool _debug = false, bool _lifeUpDebug = false )
	{
		// マルチモードかどうか
		if( !_multiModeFlg ) {

			// それぞれの番号のアイテムがアクティブでなかったら、生成する
			if( !IsItemActiveFlg( _no ) && !IsLifeUpItemActiveFlg( _no ) ) {

				// In solo play, calls are counted per slot, and the chance roll happens only once
				// the count reaches this minimum.
				int cnt = CREATE_COUNT_MIN;

				// デバッグモードだったら最小生成回数0、出現確率は常に100%
				if( _debug ) {
					// Debug makes every call eligible, and with 100 percent every roll passes.
					cnt = 0;
					createPercentage[ _no ] = 100;
				}

				// アイテム生成回数加算
				itemCreateCnt[ _no ]++;

				// アイテム生成可能状態かどうか
				if( itemCreateCnt[ _no ] >= cnt ) {

					// アイテム生成確率判定
					if( Random.Range( 0, 100 ) <= createPercentage[ _no ] ) {

						// ライフアップアイテム生成フラグ判定
						if( _no == 0 ) {
							// Only slot 0 can get a life-up item: a 1 in 20 roll, or forced by
							// _lifeUpDebug. When it wins, the skill-item flag is not set in this
							// call.
							if( Random.Range( 0, LIFEUP_CREATE_PERCENTAGE ) == 0 || _lifeUpDebug ) {
								lifeUpItemCreateFlg[ _no ] = true;
							} else {
								// A skill item is flagged only when the slot holds no skill and no
								// skill is in use; otherwise the passed roll yields no spawn and
								// the chance is not raised.
								if( SingletonCustom<MainEraserManager>.Instance.GetEnabledSkill( _no ) == MainEraserManager.SKILL_LIST.NONE
								&& !SingletonCustom<MainEraserManager>.Instance.IsUsingSkill() ) {
									itemCreateFlg[ _no ] = true;
								}
							}
						} else {
							if( SingletonCustom<MainEraserManager>.Instance.GetEnabledSkill( _no ) == MainEraserManager.SKILL_LIST.NONE
							&& !SingletonCustom<MainEraserManager>.Instance.IsUsingSkill() ) {
								itemCreateFlg[ _no ] = true;
							}
						}
					} else {
						// 確率を上げる
						createPercentage[ _no ] += ADD_CREATE_PERCENTAGE;
					}
				}

				// Checked even when no roll happened this call, so a life-up flag set earlier wins
				// over a pending skill item and is consumed here.
				if( lifeUpItemCreateFlg[ _no ] == true ) {

					// 確率計算の有無に関わらず、LIFEUPアイテムが出現する可能性がある場合は必ず落とす
					return CreateLifeUpItem( _no, _pos );
				} else if( itemCreateFlg[ _no ] == true ) {

					// 生成フラグが立ってたら、アイテム有効フラグを立てて、Prefabから指定座標にインスタンスを生成
					itemActiveFlg[ _no ] = true;
					itemCreateFlg[ _no ] = false;
					// Spawned 0.7 above _pos from the prefab at the slot's index, so itemPrefab
					// needs an entry for each slot used.
					itemObject[ _no ] = ( GameObject )Instantiate( itemPrefab[ _no ], new Vector3( _pos.x, _pos.y + CREATE_HEIGHT_OFFSET, _pos.z ), Quaternion.identity );
					itemObject[ _no ].transform.parent = transform;

					// 力を調節する
					CalcManager.mCalcVector2 = new Vector2( ( Random.Range( 0, 2 ) * 2 - 1 ), ( Random.Range( 0, 2 ) * 2 - 1 ) ) * ITEM_SPEED;
					// Each horizontal axis is -1 or +1 times 1.5, giving one of four diagonal
					// directions, while y starts at 4; for example, rolls of 0 and 1 give (-1.5,
					// 4, 1.5).
					itemObject[ _no ].rigidbody.velocity = new Vector3( CalcManager.mCalcVector2.x, INITIAL_VELOCITY_Y, CalcManager.mCalcVector2.y );

					// アイテム出現時に流す効果音
					SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ITEM_APPEAR, false, 0.0f, 1.0f, 1.0f );

					return itemObject[ _no ];
				}
			}
		} else {

			// マルチモードであれば出現確率は100%
			// それぞれの番号のアイテムがアクティブでなかったら、生成する
			if( !IsItemActiveFlg( _no ) && SingletonCustom<MainEraserManager>.Instance.GetEnabledSkill( _no ) == MainEraserManager.SKILL_LIST.NONE ) {

				// 生成フラグが立ってたら、アイテム有効フラグを立てて、Prefabから指定座標にインスタンスを生成
				itemActiveFlg[ _no ] = true;
				// Multi mode has no count or roll: it spawns whenever the slot has no active item
				// and no skill, and it ignores life-up state.
				itemCreateFlg[ _no ] = false;
				itemObject[ _no ] = ( GameObject )Instantiate( itemPrefab[ _no ], new Vector3( _pos.x, _pos.y + CREATE_HEIGHT_OFFSET, _pos.z ), Quaternion.identity );
				itemObject[ _no ].transform.parent = transform;

				// 力を調節する
				CalcManager.mCalcVector2 = new Vector2( ( Random.Range( 0, 2 ) * 2 - 1 ), ( Random.Range( 0, 2 ) * 2 - 1 ) ) * ITEM_SPEED;
				// 宇宙ステージだけ上下移動のみ
				if( Scene_MultiStageSelect.GetSelectStageNo() == 3 ) {
					// On stage 3 the x component is 0, so the item moves sideways only along z.
					CalcManager.mCalcVector2 = new Vector2( 0, ( Random.Range( 0, 2 ) * 2 - 1 ) ) * ITEM_SPEED;
				}
				itemObject[ _no ].rigidbody.velocity = new Vector3( CalcManager.mCalcVector2.x, INITIAL_VELOCITY_Y, CalcManager.mCalcVector2.y );

				// アイテムボックスなしでエフェクトが出せる様に変更する
				PlayItemBoxEffect( _pos );

				// アイテム出現時に流す効果音
				SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ITEM_APPEAR, false, 0.0f, 1.0f, 1.0f );

				return itemObject[ _no ];
			}
		}
		// Null when nothing spawned: an item was already active, the count was below the minimum,
		// the roll failed or no flag was set.
		return null;
	}
	
	// *********************************************************************
	// ライフアップアイテムインスタンス生成
	//  引数		int  	_no					: アイテム番号
	//				Vector3 _pos				: 生成座標
	//				戻り値		GameObject		: 生成したアイテム
	// *********************************************************************
	public GameObject CreateLifeUpItem( int _no, Vector3 _pos )
	{
		Debug.Log( "CreateLifeUpItem" );
		// アイテム有効フラグを立てて、Prefabから指定座標にインスタンスを生成
		lifeUpItemActiveFlg[ _no ] = true;
		// The slot is marked active before spawning, so CreateItem refuses another spawn for it
		// until DestroyLifeUpItem runs; a direct call here bypasses every count and roll.
		lifeUpItemCreateFlg[ _no ] = false;
		// Solo rolls reach this only for slot 0, but a restore can reach it for any slot, so
		// lifeUpItemPrefab needs an entry per slot.
		lifeUpItemObject[ _no ] = ( GameObject )Instantiate( lifeUpItemPrefab[ _no ], new Vector3( _pos.x, _pos.y + CREATE_HEIGHT_OFFSET, _pos.z ), Quaternion.identity );
		lifeUpItemObject[ _no ].transform.parent = transform;

		// 力を調節する
		CalcManager.mCalcVector2 = new Vector2( ( Random.Range( 0, 2 ) * 2 - 1 ), ( Random.Range( 0, 2 ) * 2 - 1 ) ) * ITEM_SPEED;
		// Applies the same stage-3 rule as the multi path.
		if( Scene_MultiStageSelect.GetSelectStageNo() == 3 ) {
			CalcManager.mCalcVector2 = new Vector2( 0, ( Random.Range( 0, 2 ) * 2 - 1 ) ) * ITEM_SPEED;
		}
		lifeUpItemObject[ _no ].rigidbody.velocity = new Vector3( CalcManager.mCalcVector2.x, INITIAL_VELOCITY_Y, CalcManager.mCalcVector2.y );

		// アイテム出現時に流す効果音
		SingletonCustom<AudioManager>.Instance.SePlay( AudioManager.SE_INDEX.ITEM_APPEAR, false, 0.0f, 1.0f, 1.0f );

		return lifeUpItemObject[ _no ];
	}

	// *********************************************************************
	// アイテムインスタンス有効状態フラグ取得
	//  引数		int  					: アイテム番号
	//				戻り値	bool			: アイテムが存在しているか
	// *********************************************************************
	public bool IsItemActiveFlg( int _no )
	{
		return itemActiveFlg[ _no ];
	}

	// *********************************************************************
	// アイテムインスタンス破棄
	//  引数		int  		_no			: アイテム番号( 全破棄の場合 -1 )
	//				戻り値		none
	// *********************************************************************
	public void DestroyItem( int _no = -1 )
	{
		// With -1 every slot's object is destroyed; only the active flag is cleared, so the
		// counter and chance persist until Init.
		if( _no == -1 ) {
			// 全アイテムの破棄
			for( int i = 0; i < itemObject.Length; i++ ) {
				if( itemObject != null ) {
					Destroy( itemObject[ i ] );
					itemActiveFlg[ i ] = false;
				}
			}
		} else {
			// 指定アイテムの破棄
			if( itemObject != null ) {
				Destroy( itemObject[ _no ] );
				itemActiveFlg[ _no ] = false;
			}
		}
	}

	// *********************************************************************
	// ライフアップアイテムインスタンス有効状態フラグ取得
	//  引数		int  					: アイテム番号
	//				戻り値	bool			: アイテムが存在しているか
	// *********************************************************************
	public bool IsLifeUpItemActiveFlg( int _no )
	{
		return lifeUpItemActiveFlg[ _no ];
	}


	// *********************************************************************
	// ライフアップアイテムインスタンス破棄
	//  引数		int  		_no			: アイテム番号( 全破棄の場合 -1 )
	//				戻り値		none
	// *********************************************************************
	public void DestroyLifeUpItem( int _no = -1 )
	{
		Debug.Log( "DestroyLifeUpItem : " + _no );
		// Life-up counterpart of DestroyItem; the shared counter and chance are left for
		// InitLifeUpItem.
		if( _no == -1 ) {
			// 全アイテムの破棄
			for( int i = 0; i < lifeUpItemObject.Length; i++ ) {
				if( lifeUpItemObject != null ) {
					Destroy( lifeUpItemObject[ i ] );
					lifeUpItemActiveFlg[ i ] = false;
				}
			}
		} else {
			// 指定アイテムの破棄
			if( lifeUpItemObject != null ) {
				Destroy( lifeUpItemObject[ _no ] );
				lifeUpItemActiveFlg[ _no ] = false;
			}
		}
	}

	// *********************************************************************
	// アイテムの変数等初期化
	//  引数		int  		_no			: アイテム番号( 全初期化の場合 -1 )
	//				戻り値		none
	// *********************************************************************
	public void Init( int _no = -1 )
	{
		// 初期化する対象のアイテムがあるか
		if( _no == -1 ) {
			// 全アイテムの初期化
			for( int i = 0; i < PLAYER_MAX; i++ ) {
				SingletonCustom<MainEraserManager>.Instance.SetSkill( i, MainEraserManager.SKILL_LIST.NONE );
			}
			// With -1 every slot's skill is cleared first, then the skill-item state; life-up
			// flags stay as they are, but the shared counter and chance are reset.
			for( int i = 0; i < PLAYER_MAX; i++ ) {
				itemActiveFlg[ i ] = false;
				itemCreateFlg[ i ] = false;
				createPercentage[ i ] = ADD_CREATE_PERCENTAGE;
				itemCreateCnt[ i ] = 0;
			}
		} else {
			// 指定アイテムの初期化
			itemActiveFlg[ _no ] = false;
			itemCreateFlg[ _no ] = false;
			createPercentage[ _no ] = ADD_CREATE_PERCENTAGE;
			itemCreateCnt[ _no ] = 0;
			SingletonCustom<MainEraserManager>.Instance.SetSkill( _no, MainEraserManager.SKILL_LIST.NONE );
		}
	}

	// *********************************************************************
	// ライフアップアイテムの変数等初期化
	//  引数		int  		_no			: アイテム番号( 全初期化の場合 -1 )
	//				戻り値		none
	// *********************************************************************
	public void InitLifeUpItem( int _no = -1 )
	{
		// 初期化する対象のアイテムがあるか
		if( _no == -1 ) {
			// 全アイテムの初期化
			for( int i = 0; i < PLAYER_MAX; i++ ) {
				lifeUpItemActiveFlg[ i ] = false;
				lifeUpItemCreateFlg[ i ] = false;
				// The counter and chance are shared with the skill item, so resetting a life-up
				// slot also restarts the skill item's count for that slot.
				createPercentage[ i ] = ADD_CREATE_PERCENTAGE;
				itemCreateCnt[ i ] = 0;
			}
		} else {
			// 指定アイテムの初期化
			lifeUpItemActiveFlg[ _no ] = false;
			lifeUpItemCreateFlg[ _no ] = false;
			createPercentage[ _no ] = ADD_CREATE_PERCENTAGE;
			itemCreateCnt[ _no ] = 0;
		}
	}

	// *********************************************************************
	// アイテムエフェクトの発生
	//  引数		int  		_no			: アイテム番号
	//				Vector3		_pos		: 再生座標
	//				戻り値		none
	// *********************************************************************
	public void PlayItemGetEffect( int _no, Vector3 _pos )
	{
		( Instantiate( itemGetEffect[ _no ], _pos, itemGetEffect[ _no ].transform.rotation ) as ParticleSystem ).transform.parent = transform;
	}

	// *********************************************************************
	// ライフアップアイテムエフェクトの発生
	//  引数		int  		_no			: アイテム番号
	//				Vector3		_pos		: 再生座標
	//				戻り値		none
	// *********************************************************************
	public void PlayLifeUpItemGetEffect( int _no, Vector3 _pos )
	{
		( Instantiate( lifeUpItemGetEffect[ _no ], _pos, lifeUpItemGetEffect[ _no ].transform.rotation ) as ParticleSystem ).transform.parent = transform;
	}

	// *********************************************************************
	// アイテム情報保存
	//  引数		none
	//				戻り値		none
	// *********************************************************************
	public void SaveItemInfo()
	{
		// Writes one key set per slot, suffixed with the slot index, matching the keys Start reads
		// on continue.
		for( int i = 0; i < PLAYER_MAX; i++ ) {
			PlayerPrefs.SetInt( "SAVE_ITEM_ACTIVE" + i, System.Convert.ToInt32( itemActiveFlg[ i ] ) );
			PlayerPrefs.SetInt( "SAVE_ITEM_CREATE_FLG" + i, System.Convert.ToInt32( itemCreateFlg[ i ] ) );
			PlayerPrefs.SetInt( "SAVE_ITEM_CREATE_COUNT" + i, itemCreateCnt[ i ] );
			PlayerPrefs.SetInt( "SAVE_ITEM_PERCENTAGE" + i, createPercentage[ i ] );
			// A position is written only for an active item; Start reads a position only when the
			// matching active key is 1.
			if( itemActiveFlg[ i ] ) {
				PlayerPrefsCustom.SetVector3( "SAVE_ITEM_POS" + i, itemObject[ i ].transform.position );
			}

			PlayerPrefs.SetInt( "SAVE_LIFE_UP_ITEM_ACTIVE" + i, System.Convert.ToInt32( lifeUpItemActiveFlg[ i ] ) );
			if( lifeUpItemActiveFlg[ i ] ) {
				PlayerPrefsCustom.SetVector3( "SAVE_LIFE_UP_ITEM_POS" + i, lifeUpItemObject[ i ].transform.position );
			}
		}
	}

	// *********************************************************************
	// ソロモードでアイテムボックス生成
	//  引数		なし
	//				戻り値		なし
	// *********************************************************************
	public void CreateItemBox()
	{
		// ソロモードでアイテムボックスを生成できるか
		if( PlayerPrefs.GetInt( "SINGLE_MODE_FLG" ) == 0 && itemBoxCreateCnt >= ITEMBOX_MIN_CREATE_COUNT ) {

			// 既にインスタンスが生成されていれば削除
			if( itemBoxObject != null ) {
				// A new box replaces any previous instance rather than adding a second one.
				Destroy( itemBoxObject );
			}

			// アイテムボックスを生成＆生成カウントをリセット
			itemBoxObject = ( GameObject )Instantiate( itemBoxPrefab, Vector3.zero, itemBoxPrefab.transform.rotation );
			itemBoxObject.transform.parent = transform;
			itemBoxObject.transform.localPosition = ITEMBOX_CREATE_POS;

			itemBoxActiveFlg = true;
			// The count restarts at 0 and stays there while the box is active, so after
			// DestroyItemBox four AddItemBoxCreateCount calls are needed before the next box.
			itemBoxCreateCnt = 0;
		}
	}

	// *********************************************************************
	// ソロモードでアイテムボックス破棄
	//  引数		なし
	//				戻り値		なし
	// *********************************************************************
	public void DestroyItemBox()
	{
		if( itemBoxObject != null ) {
			Destroy( itemBoxObject );
		}
		itemBoxActiveFlg = false;
		// Resetting to 0 means the next box needs four fresh counts, unlike the starting value of
		// 4.
		itemBoxCreateCnt = 0;
	}

	// *********************************************************************
	// アイテムボックスの生成カウント
	//  引数		なし
	//				戻り値		なし
	// *********************************************************************
	public void AddItemBoxCreateCount()
	{
		// アイテムボックスがアクティブでなければ加算
		if( !itemBoxActiveFlg ) {
			itemBoxCreateCnt++;
		}
	}

	// *********************************************************************
	// アイテムボックス破壊エフェクトの発生
	//  引数		Vector3			_pos			: 生成座標
	//				戻り値		none
	// *********************************************************************
	public void PlayItemBoxEffect( Vector3 _pos )
	{
		// This effect is not parented, unlike the item-get effects.
		Instantiate( itemBoxEffect, _pos, itemBoxEffect.transform.rotation );
	}
}
