using UnityEngine;

/// <summary>
/// Preview of the eraser select.
/// </summary>
public class SelectPuckManager : MonoBehaviour
{
	// UIカメラは1ドット1単位なので、消しゴムを画面に合わせる倍率
	[SerializeField]
	private float PREVIEW_SCALE = 100.0f;

	/// <summary>
	/// The preview takes its piece's own prefab scale times PREVIEW_SCALE, so pieces keep the size
	/// ratio they have in play (six pieces a title).
	/// </summary>
	public void SetEraserScale( Transform _eraser, int _no )
	{
		_eraser.localScale = SingletonCustom<EraserObjectManager>.Instance.GetEraserObject( (EraserObjectManager.GAME_TITLE_LIST)( _no / 6 ), _no % 6 ).transform.localScale * PREVIEW_SCALE;
	}
}
