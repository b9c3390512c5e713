/*
 * Constants shared across the game. They cover the stage and area counts, the default camera view
 * angle, the clear-condition codes stored in CHALLENGE_DATA.mClearType, and the language test that
 * picks Japanese or English text.
 */
using UnityEngine;

/// <summary>
/// 定数.
/// </summary>
public static class Define
{
	public const int STAGE_NUM = 5;					//1エリアのステージ数 (five stages an area, the fifth a boss).
	public const int AREA_NUM = 3;					//エリア数 (MainStageData holds one stage array per area).
	public const float CAMERA_DEF_SIZE = 60.0f;		//基準のカメラ画角 (the camera's default field of view).

	//チャレンジのクリア条件. The number in each name is its value.
	public const int ClearType05_DropOut		= 5;
	public const int ClearType06_Soccer			= 6;
	public const int ClearType07_Switch			= 7;
	public const int ClearType10_Kill			= 10;
	public const int ClearType11_GetPoint		= 11;
	public const int ClearType13_Rot			= 13;
	public const int ClearType14_AllDelete		= 14;
	public const int ClearType15_BasketGather	= 15;
	public const int ClearType16_Gather			= 16;

	//日本語以外は英語表示.
	public static bool IsEnglishLanguage()
	{
		// Every system language other than Japanese, including Unknown, gives true.
		return Application.systemLanguage != SystemLanguage.Japanese;
	}
}
