/*
 * Spawns at most one power-up item at a time. Each CreateItem call made while no item is active
 * counts up. From the second such call on, or at once in debug mode, it spawns an item above the
 * given position, but only if the player has no skill enabled or in use. The item is parented to
 * this manager, tossed diagonally upward, and stays active until DestroyItem removes it. Init
 * clears the active flag and resets the player's skill.
 */
using UnityEngine;

public class Challenge_ItemManager : SingletonCustom<Challenge_ItemManager>
{
	[SerializeField] private GameObject itemPrefab;
	[SerializeField] private ParticleSystem itemGetEffect;

	const int CREATE_COUNT_MIN = 2;
	const float ITEM_SPEED = 1.5f;
	const float CREATE_HEIGHT_OFFSET = 0.7f;
	const float INITIAL_VELOCITY_Y = 4f;

	// アイテム生成発動済みフラグ
	private bool itemActiveFlg;
	// アイテム生成発動フラグ
	private bool itemCreateFlg;
	// アイテム生成されたオブジェクト
	private GameObject itemObject;

	private GameObject itemBoxObject;

	// アイテム生成フラグを立てるごとにカウントアップ
	private int itemCreateCnt;

	public GameObject CreateItem(Vector3 _pos, bool _debug = false)
	{
		if (IsItemActiveFlg() == false) 
		{
			Debug.Log("アイテムを生成する");

			//カウントアップ
			int createCountMin = CREATE_COUNT_MIN;
			// In debug mode the threshold is 0, so only the skill checks can block creation.
			if(_debug == true){
				createCountMin = 0;
			}

			// The count rises even when the skill check then blocks creation, so blocked calls
			// still move toward the threshold.
			itemCreateCnt ++;

			if (itemCreateCnt >= createCountMin && SingletonCustom<Challenge_PlayerManager>.Instance.GetEnabledSkill() == Challenge_PlayerManager.SKILL_LIST.NONE && SingletonCustom<Challenge_PlayerManager>.Instance.IsUsingSkill() == false) 
			{
				// アイテム生成

				itemCreateFlg = true;
			}

			if(itemCreateFlg == true)
			{
				// Resetting the count means the next item again needs two calls.
				itemCreateCnt = 0;

				itemActiveFlg = true;
				itemCreateFlg = false;

				// アイテム生成位置
				Vector3 createPos = new Vector3(_pos.x, _pos.y + CREATE_HEIGHT_OFFSET, _pos.z);

				// アイテム生成
				itemObject = Instantiate(itemPrefab, createPos, Quaternion.identity) as GameObject;
				itemObject.transform.parent = transform;

				// 飛ばす速度
				CalcManager.mCalcVector2 = new Vector2(UnityEngine.Random.Range(0, 2) * 2 - 1, UnityEngine.Random.Range(0, 2) * 2 - 1) * ITEM_SPEED;
				// 飛ばす
				itemObject.rigidbody.velocity = new Vector3(CalcManager.mCalcVector2.x, INITIAL_VELOCITY_Y, CalcManager.mCalcVector2.y);

				SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.ITEM_APPEAR, false, 0f, 1f, 1f);

				return itemObject;
			}
		}
		// Every path that spawns nothing returns null.
		return null;
	}

	public bool IsItemActiveFlg()
	{
		return itemActiveFlg;
	}

	/// <summary>
	/// Either value of _no runs the same removal. If no item exists, the active flag is left as it
	/// is.
	/// </summary>
	public void DestroyItem(int _no = -1)
	{
		if(_no == -1)
		{
			if(itemObject != null)
			{
				// アイテム削除
				Destroy(itemObject);
				itemActiveFlg = false;
			}
		}
		else
		{
			if(itemObject != null)
			{
				// アイテム削除
				Destroy(itemObject);
				itemActiveFlg = false;
			}
		}
	}

	/// <summary>
	/// _no is not read here. The active flag is cleared without destroying any item object.
	/// </summary>
	public void Init(int _no = -1)
	{
		itemActiveFlg = false;
		SingletonCustom<Challenge_PlayerManager>.Instance.SetSkill(Challenge_PlayerManager.SKILL_LIST.NONE);
	}

	public void PlayItemGetEffect(Vector3 _pos)
	{
		// The effect copy keeps the prefab's own rotation and is parented under this manager.
		ParticleSystem pe = Instantiate (itemGetEffect, _pos, itemGetEffect.transform.rotation) as ParticleSystem;
		pe.transform.parent = transform;
	}
}
