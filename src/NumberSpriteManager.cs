using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Draws a number as one tk2dSprite per digit, laid out to the right of this object. The sprite
/// of a digit is the font's name head plus the digit, e.g. "number_blue_7".
/// </summary>
public class NumberSpriteManager : MonoBehaviour {

	public enum FONT_TYPE{
		TYPE_WHITE=0,
		TYPE_BLUE,
		MAX
	}
	private static readonly string[] FONT_NAME = {
		"number_white_",
		"number_blue_",
	};

	[SerializeField]
	private tk2dSpriteCollectionData mCollection;
	[SerializeField]
	private FONT_TYPE mFont = FONT_TYPE.TYPE_WHITE;
	[SerializeField]
	private float mSpace = 1.0f;		// 桁の間隔（ローカル座標）
	[SerializeField]
	private float mScale = 1.0f;		// 数字の大きさ

	private List<tk2dSprite> mNumberSprite = new List<tk2dSprite>();
	private string mNumber = "";
	private float mNowSpace;
	private float mAlpha = 1.0f;
	private Color mColor;

	/// <summary>
	/// -1 for _space or _scale keeps the inspector value; the font stays (callers pass FONT_TYPE.MAX).
	/// Digit sprites are made only when the number is longer than ever before; extra ones are hidden.
	/// </summary>
	public void SetNumber(string _num, float _space, float _scale, FONT_TYPE _font){
		if(_space == -1){
			_space = mSpace;
		}
		if(_scale == -1){
			_scale = mScale;
		}
		mNumber = _num;
		mNowSpace = _space;

		// 足りない桁を作る
		while(mNumberSprite.Count < mNumber.Length){
			GameObject obj = new GameObject("Number" + mNumberSprite.Count);
			obj.transform.parent = transform;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			tk2dSprite sprite = obj.AddComponent<tk2dSprite>();
			sprite.Collection = mCollection;
			mNumberSprite.Add(sprite);
		}

		for(int i = 0; i < mNumberSprite.Count; i++){
			mNumberSprite[i].gameObject.SetActive(i < mNumber.Length);
			if(i >= mNumber.Length){
				continue;
			}
			mNumberSprite[i].transform.localPosition = new Vector3(mNowSpace * i, 0, 0);
			mNumberSprite[i].SetSprite(FONT_NAME[(int)mFont] + mNumber[i]);
			mNumberSprite[i].scale = new Vector3(_scale, _scale, 1);
			mColor = mNumberSprite[i].color;
			mColor.a = mAlpha;
			mNumberSprite[i].color = mColor;
		}
	}

	//表示中の数字のフォントを変える
	public void SetFont(FONT_TYPE _font){
		mFont = _font;
		for(int i = 0; i < mNumber.Length; i++){
			mNumberSprite[i].SetSprite(FONT_NAME[(int)mFont] + mNumber[i]);
		}
	}

	public void SetAlpha(float _alpha){
		mAlpha = _alpha;
		for(int i = 0; i < mNumberSprite.Count; i++){
			mColor = mNumberSprite[i].color;
			mColor.a = mAlpha;
			mNumberSprite[i].color = mColor;
		}
	}

	/// <summary>
	/// World position of the middle of the whole number (callers pass -1 for _digit).
	/// </summary>
	public Vector3 GetCenterPos(int _digit){
		return transform.TransformPoint(new Vector3(mNowSpace * (mNumber.Length - 1) / 2.0f, 0, 0));
	}
}
