/*
 * Shows a paged help overlay in English or Japanese, chosen by Define.IsEnglishLanguage. ShowHelp
 * creates that language's HelpManager prefab once under this object, caches its page list and
 * shows page 0 with the background, return button and both banners. ClickHelp hides the current
 * page and moves to the next, closing the overlay after the last page; ClickCloseHelp closes it
 * from the current page. On closing, the top banner is hidden only in the TITLE and ERASER_SELECT
 * scenes. IsShowHelo reports whether the overlay is open from the background's active flag.
 */
using UnityEngine;

public class Scene_Help : SingletonCustom<Scene_Help> {
	
	[SerializeField]
	private HelpManager mHelpObjJapanesePref;
	[SerializeField]
	private HelpManager mHelpObjEnglishPref;
	private HelpManager mHelpObjJapanese;
	private HelpManager mHelpObjEnglish;
	
	/// <summary>
	/// Filled only once the Japanese prefab has been instantiated; the English list likewise.
	/// </summary>
	private GameObject[] mHelpList;
	private GameObject[] mHelpListEnglish;
	
	[SerializeField]
	private GameObject mReturnButton;
	
	[SerializeField]
	public GameObject mBackGround;
	private int mHelpNo;
	
	public void ShowHelp()
	{
		// Every showing restarts from the first page.
		mHelpNo = 0;
		mReturnButton.SetActive(true);
		mBackGround.SetActive(true);
		
		if (Define.IsEnglishLanguage() == true) {
			// The null check means the prefab is instantiated only on the first showing and reused
			// after that.
			if(mHelpObjEnglish == null){
				mHelpObjEnglish = (HelpManager)Object.Instantiate(mHelpObjEnglishPref, transform.position, Quaternion.identity);
				mHelpObjEnglish.transform.parent = transform;
				mHelpListEnglish = mHelpObjEnglish.GetHelpList();
			}
			mHelpListEnglish[mHelpNo].SetActive(true);
		}else {
			if(mHelpObjJapanese == null){
				mHelpObjJapanese = (HelpManager)Object.Instantiate(mHelpObjJapanesePref, transform.position, Quaternion.identity);
				mHelpObjJapanese.transform.parent = transform;
				mHelpList = mHelpObjJapanese.GetHelpList();
			}
			mHelpList[mHelpNo].SetActive (true);
		}
		
		
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.TOP, true);
		AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
		
	}
	
	public void ClickCloseHelp()
	{
		// The language is checked again here, so it must match the one used in ShowHelp, since
		// each list exists only for its language.
		if (Define.IsEnglishLanguage () == true) {
			mHelpListEnglish [mHelpNo].SetActive (false);
		} else {
			mHelpList[mHelpNo].SetActive(false);
		}
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.BUTTON_OK01,false,0,1,1f);
		mReturnButton.SetActive(false);
		mBackGround.SetActive(false);
		if (SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SCENE_TYPE.TITLE) == true
		    || SingletonCustom<SceneManager>.Instance.CheckNowScene(SceneManager.SCENE_TYPE.ERASER_SELECT) == true) {
			AdManager.Instance.ShowBanner (AdManager.BANNER_POS.TOP, false);
		}
		
	}
	
	public void ClickHelp()
	{
		if (Define.IsEnglishLanguage () == true) {
			mHelpListEnglish [mHelpNo].SetActive (false);
			mHelpNo++;
			// With 3 pages, leaving page 2 makes mHelpNo 3, which is beyond Length − 1, so the
			// overlay closes.
			if (mHelpNo <= (mHelpListEnglish.Length - 1)) {
				mHelpListEnglish [mHelpNo].SetActive (true);
				SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1f);
			} else {
				SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1f);
				mReturnButton.SetActive (false);
				mBackGround.SetActive (false);
				if (SingletonCustom<SceneManager>.Instance.CheckNowScene (SceneManager.SCENE_TYPE.TITLE) == true
				    || SingletonCustom<SceneManager>.Instance.CheckNowScene (SceneManager.SCENE_TYPE.ERASER_SELECT) == true) {
					AdManager.Instance.ShowBanner (AdManager.BANNER_POS.TOP, false);
				}
			}
			
		} else {
			mHelpList [mHelpNo].SetActive (false);
			mHelpNo++;
			if (mHelpNo <= (mHelpList.Length - 1)) {
				mHelpList [mHelpNo].SetActive (true);
				SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1f);
			} else {
				mReturnButton.SetActive (false);
				mBackGround.SetActive (false);
				SingletonCustom<AudioManager>.Instance.SePlay (AudioManager.SE_INDEX.BUTTON_OK01, false, 0, 1, 1f);
				if (SingletonCustom<SceneManager>.Instance.CheckNowScene (SceneManager.SCENE_TYPE.TITLE) == true
				    || SingletonCustom<SceneManager>.Instance.CheckNowScene (SceneManager.SCENE_TYPE.ERASER_SELECT) == true) {
					AdManager.Instance.ShowBanner (AdManager.BANNER_POS.TOP, false);
				}
			}
		}
		
	}
	
	public bool IsShowHelo()
	{
		// activeSelf reflects the background's own flag, whatever its parents' state.
		return mBackGround.activeSelf;	
		
	}
}
