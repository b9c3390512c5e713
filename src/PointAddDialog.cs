/*
 * Shows the points gained on a TextMesh, in English when Define.IsEnglishLanguage is true and
 * Japanese otherwise.
 */
using UnityEngine;

public class PointAddDialog : MonoBehaviour {
	#region メソッド群.
	[SerializeField] private TextMesh mText;		// テキスト.
	/// <summary>
	/// ポイント加算を格納.
	/// </summary>
	/// <param name="_value">The value.</param>
	public void SetPoint(int _value)
	{
		if(Define.IsEnglishLanguage()){
			mText.text = "You got " + _value + "P!!";
		}else{
			mText.text = _value + "Pゲット!!";
		}
	}
	#endregion
}
