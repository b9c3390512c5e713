/*
 * Returns materials chosen by game title and index from two inspector-filled arrays, one for
 * character materials and one for alternate model materials, each holding one material list per
 * title.
 */
using UnityEngine;

public class CharacterMaterialManager : SingletonCustom<CharacterMaterialManager>
{
    // マテリアル格納
    [System.Serializable]
    public struct CHARACTER_MATERIAL_LIST
    {
        public Material[] characterMaterial;
    }

    //ゲームタイトルの識別名
    public enum GAME_TITLE_LIST
    {
        /// <summary>
        /// Member order sets each title's index into both arrays, so reordering members changes
        /// every lookup.
        /// </summary>
        PACMAN,
        MAPPY,
        GALAXIAN,
        DIGDAG,
        GALAGA,
        VALKYRIE,
        DRUAGA,
        WAGANLAND,
        XEVIOUS
    }

    [SerializeField]
    CHARACTER_MATERIAL_LIST[] characterMaterialList;

    [System.Serializable]
    public struct CHARACTER_DIFFERENT_MATERIAL_LIST
    {
        public Material[] characterDifferentMaterial;
    }

    [SerializeField]
    CHARACTER_DIFFERENT_MATERIAL_LIST[] characterDifferentMaterialList;
    
    //---キャラクターアタッチマテリアルを取得(ゲームタイトル判定,マテリアルナンバー指定)---//
    public Material GetCharacterMaterial(GAME_TITLE_LIST _gameTitle, int _no)
    {
        // For example, (DIGDAG, 1) reads characterMaterialList[3].characterMaterial[1]; an index
        // past either array's length throws IndexOutOfRangeException.
        return characterMaterialList[(int)_gameTitle].characterMaterial[_no];
    }
    
    //---キャラクター別モデルアタッチマテリアルを取得(ゲームタイトル判定,マテリアルナンバー指定)---//
    public Material GetCharacterDifferentMaterial(GAME_TITLE_LIST _gameTitle,int _no)
    {
        // Uses the same title-to-index cast, so this array must list titles in enum order too.
        return characterDifferentMaterialList[(int)_gameTitle].characterDifferentMaterial[_no];
    }

 }
