using UnityEngine;


/// <summary>
/// Plays the skill cut-in: a coloured band scales in, the portrait slides from x 800 to 0, then
/// both slide or scale out. One cut-in at a time; starting another mid-play restarts the tweens on
/// the same objects.
/// </summary>
public class SkillCutInManager : SingletonCustom<SkillCutInManager>
{

	/// <summary>
	/// Indexed by game title (table index / 6), so it needs one entry per group of six rows in
	/// cutInCharaData.
	/// </summary>
	[SerializeField]
	tk2dSpriteCollectionData[] characterSpriteCollection;
	readonly static float CHARA_IN_TIME = 1.5f;						// 立ち絵表示時間 2014/08/28
	readonly static float CHARA_OUT_TIME = 1f;						// 立ち絵退場時間 2014/08/28

	/// <summary>
	/// Set by every PlayCutIn variant and cleared only in Cutin_End, so it stays true until the
	/// exit tween finishes.
	/// </summary>
	bool cutInPlayingFlg = false;		// フラグ 2015/01/13

	tk2dSprite backObject;				// カットインの背景
	tk2dSprite charaObject;				// キャラクターの画像

	ParticleSystem rayEffect;			// 光線のエフェクト

	public struct CUTIN_COLOR
	{
		public Color color;

		public CUTIN_COLOR(Color _color)
		{
			color = _color;
		}
	}
	// カットインの色の配列
	public static CUTIN_COLOR[] cutInColor = new CUTIN_COLOR[]
	{
		new CUTIN_COLOR(new Color(0f,0f,0f)),
		new CUTIN_COLOR(new Color(0.5f,0.5f,0.5f)),
		new CUTIN_COLOR(new Color(0.8f,0.8f,0.8f)),
		new CUTIN_COLOR(new Color(1f,1f,1f)),
		
		new CUTIN_COLOR(new Color(0f,0f,1f)),
		new CUTIN_COLOR(new Color(0f,0f,0.5f)),
		new CUTIN_COLOR(new Color(0f,0.5f,0.5f)),
		new CUTIN_COLOR(new Color(0f,0.5f,0f)),
		new CUTIN_COLOR(new Color(0f,1f,0f)),
		new CUTIN_COLOR(new Color(0f,1f,1f)),

		new CUTIN_COLOR(new Color(1f,1f,0f)),
		new CUTIN_COLOR(new Color(1f,0f,0f)),
		new CUTIN_COLOR(new Color(1f,0f,1f)),
		new CUTIN_COLOR(new Color(0.5f,0.5f,0f)),

		new CUTIN_COLOR(new Color(0.5f,0f,0.5f)),
		new CUTIN_COLOR(new Color(0.5f,0f,0f)),
		new CUTIN_COLOR(new Color(1f,0.6f,0f)),
	};


	/// <summary>
	/// One row per eraser, indexed by gameTitle * 6 + no. colorNo and differentColorNo are indexes
	/// into cutInColor, so both must be below its length (17).
	/// </summary>
	public struct CUTIN_CHARA_DATA
	{
		public Vector3 pos;
		public Vector3 rot;
		public Vector3 scale;
		public int colorNo;
		/// <summary>
		/// Used only when the colour-variant eraser is active; it defaults to 0, which is the first
		/// cutInColor entry.
		/// </summary>
		public int differentColorNo;

