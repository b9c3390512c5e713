using UnityEngine;

//==============================================
// タイトル：Challenge_EraserRaceAI
// 概　　要：Challenge14 なな消しまあでぃ敵AI
//==============================================
public class Challenge_EraserRaceAI : MonoBehaviour
{
    const float TARGET_DIR_TILT = 0.15707963267949f;

    [SerializeField]
    private Challenge_Enemy mEnemy;             // 敵エレイザー
    private bool mShotFlg;                      // 打ったか

    public Challenge_EraserRaceAnchor[] mRouteAnchor;          // 経路アンカー
    private Vector3 mRoutePos;                  // 欲しい経路座標

    [SerializeField]
    private float START_WAIT_TIME;                 // 初期位置ウエイト時間
    private float mStartWaitTime;          // ウエイト経過時間
    [SerializeField]
    private float WAIT_TIME;       // ウエイト時間
    private float mWaitTime;               // ウエイト経過時間
    private bool mWaitFlg;

    void Awake()
    {
        if (Scene_Challenge.gsChallengeRetry)
        {
            // On a retry the start wait becomes 0.5 s, and the AI holds until the player's first
            // stop check clears mWaitFlg.
            START_WAIT_TIME = 0.5f;
            mWaitFlg = true;
        }
        else
        {
            mWaitFlg = false;
        }
    }

	void Update ()
    {
        if (!SingletonCustom<Challenge_PlayerManager>.Instance.GetGameStartFlg() || SingletonCustom<Challenge_StageManager>.Instance.IsGameClear() || SingletonCustom<Challenge_StageManager>.Instance.IsGameFailed())
        {
            return;
        }

        // This is set every frame while the race runs.
        SingletonCustom<Challenge_StageManager>.Instance.SetEnemyStopFlg(true);
        // The player eraser is given this AI's rigidbody constraints each frame.
        SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().rigidbody.constraints = this.rigidbody.constraints;

        if (SingletonCustom<Challenge_PlayerManager>.Instance.GetMyEraser().IsStopCheck())
        {
            mWaitFlg = false;
        }

        if (mWaitFlg)
        {
            return;
        }

        // mStartWaitTimeによってAIが停止する仕様に変更
        mStartWaitTime += Time.deltaTime;
        if (mStartWaitTime < START_WAIT_TIME)
        {
            return;
        }

		// One Shot At Time
        mWaitTime -= Time.deltaTime;
		if (!mShotFlg && mWaitTime <= 0.0f)
		{
            //　射出
			CalcManager.mCalcFloat = 150.0f / 17.0f;
            // The shot speed is fixed at 150/17, about 8.82, aimed at the next route anchor.
            CalcManager.mCalcVector3 = Vector3.Normalize(GetRoutePos() - transform.position) * CalcManager.mCalcFloat;
			Vector3 _shot = CalcManager.mCalcVector3;

			// ランダム
			CalcManager.mCalcFloat = Random.Range(-TARGET_DIR_TILT, TARGET_DIR_TILT);
			// A plain 2D rotation of the x/z direction by the random angle; the length stays the
			// same.
			_shot.x = CalcManager.mCalcVector3.x * Mathf.Cos(CalcManager.mCalcFloat) - CalcManager.mCalcVector3.z * Mathf.Sin(CalcManager.mCalcFloat);
			_shot.z = CalcManager.mCalcVector3.x * Mathf.Sin(CalcManager.mCalcFloat) + CalcManager.mCalcVector3.z * Mathf.Cos(CalcManager.mCalcFloat);
			_shot.y = 0.0f;
			rigidbody.velocity = _shot;
			CalcManager.mCalcVector3.y = CalcManager.Length(CalcManager.mVector3Zero, _shot);
			CalcManager.mCalcVector3.x = 0;
			CalcManager.mCalcVector3.z = 0;
			// The spin is about y, with magnitude four times the shot speed and a negative sign.
			rigidbody.angularVelocity = CalcManager.mCalcVector3 * (-4f);
            mEnemy.STATE_STOP_CHECK();
            mShotFlg = true;
            // After a shot the AI waits WAIT_TIME, and the next shot also needs the eraser to have
            // stopped.
            mWaitTime = WAIT_TIME;
        }

        // 停止チェック
        if (mEnemy.IsStop())
        {
            mShotFlg = false;
        }
	}

    private Vector3 GetRoutePos()
    {

        // Searches from the last anchor back; the first anchor this eraser is sitting on picks the
        // next one, wrapping from the last to index 0.
        for (int i = mRouteAnchor.Length - 1; i >= 0; i--)
        {
            if (mRouteAnchor[i].IsStay())
            {
                if (mRouteAnchor[i].GetStayObj() == gameObject)
                {
                    mRoutePos = mRouteAnchor[(i + 1) % mRouteAnchor.Length].transform.position;
                    Debug.Log("Name = " + gameObject.name + " : No = " + (i + 1) % mRouteAnchor.Length);
                    break;
                }
            }
        }

        // When no anchor holds this eraser, the last target found is reused; before any has been
        // found that is Vector3.zero.
        return mRoutePos;
    }
}
