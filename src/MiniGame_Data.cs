using UnityEngine;

/// <summary>
/// ミニゲームのデータ, after Challenge_Data: one entry, the home-run game (clear type 1 in
/// MiniGame_MiniGame).
/// </summary>
public class MiniGame_Data
{
	public class MINIGAME_DATA
	{
		public float	mCameraPos;		//カメラの高さ
		public int		mClearType;		//クリア条件（MiniGame_MiniGame.STATE_CLEAR_CHECK）
		public int		mStockNum;		//ストック数
		public int		mUseEraserNo;	//使う消しゴム（MiniGame_MiniGameManager.mPlayerPrefの番号）

		public MINIGAME_DATA( float _cameraPos, int _clearType, int _stockNum, int _useEraserNo )
		{
			mCameraPos = _cameraPos;
			mClearType = _clearType;
			mStockNum = _stockNum;
			mUseEraserNo = _useEraserNo;
		}
	}

	public static MINIGAME_DATA[] mMiniGameData = new MINIGAME_DATA[]{
		new MINIGAME_DATA( 10.0f, 1, 1, 0 ),	//ホームラン勝負（１球）
	};
}