		public CUTIN_CHARA_DATA(Vector3 _pos, Vector3 _rot, Vector3 _scale, int _colorNo, int _differentColorNo = 0)
		{
			pos = _pos;
			rot = _rot;
			scale = _scale;
			colorNo = _colorNo;
			differentColorNo = _differentColorNo;
		}
	}
	// カットインの配置と色と表情の配列
	public static CUTIN_CHARA_DATA[] cutInCharaData = new CUTIN_CHARA_DATA[]
	{
		new CUTIN_CHARA_DATA(new Vector3(800,-45,-99), new Vector3(0,0,0), new Vector3(-0.9f,0.9f,1), 4, 14), // 000_The Pillow
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 9, 10), // 001_The Ribbon of Alice
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 8), // 002_The Umbrella of Mary

		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 11), // 003_The Ballet Shoesof Karin
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 4), // 004_The Scissors of Edgar
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 0), // 005_The Mirror of Carmilla
		
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 10, 14), // 006_The Drum of Hicchaly
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 9), // 007_The Headone of Gregory
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 8), // 008_The Bluebeardi of Alcard

		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 9), // 009_The Platinum of Ali Baba
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 9, 10), // 010_The Hanako of Imenaya
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 0), // 011_The Turtle of Hamelu

		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 10, 9), // 012_The Galt of Iztum
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(1f,1f,1), 15), // 013_The Rubbish Bin of Kahn
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(1f,1f,1), 7), // 014_The Block of Rungold

		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(1f,1f,1), 9), // 015_The Whetstone of Virzha
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 9, 8), // 016_The Spiegel of Dracul
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 0), // 017_The Polar Bear of David

		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 11, 3), // 018_The Skirt of Megan
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 14), // 019_The Crayon of Sharon
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 14), // 020_The Clock of Quciste

		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(1.2f,1.2f,1), 4), // 021_The Slasher of Gravis
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 4, 10), // 022_The Railway of Avelia
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 0), // 023_The Pirates of Saint-hairo
		
		new CUTIN_CHARA_DATA(new Vector3(800,25,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 10, 9), // 024_The Brasil of Mephisto
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.9f,0.9f,1), 12, 12), // 025_The Cymbal of Mojaranga
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.9f,0.9f,1), 9), // 026_The Vuelto of Lebrande
		
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 14), // 027_The Chopsticks of Azalisa
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,-0.8f,1), 15), // 028_The Sarashina of Watagou
		new CUTIN_CHARA_DATA(new Vector3(800,-35,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 0), // 029_The Bloom of Hugh

		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 14, 1), // 030_The Garland of Melly
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 12, 3), // 031_The Staff of Regal
		new CUTIN_CHARA_DATA(new Vector3(800,-30,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 10), // 032_The Bag of Crazyan

		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 10), // 033_The Barbell of Chalien
		new CUTIN_CHARA_DATA(new Vector3(800,-70,-99), new Vector3(0,0,0), new Vector3(0.9f,0.9f,1), 15), // 034_The Towel of Sagan
		new CUTIN_CHARA_DATA(new Vector3(800,27,-99), new Vector3(0,0,0), new Vector3(0.7f,0.7f,1), 0), // 035_The Universe of Scihoumi

		new CUTIN_CHARA_DATA(new Vector3(800,-40,-99), new Vector3(0,0,0), new Vector3(0.9f,0.9f,1), 4), // 036_The Tertis of Seila
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(1.2f,1.2f,1), 12, 9), // 037_The Pachinko of Decch
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 7, 4), // 038_The Cannon of Badzelbad

		new CUTIN_CHARA_DATA(new Vector3(800,-30,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 10), // 039_The Faberge egg of Galinsky
		new CUTIN_CHARA_DATA(new Vector3(800,-30,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 4), // 040_The Riceball of Rice ball man
		new CUTIN_CHARA_DATA(new Vector3(800,4,-99), new Vector3(0,0,0), new Vector3(0.55f,0.55f,1), 0), // 041_The Takoyaki of Takoyaki man
		
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 14, 16), // 042_The Urban ○ ○ of Tecchan and Sharen
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 11, 9), // 043_The Tunic of Lumwin
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 7), // 044_The Sugarcane of Sacchury
		
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 11), // 045_The Rose of Kitty
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 14), // 046_The Basket of Little Red Riding Hood
		new CUTIN_CHARA_DATA(new Vector3(800,-27,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 0), // 047_The Grandmother of Wolf

		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 7, 7), // 048_The Bread of Hanzel
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 7, 7), // 049_The Calcia's cake of the witch
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 7), // 050_The Broom of Gratel

		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 7), // 051_The Carousel of Cinderella
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(0.8f,0.8f,1), 7), // 052_The Parachute of Christmas Tree
		new CUTIN_CHARA_DATA(new Vector3(800,-8,-99), new Vector3(0,0,0), new Vector3(0.7f,0.7f,1), 0), // 053_The Santa of Reindeer
		
		new CUTIN_CHARA_DATA(new Vector3(800,-45,-99), new Vector3(0,0,0), new Vector3(0.9f,0.9f,1), 10), // 054_The batter of Yukiponda
		new CUTIN_CHARA_DATA(new Vector3(800,-77,-99), new Vector3(0,0,0), new Vector3(-0.9f,0.9f,1), 14), // 055_The Sai of Fuchan
		new CUTIN_CHARA_DATA(new Vector3(800,-45,-99), new Vector3(0,0,0), new Vector3(-0.9f,0.9f,1), 10), // 056_The martial of Santastick

		new CUTIN_CHARA_DATA(new Vector3(800,-95,-99), new Vector3(0,0,0), new Vector3(-1f,1f,1), 3), // 057_The tampionne of Usagi
		new CUTIN_CHARA_DATA(new Vector3(800,-167,-99), new Vector3(0,0,0), new Vector3(1.2f,1.2f,1), 9), // 058_The Lily of Keinerin
		new CUTIN_CHARA_DATA(new Vector3(800,-45,-99), new Vector3(0,0,0), new Vector3(0.9f,0.9f,1), 4), // 059_The Carpossionia of Capo

		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(1.1f,1.1f,1), 4), // 060_The Doll of Loli
		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(1.3f,1.3f,1), 14), // 061_The Perracine of Rokuno
		new CUTIN_CHARA_DATA(new Vector3(800,-9,-99), new Vector3(0,0,0), new Vector3(1f,1f,1), 4), // 062_The Scarecrow of Crowster

		new CUTIN_CHARA_DATA(new Vector3(800,0,-99), new Vector3(0,0,0), new Vector3(1.3f,1.3f,1), 4), // 063_The Wagon of Gambus
		new CUTIN_CHARA_DATA(new Vector3(800,-170,-99), new Vector3(0,0,0), new Vector3(1.2f,1.2f,1), 14), // 064_The Octupus of Birdj
		new CUTIN_CHARA_DATA(new Vector3(800,-45,-99), new Vector3(0,0,0), new Vector3(-0.9f,0.9f,1), 14), // 065_The Ball of Christmas Holly
	};

	/// <summary>
	/// Needs children named "Back", "Chara" and "RayEffect"; if one is missing, FindChild returns
	/// null and the lookup throws here.
	/// </summary>
	void Start () 
	{
		backObject = transform.FindChild("Back").gameObject.GetComponent<tk2dSprite>();
		charaObject = transform.FindChild("Chara").gameObject.GetComponent<tk2dSprite>();
		rayEffect = transform.FindChild("RayEffect").particleSystem;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// テスト 2015/01/13
		if(Input.GetKeyDown(KeyCode.Space))
		{
			// Splits the eraser number into title and slot the same way the table is indexed, for
			// example 14 gives title 2 and slot 2.
			PlayCutIn(PuckStatusManager.GetUsePuckNo()/6, PuckStatusManager.GetUsePuckNo()%6);
			Debug.Log ("カットインテスト");
		}
	}

	// プレイヤーのスキル用 2014/11/27 ほんとは5つ分の引数_no いらない
	public void PlayCutIn(int _eraserGameTitle, int _no)
	{
		// This variant reads the selected eraser from PuckStatusManager for colour, position and
		// scale, while the sprite comes from the arguments, so the two must describe the same
		// eraser.
		cutInPlayingFlg = true;

		backObject.gameObject.SetActive(true);
		charaObject.gameObject.SetActive(true);
		backObject.color = GetCutInColor(GetCutInCharaData().colorNo).color;
		charaObject.Collection = characterSpriteCollection[_eraserGameTitle];

		// 色違いであれば"_df"を付け足し、そして消しゴムのもとの色を別の色にする 2015/01/18
		string differentColorCharacterName = string.Empty;	// 色違いのキャラクターかどうか
		// Any nonzero colour value selects the variant: the "_df" sprite and differentColorNo for
		// the band.
		if (PuckStatusManager.GetUseEraserColor() != 0) 
		{
			differentColorCharacterName = "_df";
			backObject.color = GetCutInColor(GetCutInCharaData().differentColorNo).color;
		}

		// SetSprite is called first with the other expression of the same title, then replaced at
		// once by the requested sprite. Only the second call decides what is shown.
		if (_no != 0) 
		{
			charaObject.SetSprite ("charaTex_" + _eraserGameTitle + "_" + 0);	// _no が 0 じゃなければ表情が二つあるから表情0
		} else 
		{
			charaObject.SetSprite ("charaTex_" + _eraserGameTitle + "_" + 1);	// _no が 0 であれば表情は一つしかないから表情1
		}
		// The sprite name is built as charaTex_<title>_<no>[_df]. For example, title 1, slot 3 and
		// variant on gives "charaTex_1_3_df", which must exist in that collection.
		charaObject.SetSprite ("charaTex_" + _eraserGameTitle + "_" + _no + differentColorCharacterName);

		charaObject.transform.localPosition = GetCutInCharaData().pos;
		charaObject.transform.localEulerAngles = GetCutInCharaData().rot;
		charaObject.scale = GetCutInCharaData().scale;

		// The band scales from the y = 0 left by Cutin_End up to full height.
		iTween.ScaleTo(backObject.gameObject, iTween.Hash("y", 1, "time", 0.3f)); // 背景の表示
		// Itween_Exit runs when this 0.8 s slide ends, so the exit sequence depends on this
		// callback and its name.
		iTween.MoveTo(charaObject.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 0.8f, "oncomplete", "Itween_Exit", "oncompletetarget", gameObject)); // 立ち絵の表示
		rayEffect.Play();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SKILL_CUTIN);
	}
	
	// プレイヤーのスキル用 2014/11/27 ほんとは5つ分の引数_no いらない
	public void PlayCutIn(int _playerNo)
	{
		cutInPlayingFlg = true;

		backObject.gameObject.SetActive(true);
		charaObject.gameObject.SetActive(true);
		backObject.color = GetCutInColor(GetCutInCharaData(PuckStatusManager.GetMultiUseEraserNo(_playerNo)).colorNo).color;

		// 色違いであれば"_df"を付け足し、そして消しゴムのもとの色を別の色にする 2015/01/18
		string differentColorCharacterName = string.Empty;	// 色違いのキャラクターかどうか
		if (PuckStatusManager.GetMultiUseEraserColor(_playerNo) != 0) 
		{
			differentColorCharacterName = "_df";
			backObject.color = GetCutInColor(GetCutInCharaData(PuckStatusManager.GetMultiUseEraserNo(_playerNo)).differentColorNo).color;
		}

		// Same split as the table index: eraser 25 gives slot 1 of title 4.
		int no = PuckStatusManager.GetMultiUseEraserNo(_playerNo)%6;
		int gameNo = PuckStatusManager.GetMultiUseEraserNo(_playerNo)/6;

		charaObject.Collection = characterSpriteCollection[gameNo];

		if (no != 0) {
			charaObject.SetSprite ("charaTex_" + gameNo + "_" + 0);	// _no が 0 じゃなければ表情が二つあるから表情0
		} else {
			charaObject.SetSprite ("charaTex_" + gameNo + "_" + 1);	// _no が 0 であれば表情は一つしかないから表情1
		}
		charaObject.SetSprite ("charaTex_" + gameNo + "_" + no + differentColorCharacterName);

		charaObject.transform.localPosition = GetCutInCharaData(PuckStatusManager.GetMultiUseEraserNo(_playerNo)).pos;
		charaObject.transform.localEulerAngles = GetCutInCharaData(PuckStatusManager.GetMultiUseEraserNo(_playerNo)).rot;
		charaObject.scale = GetCutInCharaData(PuckStatusManager.GetMultiUseEraserNo(_playerNo)).scale;

		iTween.ScaleTo(backObject.gameObject, iTween.Hash("y", 1, "time", 0.3f)); // 背景の表示
		iTween.MoveTo(charaObject.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 0.8f, "oncomplete", "Itween_Exit", "oncompletetarget", gameObject)); // 立ち絵の表示
		rayEffect.Play();
		
		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SKILL_CUTIN);
	}

	// エネミーのスキル用 2014/11/29 ほんとは5つ分の引数_no いらない
	public void PlayCutInEnemy(int _eraserGameTitle, int _no)
	{
		cutInPlayingFlg = true;		// フラグ変更 2015/01/13

		backObject.gameObject.SetActive(true);
		charaObject.gameObject.SetActive(true);
		// Needs _no to be below 6. A larger slot would land on the next title's row.
		backObject.color = GetCutInColor(GetCutInCharaData(_eraserGameTitle * 6 + _no).colorNo).color;
		charaObject.Collection = characterSpriteCollection[_eraserGameTitle];
		if (_no != 0) 
		{
			charaObject.SetSprite ("charaTex_" + _eraserGameTitle + "_" + 0);	// _no が 0 じゃなければ表情が二つあるから表情0
		} else 
		{
			charaObject.SetSprite ("charaTex_" + _eraserGameTitle + "_" + 1);	// _no が 0 であれば表情は一つしかないから表情1
		}
		charaObject.SetSprite ("charaTex_" + _eraserGameTitle + "_" + _no);

		Debug.Log ("_eraserGameTitle = " + _eraserGameTitle + " : _no = " + _no);
		Debug.Log ("EnemyEraserNo = " + (_eraserGameTitle * 6 + _no));

		charaObject.transform.localPosition = GetCutInCharaData(_eraserGameTitle * 6 + _no).pos;
		charaObject.transform.localEulerAngles = GetCutInCharaData(_eraserGameTitle * 6 + _no).rot;
		charaObject.scale = GetCutInCharaData(_eraserGameTitle * 6 + _no).scale;


		iTween.ScaleTo(backObject.gameObject, iTween.Hash("y", 1, "time", 0.3f)); // 背景の表示
		iTween.MoveTo(charaObject.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 0.8f, "oncomplete", "Itween_Exit", "oncompletetarget", gameObject)); // 立ち絵の表示
		rayEffect.Play();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SKILL_CUTIN);
	}

	// チャレンジスキル用 2015/09/25 ほんとは5つ分の引数_no いらない
	public void PlayCutInChallenge(int _eraserGameTitle, int _no, bool _otherColorFlg)
	{
		cutInPlayingFlg = true;

		backObject.gameObject.SetActive(true);
		charaObject.gameObject.SetActive(true);
		backObject.color = GetCutInColor(GetCutInCharaData(_eraserGameTitle * 6 + _no).colorNo).color;
		charaObject.Collection = characterSpriteCollection[_eraserGameTitle];

		// 色違いであれば"_df"を付け足し、そして消しゴムのもとの色を別の色にする 2015/01/18
		string differentColorCharacterName = string.Empty;	// 色違いのキャラクターかどうか
		if (_otherColorFlg)
		{
			differentColorCharacterName = "_df";
			backObject.color = GetCutInColor(GetCutInCharaData(_eraserGameTitle * 6 + _no).differentColorNo).color;
		}

		if (_no != 0) 
		{
			charaObject.SetSprite ("charaTex_" + _eraserGameTitle + "_" + 0);	// _no が 0 じゃなければ表情が二つあるから表情0
		} else 
		{
			charaObject.SetSprite ("charaTex_" + _eraserGameTitle + "_" + 1);	// _no が 0 であれば表情は一つしかないから表情1
		}
		charaObject.SetSprite ("charaTex_" + _eraserGameTitle + "_" + _no + differentColorCharacterName);

		charaObject.transform.localPosition = GetCutInCharaData(_eraserGameTitle * 6 + _no).pos;
		charaObject.transform.localEulerAngles = GetCutInCharaData(_eraserGameTitle * 6 + _no).rot;
		charaObject.scale = GetCutInCharaData(_eraserGameTitle * 6 + _no).scale;

		iTween.ScaleTo(backObject.gameObject, iTween.Hash("y", 1, "time", 0.3f)); // 背景の表示
		iTween.MoveTo(charaObject.gameObject, iTween.Hash("x", 0, "islocal", true, "time", 0.8f, "oncomplete", "Itween_Exit", "oncompletetarget", gameObject)); // 立ち絵の表示
		rayEffect.Play();

		SingletonCustom<AudioManager>.Instance.SePlay(AudioManager.SE_INDEX.SKILL_CUTIN);
	}

	// インターバあと消滅
	void Itween_Exit()
	{
		// The band waits 0.3 s, then shrinks over 0.8 s, so it finishes after the 0.5 s portrait
		// exit. Cutin_End is hooked to the band's tween because that one ends last.
		iTween.ScaleTo(backObject.gameObject, iTween.Hash("y", 0, "time", 0.8f, "delay", 0.3f, "oncomplete", "Cutin_End", "oncompletetarget", gameObject)); // 背景の退場
		iTween.MoveTo(charaObject.gameObject, iTween.Hash("x", -800, "islocal", true, "time", 0.5f)); // 立ち絵の退場
		// Stop lets the particles already emitted fade out.
		rayEffect.Stop();
	}

	/// <summary>
	/// Removes any leftover iTween components and puts the band back to y scale 0, so the next
	/// ScaleTo starts from a collapsed band.
	/// </summary>
	void Cutin_End()
	{
		// カットイン終了時の停止 2015/09/27 なんか１回カットインすると、次のカットインが変になるの直してみた
		if(backObject.gameObject.GetComponent<iTween>())
		{
			Destroy (backObject.gameObject.GetComponent<iTween>());
		}
		if(charaObject.gameObject.GetComponent<iTween>())
		{
			Destroy (charaObject.gameObject.GetComponent<iTween>());
		}
		// x and z are restored to 1, so any other scale set on the band is lost here.
		backObject.transform.localScale = new Vector3(1f,0f,1f);
		backObject.gameObject.SetActive(false);
		charaObject.gameObject.SetActive(false);

		cutInPlayingFlg = false;
	}

	// 外部参照用 2015/01/13
	public bool IsCutInPlaying()
	{
		return cutInPlayingFlg;
	}

	// カットインキャラクターデータを取得する 2015/01/13
	public static CUTIN_CHARA_DATA GetCutInCharaData(int _no = -1)
	{
		if (_no == -1) {
			_no = PuckStatusManager.GetUsePuckNo();
		}

		return cutInCharaData [_no];
	}

	// カットイン背景色の配列を調べて取得する 2015/01/14
	public static CUTIN_COLOR GetCutInColor(int _no)
	{
		// _no must be between 0 and 16. There is no bounds check.
		return cutInColor [_no];
	}
}
