/*
 * Shows a modal message box in two forms: a single-message box that closes when tapped anywhere
 * and sends one message to one target, and a multi-button box whose requests are queued and shown
 * one at a time. Multi-button requests go into parallel lists, and CreateButton lays out buttons
 * for the front entry. ClickButton sends the chosen button's message and drops that entry, then
 * DialogContract and the DialogClose coroutine shrink the box over 0.5 seconds, tear down its
 * buttons and build the next queued entry. DirectDialogClose removes the box at once with no
 * animation. The touch block is switched on while a box is up, and after each close the manager
 * returns to the position captured in Awake.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tk2dDialogManager : SingletonCustom<Tk2dDialogManager> {
    private enum DIALOG_STATE{
        EXPAND=0,
        OPEN,
        CONTRACT,
        CLOSE
    }
    private DIALOG_STATE mDialogState;

    [SerializeField] private Tk2dDialogButton mDialogButtonPref;
    [SerializeField] private Transform mButtonAnchor;
    [SerializeField] private TextMesh mDialogText;
    [SerializeField] private tk2dSlicedController mDialog;
    /// <summary>
    /// Scratch vector shared by CreateButton, for button layout, and DirectDialogClose, for
    /// resetting scale.
    /// </summary>
    private Vector3 mCalcVector3;

    [SerializeField] private tk2dButton mDialogWholeButton;
    [SerializeField] private BoxCollider mDialogCollider;
    private GameObject mDialogSingleTarget;
    private string mDialogSingleMessage;

    [SerializeField] private TextMesh mDialogCenterText;
    private float mDialogCenterTextSize;
    [SerializeField] private GameObject mTouchBlock;

    private Vector3 mDefPos;

    /// <summary>
    /// These lists stay index-aligned; entry 0 is the dialog on screen, and every removal
    /// takes all of them together.
    /// </summary>
    private List<GameObject[]> mTargetObj=new List<GameObject[]>();
    private List<string[]> mSendMessage = new List<string[]>();
    private List<string[]> mButtonText = new List<string[]>();
    private List<string> mDialogTextList = new List<string>();
    private List<float> mFontSize = new List<float>();
    private List<float> mHeightPos = new List<float>();
    private List<Tk2dDialogButton> mDialogButton=new List<Tk2dDialogButton>();

    /// <summary>
    /// Captures the center text's inspector size as the default for the -1 font size value, and the
    /// starting position that every close restores.
    /// </summary>
    public void Awake(){
        mDialogCenterTextSize = mDialogCenterText.characterSize;
        mDefPos = transform.position;
    }

    void Update () {
        switch(mDialogState){
            case DIALOG_STATE.EXPAND://拡張
                break;
            case DIALOG_STATE.OPEN://開いている
                break;
            case DIALOG_STATE.CONTRACT://収縮
                break;
            case DIALOG_STATE.CLOSE://閉じている
                break;
        }
    }

    /// <summary>
    /// _no indexes the front entry's target and message arrays. A null target skips the message,
    /// but the entry is still removed. Removing it before the close coroutine starts means
    /// DialogClose sees only the entries still waiting.
    /// </summary>
    public void ClickButton(int _no){
        Debug.Log("ClickButton");
        if(mTargetObj[0][_no]!=null){
            mTargetObj[0][_no].SendMessage(mSendMessage[0][_no]);
        }
        mTargetObj.RemoveAt(0);
        mSendMessage.RemoveAt(0);
        mButtonText.RemoveAt(0);
        mDialogTextList.RemoveAt(0);
        mFontSize.RemoveAt(0);
        mHeightPos.RemoveAt(0);
        DialogContract();
        StartCoroutine(DialogClose());
    }

    /// <summary>
    /// Single-message form that doesn't touch the queue lists. A font size of -1 means the size
    /// captured in Awake.
    /// </summary>
    public void OpenDialog(string _dialogText,GameObject _target=null,string _message="",float _fontSize=-1){
        mTouchBlock.SetActive(true);
        if(_fontSize==-1){
            _fontSize = mDialogCenterTextSize;
        }
        mDialogCenterText.characterSize = _fontSize;
        mDialogCenterText.text = _dialogText;

        // Routes the whole-box button's message to ClickDialogButton on this object, so a tap
        // anywhere on the box closes it.
        mDialogWholeButton.enabled = true;
        mDialogWholeButton.targetObject = this.gameObject;
        mDialogWholeButton.messageName = "ClickDialogButton";

        mDialogSingleTarget = _target;
        mDialogSingleMessage = _message;
        mDialogCollider.enabled = true;

        mDialog.gameObject.SetActive(true);

        // Snaps the box to zero scale so the following 0.5 second easeOutBack tween grows it from
        // nothing.
        iTween.ScaleTo(mDialog.gameObject, iTween.Hash(
            iTween.PARAM_LIST.X,0f,
            iTween.PARAM_LIST.Y,0f,
            iTween.PARAM_LIST.TIME,0f));

        Debug.Log("ダイアログ表示");
        iTween.ScaleTo(mDialog.gameObject, iTween.Hash(
            iTween.PARAM_LIST.X,1f,
            iTween.PARAM_LIST.Y,1f,
            iTween.PARAM_LIST.TIME,0.5f,
            iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeOutBack));
    }

    /// <summary>
    /// Waits _waitTime seconds in a coroutine, then opens the single-message form.
    /// </summary>
    public void OpenDialogDelay(string _dialogText,GameObject _target=null,string _message="",float _fontSize=-1,float _waitTime=0){
        StartCoroutine(_OpenDialog(_dialogText,_target,_message,_fontSize,_waitTime));
    }
    public IEnumerator _OpenDialog(string _dialogText,GameObject _target,string _message,float _fontSize,float _waitTime){
        yield return new WaitForSeconds(_waitTime);
        OpenDialog(_dialogText,_target,_message,_fontSize);
    }

    public void OpenDialog(string _dialogText,GameObject[] _target,string[] _message,string[] _buttonText,float _fontSize=-1,float _heightPos=0){
        if(_fontSize==-1){
            _fontSize = mDialogCenterTextSize;
        }

        mTargetObj.Add(_target);
        mSendMessage.Add(_message);
        mButtonText.Add(_buttonText);
        mDialogTextList.Add(_dialogText);
        mFontSize.Add(_fontSize);
        mHeightPos.Add(_heightPos);

        // While a dialog is showing, this request only waits in the queue; its text, size and
        // offset are shown when CreateButton builds it.
        if(!mDialog.gameObject.activeSelf){
            CreateButton();
        }

        mTouchBlock.SetActive(true);
    }
    /// <summary>
    /// Each button is named with this base and its creation index, so the names run DialogButton0,
    /// DialogButton1 and so on, left to right.
    /// </summary>
    public static readonly string BUTTON_BASE_NAME="DialogButton";
    /// <summary>
    /// Builds the front queued entry. Precondition: at least one entry is queued, because index 0
    /// is read without a check.
    /// </summary>
    private void CreateButton(){
        DirectDialogClose();
        // The offset is undone when the dialog closes and restores mDefPos.
        transform.Translate(0,mHeightPos[0],0);
        mDialogText.characterSize = mFontSize[0];
        mDialogText.text = mDialogTextList[0];
        // Spacing between button centers, from the box width, the button width and the count.
        // Example: width 100, button 20, two buttons gives 20*(2*1.5*0.1)*2 = 12, and (100+12)/3 ≈
        // 37.33.
        float butToButDistance = (mDialog.DimensionsX+mDialogButtonPref.GetWidth()*(mTargetObj[0].Length*1.5f*0.1f)*mTargetObj[0].Length)/(mTargetObj[0].Length+1);
        mCalcVector3 = Vector3.zero;
        // Centers the row on the anchor. In the example above the first button sits at -18.67 and
        // the second at +18.67. An empty target array builds no buttons.
        mCalcVector3.x = -(butToButDistance*(mTargetObj[0].Length-1)/2);
        for(int loopCnt=0;loopCnt<mTargetObj[0].Length;loopCnt++){
            mDialogButton.Add(Instantiate(mDialogButtonPref,new Vector3(mButtonAnchor.position.x,mButtonAnchor.position.y,mButtonAnchor.position.z),mDialogButtonPref.transform.rotation) as Tk2dDialogButton);
            mDialogButton[mDialogButton.Count-1].transform.parent = mButtonAnchor;
            mDialogButton[mDialogButton.Count-1].transform.localPosition = mCalcVector3;
            // Parenting keeps world scale, so the prefab's local scale is set again to match it.
            mDialogButton[mDialogButton.Count-1].transform.localScale = mDialogButtonPref.transform.localScale;
            mDialogButton[mDialogButton.Count-1].SetButtonText(mButtonText[0][loopCnt]);
            mDialogButton[mDialogButton.Count-1].gameObject.name = BUTTON_BASE_NAME+loopCnt;
            mCalcVector3.x+=butToButDistance;
        }
        mDialog.gameObject.SetActive(true);

        iTween.ScaleTo(mDialog.gameObject, iTween.Hash(
            iTween.PARAM_LIST.X,0f,
            iTween.PARAM_LIST.Y,0f,
            iTween.PARAM_LIST.TIME,0f));

        iTween.ScaleTo(mDialog.gameObject, iTween.Hash(
            iTween.PARAM_LIST.X,1f,
            iTween.PARAM_LIST.Y,1f,
            iTween.PARAM_LIST.TIME,0.5f,
            iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeOutBack));
    }

    /// <summary>
    /// Shrinks the box over 0.5 seconds. DialogClose waits the same time before hiding it.
    /// </summary>
    public void DialogContract(){
        iTween.ScaleTo(mDialog.gameObject, iTween.Hash(
            iTween.PARAM_LIST.X,0f,
            iTween.PARAM_LIST.Y,0f,
            iTween.PARAM_LIST.TIME,0.5f,
            iTween.PARAM_LIST.EASE_TYPE,iTween.EaseType.easeInBack));
    }
    /// <summary>
    /// The 0.5 second wait lets the contraction tween finish before the box is deactivated and its
    /// buttons are destroyed.
    /// </summary>
    public IEnumerator DialogClose(){
        yield return new WaitForSeconds(0.5f);
        Debug.Log("DialogClose");
        mDialog.gameObject.SetActive(false);
        mDialogText.text = string.Empty;
        mDialogCenterText.text = string.Empty;

        for(int loopCnt=mDialogButton.Count-1;loopCnt>=0;loopCnt--){
            Destroy(mDialogButton[loopCnt].gameObject);
        }
        mDialogButton.Clear();


        mTouchBlock.SetActive(false);

        transform.position = mDefPos;
        // Leaves the box at zero scale, ready for the next grow tween.
        iTween.ScaleTo(mDialog.gameObject, iTween.Hash(
            iTween.PARAM_LIST.X,0f,
            iTween.PARAM_LIST.Y,0f,
            iTween.PARAM_LIST.TIME,0f));

        // With more queued, CreateButton runs its own DirectDialogClose, which returns early
        // because the box was just deactivated, then builds the next dialog on the cleared box.
        if(mTargetObj.Count>0){
            CreateButton();
            mTouchBlock.SetActive(true);
        }
    }

    /// <summary>
    /// Immediate close with no tween. It does nothing when the box is already inactive. Otherwise
    /// it drops the front queued entry, if there is one, and clears text, buttons, the touch block
    /// and the height offset.
    /// </summary>
    public void DirectDialogClose(){
        if(!mDialog.gameObject.activeSelf){
            return;
        }
        if(mTargetObj.Count>0){
            mTargetObj.RemoveAt(0);
        }
        if(mSendMessage.Count>0){
            mSendMessage.RemoveAt(0);
        }
        if(mButtonText.Count>0){
            mButtonText.RemoveAt(0);
        }
        if(mDialogTextList.Count>0){
            mDialogTextList.RemoveAt(0);
            // Font size and height lists are kept the same length as the text list, so they are
            // removed under its check.
            mFontSize.RemoveAt(0);
            mHeightPos.RemoveAt(0);
        }
        mCalcVector3 = mDialog.transform.localScale;
        // Only x and y are zeroed. z keeps its current value.
        mCalcVector3.x = 0;
        mCalcVector3.y = 0;
        mDialog.transform.localScale = mCalcVector3;
        mDialog.gameObject.SetActive(false);
        mDialogText.text = string.Empty;
        mDialogCenterText.text = string.Empty;

        for(int loopCnt=mDialogButton.Count-1;loopCnt>=0;loopCnt--){
            Destroy(mDialogButton[loopCnt].gameObject);
        }
        mDialogButton.Clear();


        mTouchBlock.SetActive(false);

        transform.position = mDefPos;
    }

    public void ClickDialogButton(){
        if(mDialogSingleTarget!=null)
            mDialogSingleTarget.SendMessage(mDialogSingleMessage);
        // Disabling the button and collider stops further taps from firing again during the 0.5
        // second contraction.
        mDialogWholeButton.enabled = false;
        mDialogCollider.enabled = false;
        DialogContract();
        StartCoroutine(DialogClose());
    }

    /// <summary>
    /// Stays true from opening until DialogClose or DirectDialogClose deactivates the box,
    /// including during the contraction.
    /// </summary>
    public bool IsOpenDialog(){
        return mDialog.gameObject.activeSelf;
    }
}
