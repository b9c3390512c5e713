/*
 * Shows the home-run mini-game's result panel. StartMiniGameResult reads the result code and adds
 * that outcome's points to the saved total. It then shows the outcome's label and point text and
 * plays a hit or out sound. The point counter animates from the old saved total to the new one,
 * and one second later Fase1 plays the outcome's jingle.
 */
using UnityEngine;
using System.Collections;

public class Result_HomerunEraser : MiniGame_Result {
	public GameObject HomeRun;
	public GameObject ThreeBase;
	public GameObject TwoBase;
	public GameObject Hit;
	public GameObject Out;
	public GameObject DoublePlay;
    public TextMesh PointText;

	public NumberSpriteManager havePoint;
	public MiniGame_Point miniGamePoint;

	private int HOMERUN_POINT = 500;
	private int THREEBASE_POINT = 300;
	private int TWOBASE_POINT = 200;
	private int HIT_POINT = 100;
	private int OUT_POINT = 50;
	private int DOUBLE_POINT = 30;

	public override void StartMiniGameResult()
	{
		base.StartMiniGameResult();
		iTween.MoveFrom(gameObject, iTween.Hash("y", 1100, "isLocal",true,"time", 1,"easetype",iTween.EaseType.easeOutBounce));
		Debug.Log("StartMiniGameResult : ResultNum = "+SingletonCustom<MiniGame_MiniGameManager>.Instance.GetResultNum());
		int result = SingletonCustom<MiniGame_MiniGameManager>.Instance.GetResultNum();

		// Read before the points are added, so the counter starts from the old total.
		miniGamePoint.SetBeforePoint(GameSaveData.GetEraserPoint());
		string pStr = "Pゲット！";
		//言語が日本語ならP、それ以外(英語)なら
		if(Define.IsEnglishLanguage()){
			pStr = "P Get!";
		}

		// Codes come from PointCheck_HomerunEraser zones, with -1 from the out check. Code 2 is a
		// home run worth 500, 0 three bases worth 300, 4 two bases worth 200 and 5 a hit worth
		// 100. Code 1 is a double play worth 30, and -1 or 3 an out worth 50. Any other code adds
		// nothing and shows no label.
		switch (result)
		{
		case 0:
			Debug.Log("ThreeBase");
			GameSaveData.AddEraserPoint(THREEBASE_POINT);
            PointText.text = THREEBASE_POINT + pStr;
			ThreeBase.SetActive(true);
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BASEBALL_HIT,false);
			break;
		case 1:
			Debug.Log("DoublePlay");
			GameSaveData.AddEraserPoint(DOUBLE_POINT);
            PointText.text = DOUBLE_POINT + pStr;
			DoublePlay.SetActive(true);
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BASEBALL_OUT,false);
			break;
		case 2:
			Debug.Log("HomeRun");
			GameSaveData.AddEraserPoint(HOMERUN_POINT);
            PointText.text = HOMERUN_POINT + pStr;
			HomeRun.SetActive(true);
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BASEBALL_HOMERUN,false);
			break;
		case -1:
		case 3:
			Debug.Log("Out");
			GameSaveData.AddEraserPoint(OUT_POINT);
            PointText.text = OUT_POINT + pStr;
			Out.SetActive(true);
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BASEBALL_OUT,false);
			break;
		case 4:
			Debug.Log("TwoBase");
			GameSaveData.AddEraserPoint(TWOBASE_POINT);
            PointText.text = TWOBASE_POINT + pStr;
			TwoBase.SetActive(true);
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BASEBALL_HIT,false);
			break;
		case 5:
			Debug.Log("Hit");
			GameSaveData.AddEraserPoint(HIT_POINT);
            PointText.text = HIT_POINT + pStr;
			Hit.SetActive(true);
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BASEBALL_HIT,false);
			break;
		}

		// New total after the add, so the animated gain equals the points just awarded.
		miniGamePoint.SetAfterPoint(GameSaveData.GetEraserPoint());

		// Passes the code so the delayed jingle matches the outcome.
		StartCoroutine("Fase1",result);
	}
	

	/* 開始処理関数 */
	void Start()
	{
		// Hidden at start, it appears only when activated to show the result.
		gameObject.SetActive(false);
	}

	IEnumerator Fase1(int result)
	{
		yield return new WaitForSeconds(1.0f);
		
		// Three bases, two bases and a hit share the challenge-clear jingle; a double play gets
		// game over, a home run game clear, and an out challenge failed.
		switch (result)
		{
		case 0:
			Debug.Log("ThreeBase");
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CHALLENGE_CLEAR,false);
			break;
		case 1:
			Debug.Log("DoublePlay");
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.GAME_OVER,false);
			break;
		case 2:
			Debug.Log("HomeRun");
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.GAME_CLEAR,false);
			break;
		case -1:
		case 3:
			Debug.Log("Out");
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CHALLENGE_FAILED,false);
			break;
		case 4:
			Debug.Log("TwoBase");
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CHALLENGE_CLEAR,false);
			break;
		case 5:
			Debug.Log("Hit");
			SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.CHALLENGE_CLEAR,false);
			break;
		}
	}
}
