/*
 * Prepares the 3D field for a stage and hands object creation to MainStageManager. CreateStage
 * settles the area and stage numbers from its arguments or from PlayerPrefs, shows that area's
 * background, records the base field length and adjusts the camera's field of view. CreateObject
 * builds with the numbers CreateStage stored, so CreateStage must run first. The endless path
 * takes its area from Scene_Main or from saved endless progress. Static setters and getters keep
 * the chosen area and stage in PlayerPrefs.
 */
using UnityEngine;

public class Main3DObjectManger : MonoBehaviour {

	public MainStageManager mStageManager;

	private int mSelectAreaNo;
	private int mSelectStageNo;

	private static readonly string PREF_SELECT_MAP_NO = "PREF_SELECT_MAP_NO";
	private static readonly string PREF_SELECT_AREA_NO = "PREF_SELECT_AREA_NO";

	public FireworksEffect mFireworksEffectPref;
	public GameObject mFieldGoal;
	private float mFieldCenterLength;

	private float mFieldDefLength;
	private GameObject mFieldCenter;

	public Camera m3DCamera;

	/// <summary>
	/// Per-area field-of-view scale; indexed by area number, so areas are limited to 0–2.
	/// </summary>
	private float[] mCaneraFieldOfViewMag = {0.075f , 0.065f , 0.075f};

	public GameObject[] mFieldBackGround;

	public void CreateStage(int _areaNo = -1 , int _stageNo = -1)
	{
		// -1 means use the saved selection instead of an explicit value.
		if (_areaNo == -1) {
			mSelectAreaNo = GetSelectAreaNo ();
		} else {
			mSelectAreaNo = _areaNo;
		}
		if (_stageNo == -1) {
			mSelectStageNo = GetSelectMapNo ();
		} else {
			mSelectStageNo = _stageNo;
		}
		// The area number indexes both mFieldBackGround and mCaneraFieldOfViewMag.
		mFieldBackGround [mSelectAreaNo].SetActive (true);


		mFieldDefLength = mStageManager.GetFieldLength ();
		for (int i = mStageManager.GetFieldAddNum (mSelectAreaNo, mSelectStageNo); i > 0; i--) {
			CalcManager.mCalcVector3.z += mFieldCenterLength;
			mFieldCenter.transform.parent = mFieldGoal.transform.parent;
		}

		// The FOV grows by fov × (length ratio − 1) × area scale; for example, FOV 60, ratio 1.5
		// and area 0 give 60 + 60 × 0.5 × 0.075 = 62.25.
		m3DCamera.fieldOfView += m3DCamera.fieldOfView* ((mStageManager.GetFieldLength () / mFieldDefLength) -1.0f) * mCaneraFieldOfViewMag[mSelectAreaNo];
	}

	public void CreateEndlessStage()
	{
		// Endless setup sets only the area and base length; the stage number and background are
		// left as they are.
		mSelectAreaNo = Scene_Main.GetEndlessAreaNum ();
		mFieldDefLength = mStageManager.GetFieldLength ();
	}

	public void CreateObject()
	{
		mStageManager.CreateStage(mSelectAreaNo,mSelectStageNo);
	}

	public void CreateObjectEndlessStage(bool _singleModeFlg,int _objNum = 0,int _playerNum=2)
	{
		if(_singleModeFlg) {
			
			
			// Integer division, then wrap: with a STAGE_NUM of 10 and an AREA_NUM of 3, saved
			// progress 25 gives area 2 % 3 = 2.
			mStageManager.CreateEndlessStage( (GameSaveData.LoadEndlessNowData() / Define.STAGE_NUM) % Define.AREA_NUM , GameSaveData.LoadEndlessNowData() , true,0 , 2);

		}else {
			// Multiplayer always builds area 0, stage 0, with the given object and player counts.
			mStageManager.CreateEndlessStage(0 , 0 , false , _objNum , _playerNum);
		}

	}

	public float GetDefLength()
	{
		return (mFieldDefLength);
	}

	public float GetFieldLengthMg()
	{
		// A ratio of 1.0 means the field is still at the length recorded during setup.
		return (mStageManager.GetFieldLength() / mFieldDefLength);
	}

	/// <summary>
	/// Sets the select map no.
	/// ようするに、どのステージか。
	/// </summary>
	/// <param name="_no">No.</param>
	public static void SetSelectMapNo(int _no)
	{
		// Save writes the value out right away instead of waiting for the application to quit.
		PlayerPrefs.SetInt(PREF_SELECT_MAP_NO , _no);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Gets the select map no.
	/// </summary>
	/// <returns>The select map no.</returns>
	public static int GetSelectMapNo()
	{
		// Returns 0 when nothing has been saved yet.
		return (PlayerPrefs.GetInt(PREF_SELECT_MAP_NO , 0));
	}

	/// <summary>
	/// Sets the select area no.
	/// </summary>
	/// <param name="_no">No.</param>
	public static void SetSelectAreaNo(int _no)
	{
		PlayerPrefs.SetInt(PREF_SELECT_AREA_NO , _no);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Gets the select area no.
	/// </summary>
	/// <returns>The select area no.</returns>
	public static int GetSelectAreaNo()
	{
		return (PlayerPrefs.GetInt(PREF_SELECT_AREA_NO , 0 ));
	}

	/// <summary>
	/// Alls the delete object.
	/// </summary>
	public void AllDeleteObject()
	{
		mStageManager.AllDeleteObject();
	}
}
