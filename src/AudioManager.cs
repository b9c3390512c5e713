using UnityEngine;

/// <summary>
/// 音の管理.
/// One AudioSource per SE and per BGM. The SE and BGM on/off flags are kept in PlayerPrefs; while a
/// flag is off its sounds are not played.
/// </summary>
public class AudioManager : SingletonCustom<AudioManager>
{
	public enum SE_INDEX
	{
		BUTTON_OK01,
		BUTTON_OK02,
		TITLE_ARCADE,
		TITLE_FADE,
		TITLE_KIRA,
		START01,
		START_EAT,
		ERASER_APPER,
		ERASER_FLIP,
		ERASER_HIT,
		ERASER_ROT,
		ERASER_DEATH,
		HUNDLE_TOUCH,
		OBJ_HIT02,
		OBJ_HIT03,
		OBJ_HIT05,
		OBJ_HIT06,
		OBJ_HIT07,
		OBJ_HIT08,
		OBJ_HIT09,
		ITEM_APPEAR,
		ITEM_GET01,
		ITEM_GET02,
		SKILL01,
		SKILL_CUTIN,
		GAME_CLEAR,
		GAME_OVER,
		SCHOOL_CHIME,
		FIREWORKS,
		NEXT_AREA,
		BOSS_WARNING,
		CHALLENGE_CLEAR,
		CHALLENGE_FAILED,
		BASEBALL_HIT,
		BASEBALL_HOMERUN,
		BASEBALL_OUT,
		GACHA_SET,
		GACHA_ROT,
		GACHA_BALL,
		BALL_OPEN,
		COIN_IN,
		COIN_THROW,
		MAX_NUM,
	}

	public enum BGM_INDEX
	{
		TITLE,
		MENU,
		MAIN,
		BOSS,
		CHALLENGE,
		MAX_NUM,		//BgmStop では全部.
	}

	private const string PREF_SE_FLG	= "PREF_SE_FLG";
	private const string PREF_BGM_FLG	= "PREF_BGM_FLG";

	[SerializeField]
	private AudioClip[] mSeClip = new AudioClip[ (int)SE_INDEX.MAX_NUM ];
	[SerializeField]
	private AudioClip[] mBgmClip = new AudioClip[ (int)BGM_INDEX.MAX_NUM ];

	private AudioSource[] mSeSource;
	private AudioSource[] mBgmSource;

	void Awake()
	{
		mSeSource	= CreateSource( mSeClip, typeof( SE_INDEX ) );
		mBgmSource	= CreateSource( mBgmClip, typeof( BGM_INDEX ) );
	}

	// A slot left empty gets a blank clip named after its index.
	private AudioSource[] CreateSource( AudioClip[] _clip, System.Type _index )
	{
		AudioSource[] _source = new AudioSource[ _clip.Length ];
		for( int i = 0; i < _clip.Length; i++ ){
			if( _clip[ i ] == null ){
				_clip[ i ] = new AudioClip();
				_clip[ i ].name = System.Enum.GetName( _index, i );
			}
			_source[ i ] = gameObject.AddComponent<AudioSource>();
			_source[ i ].clip = _clip[ i ];
		}
		return _source;
	}

	public void SePlay( SE_INDEX _index, bool _loop = false, float _delay = 0.0f, float _volume = 1.0f, float _pitch = 1.0f )
	{
		if( !GetSeFlg() ) return;
		Play( mSeSource[ (int)_index ], _loop, _delay, _volume, _pitch );
	}

	public void SeStop( SE_INDEX _index )
	{
		mSeSource[ (int)_index ].Stop();
	}

	// Starts the BGM over even if it is playing; other BGMs are left as they are.
	public void BgmPlay( BGM_INDEX _index, bool _loop, float _delay = 0.0f, float _volume = 1.0f, float _pitch = 1.0f )
	{
		if( !GetBgmFlg() ) return;
		Play( mBgmSource[ (int)_index ], _loop, _delay, _volume, _pitch );
	}

	public void BgmStop( BGM_INDEX _index = BGM_INDEX.MAX_NUM )
	{
		for( int i = 0; i < mBgmSource.Length; i++ ){
			if( _index == BGM_INDEX.MAX_NUM || (int)_index == i ){
				mBgmSource[ i ].Stop();
			}
		}
	}

	public bool IsBgmPlaying( BGM_INDEX _index )
	{
		return mBgmSource[ (int)_index ].isPlaying;
	}

	private void Play( AudioSource _source, bool _loop, float _delay, float _volume, float _pitch )
	{
		_source.loop	= _loop;
		_source.volume	= _volume;
		_source.pitch	= _pitch;
		_source.PlayDelayed( _delay );
	}

	public bool GetSeFlg()
	{
		return PlayerPrefs.GetInt( PREF_SE_FLG, 1 ) == 1;
	}

	private bool GetBgmFlg()
	{
		return PlayerPrefs.GetInt( PREF_BGM_FLG, 1 ) == 1;
	}

	// Turning a flag off stops what is playing; the caller starts the music again when it is on.
	public void ReverseSeFlg()
	{
		PlayerPrefs.SetInt( PREF_SE_FLG, GetSeFlg() ? 0 : 1 );
		PlayerPrefs.Save();
		if( !GetSeFlg() ){
			for( int i = 0; i < mSeSource.Length; i++ ){
				mSeSource[ i ].Stop();
			}
		}
	}

	public void ReverseBgmFlg()
	{
		PlayerPrefs.SetInt( PREF_BGM_FLG, GetBgmFlg() ? 0 : 1 );
		PlayerPrefs.Save();
		if( !GetBgmFlg() ){
			BgmStop();
		}
	}
}
