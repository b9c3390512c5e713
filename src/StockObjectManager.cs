/*
 * Builds a player's row of remaining-stock icons. SetStockNum or SetInfinitStock copies an eraser
 * model from EraserObjectManager into children spaced leftward along x, laid flat at 90 degrees on
 * x and scaled from STOCK_OBJ_SCALE. UpdateStockNum then shows only the counted icons, and
 * DestroyStock removes them. One setup call must run before UpdateStockNum, which reads mStockObj.
 */
using UnityEngine;

public class StockObjectManager : MonoBehaviour {

    private GameObject[] mStockObj;

    private Vector3 mStockObjScale;

    [SerializeField]
    [Label("オブジェクト同士の間隔")]
    private float mStockObjSpace;
    [SerializeField]
    [Label("無限マーク")]
    private GameObject mInfinitMark;

    /// <summary>
    /// Rows are chosen by _eraserNo divided by the type count, columns by the model number 0 to 5.
    /// An index past 11 rows or 6 columns throws IndexOutOfRangeException.
    /// </summary>
    private float[,] STOCK_OBJ_SCALE = {
        {80.0f, 80.0f, 80.0f, 80.0f, 80.0f, 80.0f},
        {80.0f, 70.0f, 90.0f, 70.0f, 80.0f, 100.0f},
        {80.0f, 90.0f, 90.0f, 90.0f, 85.0f, 100.0f},
        {80.0f, 80.0f, 80.0f, 80.0f, 80.0f, 80.0f},
        {80.0f, 90.0f, 90.0f, 100.0f, 75.0f, 100.0f},
        {80.0f, 70.0f, 70.0f, 70.0f, 40.0f, 80.0f},
        {80.0f, 80.0f, 75.0f, 80.0f, 75.0f, 80.0f},
        {60.0f, 80.0f, 60.0f, 80.0f, 35.0f, 80.0f},
        {75.0f, 75.0f, 90.0f, 85.0f, 22.0f, 90.0f},
        {80.0f, 80.0f, 80.0f, 80.0f, 80.0f, 80.0f},
        {80.0f, 80.0f, 80.0f, 80.0f, 80.0f, 80.0f},
    };

    private int[] REBIRTH_STOCK_OBJ_NO = {
        28,
    };

    
    public void SetStockNum(int _stockNum, int _stockManNum, int _eraserNo ,int _playerNo = 0, int _colorType = 0)
    {
        mStockObj = new GameObject[_stockManNum];

        // In single mode, player 1 uses 5 types per title, which changes the pick for the same
        // _eraserNo. For example, 7 gives title 1, model 1 with 6 types, but title 1, model 2 with
        // 5.
        int ERASER_MAX_TYPE = 6;
        if(PlayerPrefs.GetInt("SINGLE_MODE_FLG") == 1 && _playerNo == 1)
        {
            ERASER_MAX_TYPE = 5;
        }

        for(int i = 0;i < mStockObj.Length;i++)
        {
            CalcManager.mCalcVector3 = transform.position;
            CalcManager.mCalcVector3.x -= mStockObjSpace * i;
            int tNo = _eraserNo % ERASER_MAX_TYPE;
            // Model 5 is shown as model 0. With 5 types, the remainder never reaches 5.
            if(tNo == 5) tNo = 0;
            GameObject tResetObj = SingletonCustom<EraserObjectManager>.Instance.GetEraserObject(
                (EraserObjectManager.GAME_TITLE_LIST)(_eraserNo / ERASER_MAX_TYPE), tNo);

            mStockObj[i] = (GameObject)Instantiate(tResetObj, CalcManager.mCalcVector3, Quaternion.identity);
            CalcManager.mCalcVector3 = tResetObj.transform.localEulerAngles;
			CalcManager.mCalcVector3.x = 90.0f;
			mStockObj[i].transform.localRotation = Quaternion.Euler(CalcManager.mCalcVector3);
            // Rebuilds an index with a fixed stride of 6 to match REBIRTH_STOCK_OBJ_NO. For
            // example, _eraserNo 28 with 6 types is title 4, model 4, index 28, and gets a half
            // turn about y.
            int tEraserNo = (_eraserNo / ERASER_MAX_TYPE) * 6 + tNo;
            for(int j = 0;j < REBIRTH_STOCK_OBJ_NO.Length;j++)
            {
                if(tEraserNo == REBIRTH_STOCK_OBJ_NO[j])
                {
                    mStockObj[i].transform.Rotate(new Vector3(0.0f, 180.0f, 0.0f), 180.0f);
                }
            }

            // Players 1 and 2 get another half turn about y. For a listed model, the two half
            // turns cancel out.
            if(_playerNo == 1 || _playerNo == 2)
            {
                mStockObj[i].transform.Rotate(new Vector3(0.0f, 180.0f, 0.0f), 180.0f);
            }
            mStockObj[i].transform.parent = transform;
            // Multiplies the icon's current local scale by the table value. For example, a factor
            // of 80 makes a local scale of 1 into 80.
            mStockObj[i].transform.localScale *= STOCK_OBJ_SCALE[(_eraserNo / ERASER_MAX_TYPE), tNo];
            mStockObj[i].layer = 16;
            // The array holds _stockManNum icons; only the first _stockNum are shown.
            mStockObj[i].SetActive(i < _stockNum);
            if(_colorType != 0)
            {
                mStockObj[i].GetComponent<EraserObject>().ChangeDifferentColor((GameSaveData.ERASER_COLOR_TYPE)_colorType);
            }
        }

        Debug.Log("SetStockNum");
    }

    public void SetInfinitStock(int _eraserNo)
    {
        mStockObj = new GameObject[1];

        CalcManager.mCalcVector3 = transform.position;
        // One icon sits two spacings left of this transform, next to the infinity mark. The type
        // count here is fixed at 6 whatever the mode.
        CalcManager.mCalcVector3.x -= mStockObjSpace * 2;
        int tNo = _eraserNo % 6;
        if(tNo == 5) tNo = 0;
        GameObject tResetObj = SingletonCustom<EraserObjectManager>.Instance.GetEraserObject(
            (EraserObjectManager.GAME_TITLE_LIST)(_eraserNo / 6), tNo);

        mStockObj[0] = (GameObject)Instantiate(tResetObj, CalcManager.mCalcVector3, Quaternion.identity);
        CalcManager.mCalcVector3 = tResetObj.transform.localEulerAngles;
        CalcManager.mCalcVector3.x = 90.0f;
        mStockObj[0].transform.localRotation = Quaternion.Euler(CalcManager.mCalcVector3);
        mStockObj[0].transform.parent = transform;
        mStockObj[0].transform.localScale *= STOCK_OBJ_SCALE[(_eraserNo / 6), tNo];
        mStockObj[0].layer = 16;

        mInfinitMark.SetActive(true);
    }

    public void UpdateStockNum(int _stockNum)
    {
        for(int i = 0;i < mStockObj.Length;i++)
        {
            // A count at or above the array length shows all icons; zero or below hides them all.
            mStockObj[i].SetActive(i < _stockNum);
        }

    }

    public void DestroyStock()
    {
        // Does nothing when neither setup call has run yet.
        if(mStockObj != null)
        {
            for(int i = 0;i < mStockObj.Length;i++)
            {
                if(mStockObj[i] != null)
                {
                    Destroy(mStockObj[i]);
                }
            }
        }
    }
}
