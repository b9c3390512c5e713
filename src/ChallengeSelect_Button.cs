/*
 * A stage button on the challenge select screen. ShowClearMark shows or hides its clear mark, and
 * tints the button red when the stage is cleared. ClickButton takes the stage number from the
 * object's name and sends it to the scene given by SetSendTarget. For example, an object named
 * "Button3" sends 3.
 */
using UnityEngine;

public class ChallengeSelect_Button : MonoBehaviour
{
    //----------------------------------
    // メンバ変数の宣言

    // ボタンを探す名前の基本
    private string NAME_BASE = "Button";

    // 送る対象
    private Scene_ChallengeSelect mTarget;
    [SerializeField, Label("クリアマーク")]
    private GameObject mClearMark;
    [SerializeField, Label("ボタン")]
    private tk2dButtonController mButton;

    //----------------------------------
    // 動作処理

    // 起動直後の処理
    void Start()
    {
    }

    // 処理の更新
    void Update()
    {
    }

    /// <summary>
    /// クリアマークを表示させる
    /// </summary>
    public void ShowClearMark(bool _flg)
    {
        mClearMark.SetActive(_flg);

        // クリアフラグが経っているならば、ボタンを赤くする
        if (_flg == true)
        {
            // Each channel is divided by 256, so 220 gives about 0.86. A false flag leaves the
            // color unchanged.
            mButton.ColorR = 220.0f / 256.0f;
            mButton.ColorG = 90.0f / 256.0f;
            mButton.ColorB = 66.0f / 256.0f;
        }
    }

    //----------------------------------
    // アクセスメソッド

    // 送る対象を設定
    public void SetSendTarget(Scene_ChallengeSelect _target)
    {
        // This must be set before ClickButton runs, since ClickButton calls mTarget directly.
        mTarget = _target;
    }

    /// <summary>
    /// ボタンがクリックされている
    /// </summary>
    public void ClickButton()
    {
        // 送る対象に結果を送る
        mTarget.ClickButton(int.Parse(this.name.Replace(NAME_BASE, string.Empty)));
    }
}
