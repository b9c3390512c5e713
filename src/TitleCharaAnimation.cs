/*
 * Cycles a row of photo sprites: each round picks a random slot and slides in a new photo showing
 * a title not currently in use. It then pushes the old photo out the other way and copies the new
 * photo into the slot. The rounds chain through SetState and iTween, with a dummy ValueTo on this
 * object acting as the timer for the hand-over. randCharaNo, useGameTitleNo and charaDefPos are
 * shared by every step. Init creates these arrays, so it must run before PlayAnimation or
 * InitCharaAnimation.
 */
using UnityEngine;

public class TitleCharaAnimation : StateBaseClass
{
	#region フィールド
	[SerializeField]
	private tk2dSpriteController[] charaSprite;		// 写真
	[SerializeField]
	private tk2dSpriteController arriveCharaSprite;	// 新しく来る写真
	[SerializeField]
	private tk2dSpriteCollectionData[] charaSpriteCollection;	// キャラクターのスプライトコレクション
	
	[SerializeField]
	private float CHARA_MOVE_DELAY;	// キャラクター移動
	[SerializeField]
	private float CHARA_MOVE_TIME;		// キャラクター移動
	[SerializeField]
	private float ARRIVE_CHARA_INIT_X;
	
	/// <summary>
	/// World positions captured in Init; every move and reset returns to these.
	/// </summary>
	private Vector3[] charaDefPos;	// 初期のスプライトの座標
	private int randCharaNo;				// ランダムで選ばれたスプライト番号
	/// <summary>
	/// Title number currently shown in each slot; the picker avoids all of them.
	/// </summary>
	private int[] useGameTitleNo;		// 選ばれているゲームタイトル番号
	private int[] defGameTitleNo;		// 初期のゲームタイトル番号
	#endregion
	
		
	// 初期化
	public override void Init()
	{
		// 初期位置を保持
		charaDefPos = new Vector3[charaSprite.Length];
		for(int i = 0; i < charaSprite.Length; i++)
		{
			charaDefPos[i] = charaSprite[i].transform.position;
		}
		
		useGameTitleNo = new int[charaSprite.Length];
		defGameTitleNo = new int[charaSprite.Length];
		for(int i = 0; i < charaSprite.Length; i++)
		{
			// The title number is the last character of the collection name, so only 0–9 fit, and
			// a non-digit makes int.Parse throw. Example: a name ending in "3" gives 3, which must
			// also be that collection's index in charaSpriteCollection.
			defGameTitleNo[i] = useGameTitleNo[i] = int.Parse(charaSprite[i].CollectionData.name.Substring(charaSprite[i].CollectionData.name.Length-1));
		}
		
	}

	// 復帰時処理
	public override void Resume() {}
	
	// アニメーション再生
	public void PlayAnimation()
	{
		// 写真登場ステートに移行
		SetState(StateArriveCharaInit, true);
	}
	
	// 写真登場初期化
	private void StateArriveCharaInit()
	{
		// Any slot can be picked, including the one changed last round.
		randCharaNo = Random.Range(0, charaSprite.Length);
		
		// アイキャッチを表示するゲームタイトル選び
		int rand;
		bool usedFlg;
		// Retries until the title is in no slot, including the picked slot itself, so the photo
		// always changes. With 3 slots showing 0, 1, 2 and 5 collections, only 3 or 4 can come
		// out. There must be more collections than slots, or the loop never ends.
		do
		{
			rand = Random.Range(0, charaSpriteCollection.Length);
			usedFlg = false;
			
			for(int i = 0; i < useGameTitleNo.Length; i++)
			{
				if(useGameTitleNo[i] == rand)
				{
					usedFlg = true;
					break;
				}
			}
		} while(usedFlg);
		useGameTitleNo[randCharaNo] = rand;
		
		arriveCharaSprite.SetCollectionData(charaSpriteCollection[useGameTitleNo[randCharaNo]]);
		// Example: title 4 gives texture "charaTex_4_0".
		arriveCharaSprite.TextureName = "charaTex_" + useGameTitleNo[randCharaNo] + "_0";
		
		// 配置
		arriveCharaSprite.SetPositionX(charaDefPos[randCharaNo].x + ARRIVE_CHARA_INIT_X);
		// Starts offset by ARRIVE_CHARA_INIT_X and slides to the slot's x with easeOutBack, which
		// overshoots slightly.
		arriveCharaSprite.SetPositionY(charaDefPos[randCharaNo].y);
		
		// 写真を移動
		iTween.MoveTo(arriveCharaSprite.gameObject, iTween.Hash(
			iTween.PARAM_LIST.X, charaDefPos[randCharaNo].x,
			iTween.PARAM_LIST.DELAY, CHARA_MOVE_DELAY,
			iTween.PARAM_LIST.TIME, CHARA_MOVE_TIME,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutBack
		));
		
		SetState(StateArriveChara, true);
	}
	
