using UnityEngine;

/// <summary>
/// ホームラン勝負の演出. Scene_MiniGame sets mDirectionFlg when the game ends; the end direction runs
/// for DIRECTION_TIME, then mDirectionEndFlg tells the scene to open the result.
/// </summary>
public class MiniGame_HomerunEraser : MonoBehaviour
{
	public bool mDirectionFlg;			//終了演出中
	public bool mDirectionEndFlg;		//終了演出が終わった

	[SerializeField]
	private float DIRECTION_TIME = 1.5f;	//終了演出の時間
	[SerializeField]
	private TextMesh mNextPlayText;			//次に遊べるまでの時間
	private float mDirectionTime;

	void Update()
	{
		if( mDirectionFlg && !mDirectionEndFlg ){
			mDirectionTime += Time.deltaTime;
			if( mDirectionTime >= DIRECTION_TIME ){
				mDirectionEndFlg = true;
			}
		}
	}

	/// <summary>
	/// Today's play was the last one: shows the time left until the day changes and the game opens
	/// again, as "hh:mm".
	/// </summary>
	public void SetLastPlay()
	{
		System.TimeSpan left = System.DateTime.Today.AddDays( 1 ) - System.DateTime.Now;
		mNextPlayText.text = left.Hours.ToString( "00" ) + ":" + left.Minutes.ToString( "00" );
	}
}
