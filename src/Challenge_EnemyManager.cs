/*
 * Runs the enemy turns. When the stage reports an enemy turn and every body on the board has come
 * to rest, including the player's eraser, one enemy that has not dropped is launched toward the
 * eraser with a small random angle error. The manager then waits until all enemies stop or all
 * have dropped. At that point it reports the enemy phase as ended to the stage manager and moves
 * on to the next enemy still on the board. Freezing, or any clear or failure state from the stage
 * manager, suspends this cycle.
 */
using UnityEngine;

public class Challenge_EnemyManager : SingletonCustom<Challenge_EnemyManager>
{
	[SerializeField] private Challenge_Enemy[] mEnemy;
	/// <summary>
	/// Given in degrees. Awake turns it into a radian range for the random tilt, so 5 gives about
	/// ±0.087 rad.
	/// </summary>
	[SerializeField] private float ENEMY_ERROR = 5f;
	private int mEnemyNo;
	private float ENEMY_DIR_TILT;
	private bool mShotFlg;
	private bool mFreezeFlg;

	void Awake()
	{
		ENEMY_DIR_TILT = Mathf.Deg2Rad * ENEMY_ERROR;

		for (int i = 0; i < mEnemy.Length; i++) {
			// Each enemy starts in its stop-check state, so IsAllEnemyStop can become true once
			// the enemies settle.
			mEnemy [i].STATE_STOP_CHECK ();
		}

		mEnemyNo = 0;
	}

	void Update()
	{
		if (SingletonCustom<Challenge_StageManager>.Instance.IsGameClear() || SingletonCustom<Challenge_StageManager>.Instance.IsGameFailed() || SingletonCustom<Challenge_StageManager>.Instance.IsGameOnceFaile ()) {
			return;
		}

		if (mFreezeFlg == true) {
			// While frozen, the enemy phase is reported as finished every frame, so the turn
			// passes without a shot.
			SingletonCustom<Challenge_StageManager>.Instance.SetEnemyStopFlg (true);
			mShotFlg = false;
			return;
		}

		if(SingletonCustom<Challenge_StageManager>.Instance.IsEnemy() == true && SingletonCustom<Challenge_StageManager>.Instance.IsAllStop() == true && SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStop() == true && (IsAllEnemyStop() == true || IsAllEnemyDestroy() == true))
		{
			if(SingletonCustom<Challenge_StageManager>.Instance.IsEnemyStop() == false)
			{
				// mShotFlg allows one launch per turn and is cleared only when the enemies settle
				// again. The IsAllEnemyDestroy check makes sure the skip loop below finds an enemy
				// still on the board.
				if(mShotFlg == false && IsAllEnemyDestroy() == false){
					// Skips enemies that dropped since the last turn, so an enemy off the board
					// never shoots.
					while(mEnemy[mEnemyNo].IsDrop() == true){
						mEnemyNo = (mEnemyNo + 1) % mEnemy.Length;
					}
					// The shot speed is shoot power divided by 17, so a power of 34 gives a speed
					// of 2.
					CalcManager.mCalcFloat = mEnemy[mEnemyNo].GetShootPower() / 17f;

					CalcManager.mCalcVector3 = Vector3.Normalize(SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().transform.position - mEnemy[mEnemyNo].transform.position) * CalcManager.mCalcFloat;

					Vector3 _shot = CalcManager.mCalcVector3;
					// The aimed vector is rotated about the y axis by a random angle within
					// ±ENEMY_DIR_TILT, using the 2D rotation formula. With an angle of 0 the shot
					// points straight at the eraser.
					CalcManager.mCalcFloat = UnityEngine.Random.Range(-ENEMY_DIR_TILT, ENEMY_DIR_TILT);
					_shot.x = CalcManager.mCalcVector3.x * Mathf.Cos(CalcManager.mCalcFloat) - CalcManager.mCalcVector3.z * Mathf.Sin(CalcManager.mCalcFloat);
					_shot.z = CalcManager.mCalcVector3.x * Mathf.Sin(CalcManager.mCalcFloat) + CalcManager.mCalcVector3.z * Mathf.Cos(CalcManager.mCalcFloat);
					// y is zeroed so the shot stays flat on the board.
					_shot.y = 0f;
					mEnemy[mEnemyNo].rigidbody.velocity = _shot;

					// Spin about y is the shot speed times -4, so a speed of 2 gives an angular
					// velocity of (0, -8, 0).
					CalcManager.mCalcVector3.y = CalcManager.Length(CalcManager.mVector3Zero, _shot);
					CalcManager.mCalcVector3.x = 0f;
					CalcManager.mCalcVector3.z = 0f;
					mEnemy[mEnemyNo].rigidbody.angularVelocity = CalcManager.mCalcVector3 * -4f;

					// The shooter goes back into stop check, so IsAllEnemyStop stays false until
					// it settles again. This holds back the end-of-turn block below on the same
					// frame.
					mEnemy[mEnemyNo].STATE_STOP_CHECK();
					mShotFlg = true;
				}
				if(IsAllEnemyStop() == true || IsAllEnemyDestroy() == true)
				{
					SingletonCustom<Challenge_StageManager>.Instance.SetEnemyStopFlg(true);
					mShotFlg = false;
					if(IsAllEnemyDestroy() == false)
					{
						// The index always moves at least one slot, wraps with modulo and skips
						// dropped enemies. With 3 enemies and index 2, the next index is 0.
						do{
							mEnemyNo = (mEnemyNo + 1) % mEnemy.Length;
						}while(mEnemy[mEnemyNo].IsDrop() == true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Returns true when no enemy is left undropped. An empty array also counts as all dropped.
	/// </summary>
	public bool IsAllEnemyDestroy()
	{
		for(int i = 0; i < mEnemy.Length; i++)
		{
			if(mEnemy[i].IsDrop() == false)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Returns true when every enemy reports the stop state. An empty array counts as all stopped.
	/// </summary>
	public bool IsAllEnemyStop()
	{
		for(int i = 0; i < mEnemy.Length; i++)
		{
			if(mEnemy[i].IsStop() == false)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// While this flag is true, Update ends the enemy phase every frame without shooting.
	/// </summary>
	public void SetFreezeFlg(bool _flg)
	{
		mFreezeFlg = _flg;
	}
}
