using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Captures the screen into a texture, saves it under persistentDataPath and opens the share sheet
/// with it.
/// </summary>
public class ScreenShotManager : SingletonCustom<ScreenShotManager> {

	private const string FILE_NAME = "screenshot";
	private Texture2D mScreenShotTex;
	private bool mCompleteFlg;

	/// <summary>
	/// Reads the top _tex.height rows of the screen into _tex and saves it as "JPG" or "PNG".
	/// Returns the saved file's path.
	/// </summary>
	public string ScreenShot(ref Texture2D _tex, string _format){
		_tex.ReadPixels(new Rect(0, Screen.height - _tex.height, _tex.width, _tex.height), 0, 0);
		_tex.Apply();
		string path = Path.Combine(Application.persistentDataPath, FILE_NAME + "." + _format.ToLower());
		File.WriteAllBytes(path, (_format == "JPG") ? _tex.EncodeToJPG() : _tex.EncodeToPNG());
		Debug.Log("ScreenShot : " + path);
		return path;
	}

	/// <summary>
	/// Captures at the end of this frame; -1 takes the screen's size. _flg opens the share sheet.
	/// Once it is done the game paused for it goes on and IsCompleteScreeShot turns true.
	/// </summary>
	public void ShowScreenShot(bool _flg = true, int _width = -1, int _height = -1){
		mCompleteFlg = false;
		StartCoroutine(_ShowScreenShot(_flg, _width, _height));
	}

	private IEnumerator _ShowScreenShot(bool _flg, int _width, int _height){
		yield return new WaitForEndOfFrame();
		if(_width == -1){
			_width = Screen.width;
		}
		if(_height == -1){
			_height = Screen.height;
		}
		mScreenShotTex = new Texture2D(_width, _height, TextureFormat.RGB24, false);
		ScreenShot(ref mScreenShotTex, "PNG");

		//シェア
		if(_flg){
			if(Define.IsEnglishLanguage()){
				AndroidSocialGate.StartShareIntent("Share", string.Empty, mScreenShotTex);
			}else{
				AndroidSocialGate.StartShareIntent("シェア", string.Empty, mScreenShotTex);
			}
		}
		// 撮影のために止めたゲームを再開する
		StateBaseClass.SetPauseFlg(StateBaseClass.PAUSE_LEVEL.NONE);
		mCompleteFlg = true;
	}

	public bool IsCompleteScreeShot(){
		return mCompleteFlg;
	}
}
