using UnityEngine;

/// <summary>
/// Sign-in and leaderboards through Social. The object is made on first use and kept across scenes.
/// </summary>
public class GameCenterManagerCustom : MonoBehaviour {

	private static GameCenterManagerCustom mInstance;
	public static GameCenterManagerCustom instance {
		get {
			if(mInstance == null){
				GameObject obj = new GameObject("GameCenterManagerCustom");
				DontDestroyOnLoad(obj);
				mInstance = obj.AddComponent<GameCenterManagerCustom>();
			}
			return mInstance;
		}
	}

	// リーダーボードID（ボード番号順）
	private static readonly string[] LEADER_BOARD_ID = {
		"LEADER_BOARD_ENDLESS",		// 0 : エンドレス
	};

	//接続
	public void Connect(){
		Social.localUser.Authenticate(success => {
			Debug.Log("Connect : " + success);
		});
	}

	public bool IsConnect(){
		return Social.localUser.authenticated;
	}

	// The platform UI opens on its board list, so _no only names the board in the log.
	public void ShowLeaderBoard(int _no){
		Debug.Log("ShowLeaderBoard : " + LEADER_BOARD_ID[_no]);
		Social.ShowLeaderboardUI();
	}

	//スコア送信
	public void SubmitLeaderBoard(int _no, int _score){
		Social.ReportScore(_score, LEADER_BOARD_ID[_no], success => {
			Debug.Log("SubmitLeaderBoard " + LEADER_BOARD_ID[_no] + " : " + _score + " " + success);
		});
	}
}
