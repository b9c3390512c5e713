/*
 * When this object wakes, it passes the inspector-set scale for the player's eraser to the player
 * manager.
 */
using UnityEngine;

public class Challenge_PlayerScale : MonoBehaviour {

	[Label("プレイヤー消しゴム倍率")] [SerializeField] private float PLAYER_SCALE;

	// Use this for initialization
	void Awake () {
		SingletonCustom<Challenge_PlayerManager>.Instance.SetMyEraserScale(PLAYER_SCALE);
	}
}
