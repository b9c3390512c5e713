/*
 * Shows a point cut-in that slides to the horizontal center of the camera view, pauses, then
 * slides off to the left. Only one is kept at a time: ShowCutIn destroys the previous one and
 * tweens a new copy, and Update destroys the copy once it passes the left exit point.
 */
using UnityEngine;
using IT = iTween.PARAM_LIST;

public class CutInManager : SingletonCustom<CutInManager>
{
    public PointAddDialog mPointAddObject;          // 通常演出時
    private PointAddDialog mCutInObj;

    void Start()
    {
        // Places the manager 1200 units right of half the camera width and 178 above half its
        // height.
        transform.position = new Vector3(
            SingletonCustom<GlobalCameraManager>.Instance.GetWidth() / 2.0f + 1200.0f,
            (SingletonCustom<GlobalCameraManager>.Instance.GetHeight() / 2.0f) + 178.0f,
            120.0f);
    }

    void Update()
    {
        if (mCutInObj != null)
        {
            // This exit x equals the target of the second tween in ShowCutIn. After Destroy,
            // Unity's overloaded null check turns true, so this branch stops running.
            if (mCutInObj.transform.position.x <= SingletonCustom<GlobalCameraManager>.Instance.GetWidth() / 2.0f - 1200.0f)
            {
                Destroy(mCutInObj.gameObject);
            }
        }
    }

    public void ShowCutIn(int _value = 100)
    {
        if (mCutInObj != null)
        {
            Destroy(mCutInObj.gameObject);
        }
        mCutInObj = (PointAddDialog)Instantiate(mPointAddObject);
        mCutInObj.SetPoint(_value);
        iTween.MoveTo(mCutInObj.gameObject, iTween.Hash(
            IT.X, SingletonCustom<GlobalCameraManager>.Instance.GetWidth() / 2.0f,
            IT.TIME, 1.0f,
            IT.EASE_TYPE, iTween.EaseType.easeOutBack));
        // The 1.75 s delay outlasts the 1 s entry tween, so the dialog holds at the center for
        // about 0.75 s before it leaves.
        iTween.MoveTo(mCutInObj.gameObject, iTween.Hash(
            IT.X, SingletonCustom<GlobalCameraManager>.Instance.GetWidth() / 2.0f - 1200.0f,
            IT.TIME, 1.0f,
            IT.EASE_TYPE, iTween.EaseType.easeInBack,
            IT.DELAY, 1.75f));
    }
}
