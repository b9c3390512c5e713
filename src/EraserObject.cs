/*
 * Swaps this eraser's renderer material for one of its alternate color materials, but only when
 * the inspector flag says it has alternate colors.
 */
using UnityEngine;

public class EraserObject : MonoBehaviour {

	/* 色違いを所持しているか */
	[SerializeField]
	private bool differentColorFlg = false;

	/* 色違いのマテリアルたちへの参照*/
	[SerializeField]
	private Material[] differentColorMat;	//色付けは順に行って

	/* 色違い変更 */
	public void ChangeDifferentColor(GameSaveData.ERASER_COLOR_TYPE _colorType = GameSaveData.ERASER_COLOR_TYPE.COLOR1){
		if(differentColorFlg){		//色違い持っていたら
			for(int ii = 0; ii < differentColorMat.Length; ii++){
				// The color type's numeric value minus one indexes differentColorMat, so the array
				// order must match the enum values.
				this.renderer.material = differentColorMat[(int)_colorType - 1];
			}
		}
	}

	/* 色違いを所持しているか判定処理 */
	public bool IsDifferentColor(){
		return differentColorFlg;
	}
}