	// 写真登場更新
	private void StateArriveChara()
	{
		// 抜けたらもとの写真をフレームアウトで戻す
		if( arriveCharaSprite.transform.position.x <= charaDefPos[randCharaNo].x + charaSprite[randCharaNo].Size.x)
		{
			// Checked every frame; the old photo starts leaving once the newcomer is within one
			// sprite width of the slot. Example: slot x 0 and width 2 trigger at x ≤ 2.
			SetState(StateLeaveCharaInit, true);
		}
	}
	
	// 元の写真の退場初期化
	private void StateLeaveCharaInit()
	{
		// 元写真のdepthをさげとく
		charaSprite[randCharaNo].transform.localPosition = 
			new Vector3(charaSprite[randCharaNo].transform.localPosition.x, charaSprite[randCharaNo].transform.localPosition.y,
				-1f);
		
		// 元の写真を移動
		iTween.MoveTo(charaSprite[randCharaNo].gameObject, iTween.Hash(
			iTween.PARAM_LIST.X, charaDefPos[randCharaNo].x - ARRIVE_CHARA_INIT_X,
			iTween.PARAM_LIST.TIME, CHARA_MOVE_TIME,
			iTween.PARAM_LIST.EASE_TYPE, iTween.EaseType.easeOutCubic
		));
		
		// ダミータイマー
		iTween.ValueTo(this.gameObject, iTween.Hash(
			iTween.PARAM_LIST.FROM, 0,
			iTween.PARAM_LIST.TO, 0,
			iTween.PARAM_LIST.TIME, CHARA_MOVE_TIME,
			iTween.PARAM_LIST.CALL_UPDATE_METHOD, "Hoge",
			iTween.PARAM_LIST.CALL_END_METHOD, "EndCharaMove"
		));
		
		// The old photo now moves the opposite way at z -1. The dummy ValueTo, with the same
		// CHARA_MOVE_TIME, is what calls EndCharaMove, because the MoveTo has no end callback.
		SetState(StateLeaveChara, true);
	}
	
	/** itweenコンポーネントを呼ぶためのダミーメソッド */
	private void Hoge(float value){}
	
	/** 元のスプライト移動終了で、新しいのもとに戻す */
	private void EndCharaMove()
	{
		// The slot sprite takes the newcomer's collection and texture, then snaps back to its
		// default x and z 0, so it now stands in for the arriving photo.
		charaSprite[randCharaNo].SetCollectionData(arriveCharaSprite.CollectionData);
		charaSprite[randCharaNo].TextureName = arriveCharaSprite.TextureName;
		charaSprite[randCharaNo].SetPositionX(charaDefPos[randCharaNo].x);
		
		// 元写真のdepthを戻す
		charaSprite[randCharaNo].transform.localPosition = 
			new Vector3(charaSprite[randCharaNo].transform.localPosition.x, charaSprite[randCharaNo].transform.localPosition.y,
				0f);
		
		// The arriving sprite goes back to its start offset for the next round.
		arriveCharaSprite.SetPositionX(charaDefPos[randCharaNo].x + ARRIVE_CHARA_INIT_X);
		
		// Starts the next round, so the cycle repeats.
		SetState(StateArriveCharaInit, true);
	}
	
	// 元の写真の退場更新
	private void StateLeaveChara(){}
	
	/** アニメ終了時に初期化 */
	public void InitCharaAnimation()
	{
		// Stopping this object's tweens also cancels the dummy timer.
		iTween.Stop(arriveCharaSprite.gameObject);
		iTween.Stop(charaSprite[randCharaNo].gameObject);
		// The dummy timer too, so its EndCharaMove does not undo this reset.
		iTween.Stop(this.gameObject);
		
		// Restores each slot's title from defGameTitleNo, plus its texture, x and z.
		for(int i = 0; i < charaSprite.Length; i++)
		{
			useGameTitleNo[i] = defGameTitleNo[i];
			charaSprite[i].SetCollectionData(charaSpriteCollection[useGameTitleNo[i]]);
			charaSprite[i].TextureName = "charaTex_" + useGameTitleNo[i] + "_0";
			charaSprite[i].SetPositionX(charaDefPos[i].x);
			charaSprite[i].transform.localPosition = 
				new Vector3(charaSprite[i].transform.localPosition.x, charaSprite[i].transform.localPosition.y,
					0);
			
			// Parks the arriving sprite at its offset from slot 0.
			arriveCharaSprite.SetPositionX(charaDefPos[0].x + ARRIVE_CHARA_INIT_X);
		}
	}

}
