/*
 * Holds one area's inspector-assigned buttons and returns the array itself, so callers share it
 * rather than getting a copy.
 */
using UnityEngine;

public class ChallengeSelect_ButtonAreaList : MonoBehaviour
{
    //----------------------------------
    // メンバ変数の宣言

    // ボタンのリスト
    [SerializeField]
    private ChallengeSelect_Button[] mButton;

    //----------------------------------
    // アクセスメソッド

    //-----------------------------------
    // ボタン情報を取得
    public ChallengeSelect_Button[] GetButtonList()
    {
        return mButton;
    }
}
