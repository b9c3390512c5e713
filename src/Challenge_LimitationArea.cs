/*
 * Decides the result once the player's piece comes to rest. Area instances write their clear, miss
 * or failed flag into the shared main instance mMain while the player touches them, and reset that
 * flag in their own Update, so a flag holds only through continued contact. While the player is
 * stopped, the main instance adds one clear to a static counter and clears the stage when the
 * counter reaches PLURAL_NUIM. It fails the stage on a miss, and on any drop when NO_MISS is set.
 */
using UnityEngine;

public class Challenge_LimitationArea : MonoBehaviour {

    [SerializeField]
    private int PLURAL_NUIM;
    /// <summary>
    /// Static, so shared by every instance, and each Awake resets it to 0. Each main instance adds
    /// at most one, guarded by mClearAddFlg. For example, PLURAL_NUIM 2 needs two main instances
    /// both to see a clear.
    /// </summary>
    private static int mPluralNum = 0;

	public bool MAIN_PROCESSING;
	public bool CLEAR_AREA;
    public bool mFailedFlg;
    public bool mClearFlg;
    public Challenge_LimitationArea mMain;

    private Challenge_Player mPlayer;

    public Vector3    CHECK_ROT_STANDARD;
    public Vector3    CHECK_ROT_RANGE;

    public bool       CHECK_ROT_X;
    public bool       CHECK_ROT_Y;
    public bool       CHECK_ROT_Z;

    private bool      mClearAddFlg = false;

    [SerializeField]
    private bool NO_MISS;
    [SerializeField]
    private bool MISS_AREA;
    public  bool mMissFlg;

    [SerializeField]
    private bool ONLY_OBJECT;
    private bool mOnlyCheck = false;
    private GameObject  mInObject = null;

    void Awake()
    {
        mPluralNum = 0;
    }

    public void SetPlayer(Challenge_Player _player)
    {
        mPlayer = _player;
    }

    public Challenge_Player GetPlayer()
    {
        return mPlayer;
    }

	// Update is called once per frame
	public void Update () 
    {
        if(MAIN_PROCESSING)
        {
            if(mPlayer != null)
            {
                Debug.Log("if (mPlayer != null)");
                if(mPlayer.IsStop())
                {
                    Debug.Log("CLEAR_CHECK : Clear : " + mClearFlg + " : Failed : " + mFailedFlg + " : Miss : " + mMissFlg);

                    // Clear applies only when no failed area is touched at the same time. Miss is
                    // tested only when that clear condition fails.
                    if(mClearFlg && !mFailedFlg)
                    {
                        Debug.Log("if(mClearFlg && !mFailedFlg)");
                        if(!mClearAddFlg)
                        {
                            Debug.Log("if (!mClearAddFlg)");
                            mPluralNum++;
                            mClearAddFlg = true;
                        }

                        // Re-tested every frame while stopped, so the stage clears on the frame
                        // the last required main instance has added its count.
                        if(mPluralNum >= PLURAL_NUIM)
                        {
                            SingletonCustom<Challenge_StageManager>.Instance.SetGameClear(true);
                        }
                    }
                    else if(mMissFlg)
                    {
                        Debug.Log("MISS");
                        SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
                    }
                }

                if(mPlayer.IsDrop() && NO_MISS)
                {
                    SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
                }
            }
        }
        else
        {
            // An area instance resets only the one main flag matching its own kind. A touch
            // reported by physics then sets it again.
            if(CLEAR_AREA)
            {
                mMain.mClearFlg = false;
            }
            else if(MISS_AREA)
            {
                mMain.mMissFlg = false;
            }
            else
            {
                mMain.mFailedFlg = false;
            }
        }
	}

    void OnTriggerStay(Collider other)
    {
        // Trigger colliders belong to a child of the player, so both the tag and the
        // Challenge_Player come from the parent.
        if(other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
        {
            // With ONLY_OBJECT, entering again after the player has left once fails the stage.
            // mInObject is already set by the first contact at that point.
            if(ONLY_OBJECT && mOnlyCheck)
            {
                if(mInObject != null)
                {
                    SingletonCustom<Challenge_StageManager>.Instance.SetGameFailed(true);
                }
            }
 
            mInObject = other.transform.parent.gameObject;
            mMain.SetPlayer(other.transform.parent.GetComponent<Challenge_Player>());
            Debug.Log("HitName : " + this.gameObject.name);
            // Each enabled axis returns early on a mismatch, so clear is set only when all enabled
            // axes pass. Miss and failed areas skip rotation checks entirely.
            if(CLEAR_AREA)
            {
                if(CHECK_ROT_X)
                {
                    if(!CalcManager.ChackRange(other.transform.parent.GetNegativeNumberRotation().x,
                                               CHECK_ROT_STANDARD.x,
                                               CHECK_ROT_RANGE.x))
                    {
                        return;
                    }
                }

				if(CHECK_ROT_Y)
                {
					if (!CalcManager.ChackRange(other.transform.parent.GetNegativeNumberRotation().y,
                        CHECK_ROT_STANDARD.y,
                        CHECK_ROT_RANGE.y))
                    {
						return;
					}
                }

				if(CHECK_ROT_Z)
                {
					if (!CalcManager.ChackRange(other.transform.parent.GetNegativeNumberRotation().z,
						                           CHECK_ROT_STANDARD.z,
						                           CHECK_ROT_RANGE.z)) 
                    {
						return;
					}
                }

                mMain.mClearFlg = true;
            }
            else if(MISS_AREA)
            {
                mMain.mMissFlg = true;
            }
            else
            {
                mMain.mFailedFlg = true;
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.transform.parent.tag == Scene_Challenge.TAG_PLAYER)
        {
            // Arms the ONLY_OBJECT re-entry failure for later contacts.
            mOnlyCheck = true;
        }
    }

	void OnCollisionStay (Collision _col)
	{
		// Solid collisions carry the tag and Challenge_Player on the hit transform itself. They
		// set the same flags as triggers, but without rotation or ONLY_OBJECT checks.
		if (_col.transform.tag == Scene_Challenge.TAG_PLAYER)
        {
                mMain.SetPlayer(_col.transform.GetComponent<Challenge_Player>());
                if (CLEAR_AREA)
                {
                    mMain.mClearFlg = true;
                 }
                else if(MISS_AREA)
                {
                    mMain.mMissFlg = true;
                }
                else
                {
                    mMain.mFailedFlg = true;
                }
		}
	}
}
