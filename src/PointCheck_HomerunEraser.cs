/*
 * Writes its POINT_NUM as the home-run result while something stays inside its trigger, unless the
 * result is already an out (-1), which then sticks.
 */
using UnityEngine;

public class PointCheck_HomerunEraser : MonoBehaviour {
	#region SERIALIZE_FIELD
	[SerializeField]
	int POINT_NUM;
	#endregion

	void OnTriggerStay(Collider other)
	{

		{
			if ( SingletonCustom<MiniGame_MiniGameManager>.Instance.GetMiniGame().GetResultNum() >= 0)
			{
				SingletonCustom<MiniGame_MiniGameManager>.Instance.GetMiniGame().SetResultNum(POINT_NUM);
			}
		}
	}
}
