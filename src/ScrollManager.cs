using UnityEngine;

/// <summary>
/// ページ送りのスクロール. Finger 0 drags mScrollObj sideways; on release it glides to the nearest
/// anchor (one anchor a page). A drag of FLICK_LENGTH or more that ends nearest the same page
/// turns one page in the drag's direction.
/// </summary>
public class ScrollManager : MonoBehaviour
{
	[SerializeField]
	private GameObject		mScrollObj;					//スクロールさせるオブジェクト
	[SerializeField]
	private GameObject[]	mAnchor;					//ページの位置（mScrollObjの子）
	[SerializeField]
	private float			SCROLL_SPEED = 10.0f;		//アンカーへ寄る速さ
	private const float		FLICK_LENGTH = 100.0f;		//ページを送るドラッグの長さ

	private int		mNowAnchorNo;		//現在のページ
	private bool	mDisableFlg;		//スクロール禁止
	private bool	mTouchFlg;			//ドラッグ中
	private float	mScrollLength;		//今回のドラッグの長さ
	private float	mTouchStartX;		//タッチ開始位置
	private float	mScrollStartX;		//タッチ開始時のオブジェクト位置

	void Update()
	{
		if( mDisableFlg ){
			mTouchFlg = false;
		}else{
			if( SingletonCustom<TouchManager>.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.DOWN ) ){
				mTouchFlg = true;
				mScrollLength = 0.0f;
				mTouchStartX = SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.DOWN ).x;
				mScrollStartX = mScrollObj.transform.position.x;
			}

			if( mTouchFlg ){
				// MOVE holds the latest position, the release point too.
				CalcManager.mCalcFloat = SingletonCustom<TouchManager>.Instance.GetTouchPos( TouchManager.TOUCH_TYPE.MOVE ).x - mTouchStartX;
				mScrollLength = Mathf.Abs( CalcManager.mCalcFloat );

				CalcManager.mCalcVector3 = mScrollObj.transform.position;
				CalcManager.mCalcVector3.x = mScrollStartX + CalcManager.mCalcFloat;
				mScrollObj.transform.position = CalcManager.mCalcVector3;

				if( SingletonCustom<TouchManager>.Instance.CheckTouchFlg( TouchManager.TOUCH_TYPE.UP ) ){
					mTouchFlg = false;
					SnapAnchor( CalcManager.mCalcFloat );
				}
			}
		}

		//アンカーへ寄せる
		if( !mTouchFlg ){
			CalcManager.mCalcVector3 = mScrollObj.transform.position;
			CalcManager.mCalcVector3.x += ( GetAnchorPosX( mNowAnchorNo ) - CalcManager.mCalcVector3.x ) * Mathf.Min( 1.0f, SCROLL_SPEED * Time.deltaTime );
			mScrollObj.transform.position = CalcManager.mCalcVector3;
		}
	}

	/// <summary>
	/// The nearest anchor wins; on a tie the current page stays.
	/// </summary>
	private void SnapAnchor( float _moveX )
	{
		int no = mNowAnchorNo;
		for( int i = 0; i < mAnchor.Length; i++ ){
			if( Mathf.Abs( GetAnchorPosX( i ) - mScrollObj.transform.position.x ) < Mathf.Abs( GetAnchorPosX( no ) - mScrollObj.transform.position.x ) ){
				no = i;
			}
		}

		// 左へドラッグで次のページ
		if( no == mNowAnchorNo && Mathf.Abs( _moveX ) >= FLICK_LENGTH ){
			no = _moveX < 0.0f ? no + 1 : no - 1;
		}
		ForcingMove( no );
	}

	//アンカーが中央に来るオブジェクトのX座標
	private float GetAnchorPosX( int _no )
	{
		return mScrollObj.transform.position.x + transform.position.x - mAnchor[ _no ].transform.position.x;
	}

	/// <summary>
	/// Numbers outside the pages are held at the first or last page.
	/// </summary>
	public void ForcingMove( int _anchorNo )
	{
		if( _anchorNo < 0 ){
			_anchorNo = 0;
		}
		if( _anchorNo > mAnchor.Length - 1 ){
			_anchorNo = mAnchor.Length - 1;
		}
		mNowAnchorNo = _anchorNo;
		mTouchFlg = false;
	}

	public int GetNowAnchorNo()
	{
		return mNowAnchorNo;
	}

	/// <summary>
	/// Length of the last drag, kept after release until the next touch; buttons read it to tell a
	/// drag from a tap.
	/// </summary>
	public float GetScrollLength()
	{
		return mScrollLength;
	}

	public void SetDisableFlg( bool _flg )
	{
		mDisableFlg = _flg;
	}
}
