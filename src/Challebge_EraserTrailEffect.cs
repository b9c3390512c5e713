using UnityEngine;

public class Challebge_EraserTrailEffect : MonoBehaviour {
	/// <summary>
	/// Static so it survives a change of stage; it goes back to true whenever any instance is
	/// destroyed.
	/// </summary>
	private static bool EFFECT_ACTIVE = true;		// ステージが変わっても、決められた値を返す
	[SerializeField]
	private bool EFFECT_NON_ACTIVE = false;		// inspector上で表示制御

	// Use this for initialization
	void Awake () {
		if( EFFECT_NON_ACTIVE ){
			EFFECT_ACTIVE = false;
		} // if
	} // func

	// Use this for initialization
	void Start () {
		// Read in Start, so an Awake in the same scene that turns the effect off is applied first.
		gameObject.SetActive( EFFECT_ACTIVE );
	} // func

	// ゲーム終了時にコール
	void OnDestroy(){
		EFFECT_ACTIVE = true;
	} // func
}
