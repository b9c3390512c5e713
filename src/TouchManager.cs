using UnityEngine;

/// <summary>
/// Touch input for two fingers, or the mouse as finger 0 when no finger is down. Positions are in
/// the UI camera's world space; each finger keeps its down, last and up positions until its next
/// touch, so a drag can still be read on the frame it ends.
/// </summary>
public class TouchManager : SingletonCustom<TouchManager> {

	public enum TOUCH_TYPE{
		DOWN=0,		// 押した
		MOVE,		// 押している
		UP,			// 離した
		MAX			// 現在の座標（GetTouchPos用）
	}

	public enum TOUCH_ID{
		ID_0=0,
		ID_1,
		MAX
	}

	// [タッチ番号][DOWN/MOVE/UP]
	private bool[][] mTouchFlg = { new bool[(int)TOUCH_TYPE.MAX], new bool[(int)TOUCH_TYPE.MAX] };
	// MOVEは最新の座標
	private Vector3[][] mTouchPos = { new Vector3[(int)TOUCH_TYPE.MAX], new Vector3[(int)TOUCH_TYPE.MAX] };
	private Vector3[] mScreenPos = new Vector3[(int)TOUCH_ID.MAX];
	private Vector3 mMouseDeltaPos;
	private int mTouchCount;

	void Update () {
		for(int i = 0; i < (int)TOUCH_ID.MAX; i++){
			for(int j = 0; j < (int)TOUCH_TYPE.MAX; j++){
				mTouchFlg[i][j] = false;
			}
		}
		mMouseDeltaPos = Vector3.zero;

		if(Input.touchCount > 0){
			mTouchCount = Input.touchCount;
			for(int i = 0; i < Input.touchCount; i++){
				Touch touch = Input.GetTouch(i);
				if(touch.fingerId >= (int)TOUCH_ID.MAX){
					continue;
				}
				switch(touch.phase){
				case TouchPhase.Began:
					SetTouch(touch.fingerId, TOUCH_TYPE.DOWN, touch.position);
					break;
				case TouchPhase.Ended:
				case TouchPhase.Canceled:
					SetTouch(touch.fingerId, TOUCH_TYPE.UP, touch.position);
					break;
				default:
					SetTouch(touch.fingerId, TOUCH_TYPE.MOVE, touch.position);
					break;
				}
			}
		}else{
			//マウス
			mTouchCount = Input.GetMouseButton(0) ? 1 : 0;
			if(Input.GetMouseButtonDown(0)){
				SetTouch(0, TOUCH_TYPE.DOWN, Input.mousePosition);
			}else if(Input.GetMouseButtonUp(0)){
				SetTouch(0, TOUCH_TYPE.UP, Input.mousePosition);
			}else if(Input.GetMouseButton(0)){
				SetTouch(0, TOUCH_TYPE.MOVE, Input.mousePosition);
			}
		}
	}

	private void SetTouch(int _no, TOUCH_TYPE _type, Vector3 _screenPos){
		_screenPos.z = 0.0f;
		// 押した時は移動量なし
		if(_type != TOUCH_TYPE.DOWN && _no == 0){
			mMouseDeltaPos = _screenPos - mScreenPos[0];
		}
		mScreenPos[_no] = _screenPos;
		mTouchFlg[_no][(int)_type] = true;
		mTouchPos[_no][(int)_type] = SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().ScreenToWorldPoint(_screenPos);
		mTouchPos[_no][(int)TOUCH_TYPE.MOVE] = mTouchPos[_no][(int)_type];
	}

	public bool CheckTouchFlg(TOUCH_TYPE _type, TOUCH_ID _id){
		return CheckTouchFlg(_type, (int)_id);
	}

	// MOVE is true on every frame the finger stays down after its first.
	public bool CheckTouchFlg(TOUCH_TYPE _type, int _no = 0){
		return mTouchFlg[_no][(int)_type];
	}

	public bool CheckTouchDown(int _no = 0){
		return mTouchFlg[_no][(int)TOUCH_TYPE.DOWN];
	}

	//押しているか
	public bool TouchFlg(int _no){
		return mTouchFlg[_no][(int)TOUCH_TYPE.DOWN] || mTouchFlg[_no][(int)TOUCH_TYPE.MOVE];
	}

	public Vector3 GetTouchPos(TOUCH_TYPE _type, TOUCH_ID _id){
		return GetTouchPos(_type, (int)_id);
	}

	// MAX gives the latest position, the same as MOVE.
	public Vector3 GetTouchPos(TOUCH_TYPE _type, int _no = 0){
		if(_type == TOUCH_TYPE.MAX){
			_type = TOUCH_TYPE.MOVE;
		}
		return mTouchPos[_no][(int)_type];
	}

	public int GetTouchCount(){
		return mTouchCount;
	}

	public float MoveLength(TOUCH_ID _id){
		return MoveLength((int)_id);
	}

	//押した位置から現在位置までの距離
	public float MoveLength(int _no = 0){
		return Length(mTouchPos[_no][(int)TOUCH_TYPE.MOVE], mTouchPos[_no][(int)TOUCH_TYPE.DOWN]);
	}

	public Vector3 MoveDir(TOUCH_ID _id){
		return MoveDir((int)_id);
	}

	//押した位置から現在位置への向き
	public Vector3 MoveDir(int _no){
		return (mTouchPos[_no][(int)TOUCH_TYPE.MOVE] - mTouchPos[_no][(int)TOUCH_TYPE.DOWN]).normalized;
	}

	public float Length(Vector3 _a, Vector3 _b){
		return Vector3.Distance(_a, _b);
	}

	// Screen pixels moved by finger 0 (or the mouse) since the last frame.
	public Vector3 GetMouseDeltaPos(){
		return mMouseDeltaPos;
	}

	//タッチの先にオブジェクトのコライダーがあるか
	public bool CheckHitObject(GameObject _obj, int _no){
		if(!TouchFlg(_no)){
			return false;
		}
		RaycastHit hit;
		return _obj.GetComponent<Collider>().Raycast(SingletonCustom<GlobalCameraManager>.Instance.GetMainCamera().ScreenPointToRay(mScreenPos[_no]), out hit, float.MaxValue);
	}
}
