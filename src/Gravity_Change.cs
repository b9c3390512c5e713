using UnityEngine;

public class Gravity_Change : MonoBehaviour
{
    /// <summary>
    /// 重力の方向ベクトル
    /// </summary>
    [SerializeField]
    private Vector3 GRAVITY;

    /// <summary>
    /// 初期の重力の方向ベクトル
    /// </summary>
    /// <remarks>
    /// バックアップ
    /// </remarks>
    private Vector3 mDefGravity;

    /// <summary>
    /// 生成前
    /// </summary>
	void Awake ()
    {
        // Saves the global gravity so OnDestroy can restore it; Physics.gravity is shared across
        // scenes.
        mDefGravity = Physics.gravity;
        Physics.gravity = GRAVITY;
	}

    void OnDestroy()
    {
        Physics.gravity = mDefGravity;
    }

}
