using UnityEngine;

/// <summary>
/// Darkens the stage while this object exists and puts the ambient light back afterward.
/// </summary>
public class Challenge_Darkness : MonoBehaviour {
	//	暗くなる前のアンビエント情報格納用
	Color mAmbientLight;

	// Use this for initialization
	void Awake()
	{
		//	アンビエント情報の保存
		mAmbientLight = RenderSettings.ambientLight;
		//	アンビエント情報の変更
		RenderSettings.ambientLight = Color.black;
	}
	// Use this for initialization
	void Start ()
	{
		// Runs in Start so the stage manager has finished its own Awake.
		SingletonCustom<Challenge_StageManager>.Instance.SetVisibleLight(false);
	}//	Start
	
	//「アンビエント情報を戻す
	void OnDestroy()
	{
		// Without this the black ambient light stays for the next scene.
		RenderSettings.ambientLight = mAmbientLight;
	}
}
