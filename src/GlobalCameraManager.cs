using UnityEngine;

/// <summary>
/// Holds the UI camera, whose world units are the base screen's pixels (origin at the lower left),
/// and fits the 3D cameras to the base screen's aspect.
/// </summary>
public class GlobalCameraManager : SingletonCustom<GlobalCameraManager> {

	[SerializeField]
	private Camera mMainCamera;		// UIカメラ

	// 基準の画面サイズ
	private const float SCREEN_WIDTH = 640.0f;
	private const float SCREEN_HEIGHT = 1136.0f;
	private const float CAMERA_POS_Z = -10.0f;

	// tk2dCameraと同じく1単位1ピクセル、画面の左下が原点（z=-10から奥を見る）
	void Awake(){
		mMainCamera.orthographic = true;
		mMainCamera.orthographicSize = SCREEN_HEIGHT / 2.0f;
		mMainCamera.transform.position = new Vector3(SCREEN_WIDTH / 2.0f, SCREEN_HEIGHT / 2.0f, CAMERA_POS_Z);
	}

	public Camera GetMainCamera(){
		return mMainCamera;
	}

	public float GetWidth(){
		return SCREEN_WIDTH;
	}

	public float GetHeight(){
		return SCREEN_HEIGHT;
	}

	/// <summary>
	/// A wider screen gets bars left and right, a taller one bars above and below.
	/// </summary>
	public void SetCameraGlobalRect(Camera _camera){
		float rate = (SCREEN_WIDTH / SCREEN_HEIGHT) / ((float)Screen.width / Screen.height);
		if(rate < 1.0f){
			_camera.rect = new Rect((1.0f - rate) / 2.0f, 0.0f, rate, 1.0f);
		}else{
			_camera.rect = new Rect(0.0f, (1.0f - 1.0f / rate) / 2.0f, 1.0f, 1.0f / rate);
		}
	}
}
