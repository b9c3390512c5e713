using UnityEngine;

//==============================================
// タイトル：Challenge_GameOfTag
// 概　　要：Challenge18　おにごっ消しでました判定
//==============================================
public class Challenge_GameOfTag : MonoBehaviour
{
    const float TARGET_DIR_TILT = 0.15707963267949f;
    [SerializeField]
    private Challenge_Enemy mEnemy;
    private bool mShotFlg;
    void Update()
    {
        // The opponent acts only on its turn: while the player's eraser is stopped and the enemy
        // has not been marked as stopped.
        if (SingletonCustom<Challenge_StageManager>.Instance.IsEnemy() && SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStop() && !SingletonCustom<Challenge_StageManager>.Instance.IsEnemyStop())
        {
            if (!mShotFlg)
            {
                CalcManager.mCalcFloat = 150.0f / 17.0f;
                // The shot aims at the player's eraser with the same fixed speed and ±9° spread as
                // the race AI.
                CalcManager.mCalcVector3 = Vector3.Normalize(SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().transform.position - this.transform.position) * CalcManager.mCalcFloat;
                Vector3 _shot = CalcManager.mCalcVector3;

                // ランダム
                CalcManager.mCalcFloat = Random.Range(-TARGET_DIR_TILT, TARGET_DIR_TILT);
                _shot.x = CalcManager.mCalcVector3.x * Mathf.Cos(CalcManager.mCalcFloat) - CalcManager.mCalcVector3.z * Mathf.Sin(CalcManager.mCalcFloat);
                _shot.z = CalcManager.mCalcVector3.x * Mathf.Sin(CalcManager.mCalcFloat) + CalcManager.mCalcVector3.z * Mathf.Cos(CalcManager.mCalcFloat);
                _shot.y = 0.0f;
                rigidbody.velocity = _shot;
                CalcManager.mCalcVector3.y = CalcManager.Length(CalcManager.mVector3Zero, _shot);
                CalcManager.mCalcVector3.x = 0;
                CalcManager.mCalcVector3.z = 0;
                rigidbody.angularVelocity = CalcManager.mCalcVector3 * (-4);

                mEnemy.STATE_STOP_CHECK();
                mShotFlg = true;
            }

            if (mEnemy.IsStop())
            {
                // 敵のプレイヤーストック数がないとき
                if (SingletonCustom<Challenge_PlayerManager>.Instance.GetStockNum() < 0)
                {
                    SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                }
                else
                {
                    // This hands the turn back to the player and re-arms the next opponent shot.
                    SingletonCustom<Challenge_StageManager>.Instance.SetEnemyStopFlg(true);
                    mShotFlg = false;
                }
            }

            // If the chaser falls off or dies, the stage is cleared.
            if (mEnemy.IsDropDecision() || mEnemy.IsDeath())
            {
                SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
            }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // The chaser touching the player fails the stage.
        if (col.gameObject.tag == Scene_Challenge.TAG_PLAYER)
        {
            SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
        }
    }
}
