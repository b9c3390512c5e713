using UnityEngine;

/// <summary>
/// シングルトンの基底クラス.
/// The live instance of T: a scene object of T takes the place when it awakes; otherwise the first
/// live one found, or a new object named after T when there is none (until the scene's own awakes).
/// </summary>
public class SingletonCustom<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T mInstance;
	private static bool mMadeFlg;	//シーンになくて作ったものか

	public static T Instance
	{
		get {
			// A destroyed instance equals null, so the next live one is looked for.
			if( mInstance == null ){
				mInstance = (T)FindObjectOfType( typeof( T ) );
				if( mInstance == null ){
					mInstance = new GameObject( typeof( T ).Name ).AddComponent<T>();
					mMadeFlg = true;
				}
			}
			return mInstance;
		}
	}

	// Subclasses that declare their own Awake hide this one; Instance then finds them. One made
	// for want of a scene object goes when the scene's own awakes.
	private void Awake()
	{
		if( mMadeFlg && mInstance != null && mInstance != this ){
			Destroy( mInstance.gameObject );
		}
		mMadeFlg = false;
		mInstance = this as T;
	}
}
