using UnityEngine;

/// <summary>
/// ステート管理の基底クラス.
/// Runs one update method a frame, after an optional init method and wait (mIntervalTime).
/// Init is called once when the object awakes, Resume each time it is enabled (the first time too).
/// </summary>
public class StateBaseClass : MonoBehaviour
{
	public delegate void StateMethod();

	/// <summary>
	/// Higher levels hold more; CheckPauseFlg(level) is true at that level or above.
	/// </summary>
	public enum PAUSE_LEVEL
	{
		NONE,
		GAME,
	}

	private static PAUSE_LEVEL mPauseLevel = PAUSE_LEVEL.NONE;

	private StateMethod mInitMethod;		//次のフレームで一度だけ呼ぶ初期化.
	private StateMethod mUpdateMethod;		//毎フレーム呼ぶ更新.

	protected float mStateTime;				//今のステートに入ってからの時間.
	protected float mIntervalTime;			//ステートを動かすまでの待ち時間.

	private void Awake()
	{
		Init();
	}

	private void OnEnable()
	{
		Resume();
	}

	/// <summary>
	/// 初期化. Awake で一度だけ呼ばれる.
	/// </summary>
	public virtual void Init() {}

	/// <summary>
	/// 再開. 有効になるたびに呼ばれる.
	/// </summary>
	public virtual void Resume() {}

	/// <summary>
	/// 何もしないステート.
	/// </summary>
	public virtual void StatePause() {}

	/// <summary>
	/// _flg true drops any wait left, so the state runs from the next frame; false keeps a wait
	/// set before the call. mStateTime restarts either way.
	/// </summary>
	public void SetState( StateMethod _update, bool _flg = false )
	{
		SetState( null, _update, _flg );
	}

	public void SetState( StateMethod _init, StateMethod _update, bool _flg = false )
	{
		mInitMethod		= _init;
		mUpdateMethod	= _update;
		mStateTime		= 0.0f;
		if( _flg ){
			mIntervalTime = 0.0f;
		}
	}

	public StateMethod GetState()
	{
		return mUpdateMethod;
	}

	public bool IsState( StateMethod _state )
	{
		return mUpdateMethod == _state;
	}

	/// <summary>
	/// Subclasses that declare their own Update call this first. The pause level does not hold
	/// it: pausing is checked by the callers that need it.
	/// </summary>
	protected void Update()
	{
		//待ち時間中.
		if( mIntervalTime > 0.0f ){
			mIntervalTime -= Time.deltaTime;
			return;
		}

		// The init gets a frame of its own; the update starts on the next one.
		if( mInitMethod != null ){
			StateMethod _init = mInitMethod;
			mInitMethod = null;
			_init();
			return;
		}

		if( mUpdateMethod != null ){
			mStateTime += Time.deltaTime;
			mUpdateMethod();
		}
	}

	public static void SetPauseFlg( PAUSE_LEVEL _level )
	{
		mPauseLevel = _level;
	}

	public static bool CheckPauseFlg( PAUSE_LEVEL _level )
	{
		return mPauseLevel >= _level;
	}
}
