/*
 * A singleton that returns an eraser prefab for a game title and a slot number, both set up in the
 * inspector.
 */
using UnityEngine;

public class EraserObjectManager : SingletonCustom<EraserObjectManager> {

	/* 消しカスタマイズリスト */
	public enum GAME_TITLE_LIST{
		PACMAN,
		MAPPY,
		GALAXIAN,
		DIGDAG,
		GALAGA,
		VALKYRIE,
		DRUAGA,
		WAGANLAND,
		XEVIOUS,
		MAX,
	};

	/* 消しオブジェクトのリスト */
	[SerializeField]
	private ERASER_OBJECT_LIST[] eraserObjectList;

	/* 指定のゲームタイトルのオブジェクトリストを返す */
	public GameObject GetEraserObject(GAME_TITLE_LIST _gameTitle, int _no){
		// The title's enum position indexes eraserObjectList, so the entries must follow the enum
		// order.
		return eraserObjectList[(int)_gameTitle].eraserObjectPrefab[_no];
	}

	/* 消しオブジェクトリストの構造体 */
	[System.Serializable]
	public struct ERASER_OBJECT_LIST{
		/// <summary>
		/// Each title's prefabs are listed in slot-number order.
		/// </summary>
		public GameObject[] eraserObjectPrefab;
	};
}
