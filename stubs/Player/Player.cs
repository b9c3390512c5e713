// Stand-in for the Unity player: it loads the first scene (a GameObject holding Scene_Loading), builds the
// scene "Scene_Main" that Scene_Loading asks for (the game's root: a parent object with SceneManager below
// it, and AdManager with its FelloAd), runs frames and feeds a player's commands to the engine stand-in.
// These scene contents are the only names of the game that stubs/ holds.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
	// Where PlayerPrefs are kept between starts (the Player's working folder).
	public const string PREFS_FILE = "player.prefs";

	static int mLogRead;

	// Loads the first scene and runs its first frame.
	public static void Boot(string _prefsFile)
	{
		PlayerPrefs.FilePath = _prefsFile;
		Engine.Reset();
		Engine.LevelLoader = LoadLevel;
		Engine.ArrayLength = ArrayLength;
		mLogRead = 0;
		GameObject first = new GameObject("Scene_Loading");
		first.AddComponent<Scene_Loading>();
		Engine.Frame();
	}

	// The scene "Scene_Main": what Unity would load from the scene file.
	static void LoadLevel(string _name)
	{
		foreach (GameObject obj in Engine.Objects().ToList())
		{
			if (obj.transform.parent == null) UnityEngine.Object.Destroy(obj);
		}
		if (_name != "Scene_Main")
		{
			Debug.Log("LoadLevel: no scene " + _name);
			return;
		}
		GameObject ad = new GameObject("AdManager");
		ad.SetActive(false);
		ad.AddComponent<AdManager>();
		new GameObject("FelloAd").AddComponent<FelloAd>().transform.parent = ad.transform;
		GameObject root = new GameObject("Root");
		root.SetActive(false);
		GameObject scene = new GameObject("SceneManager");
		scene.transform.parent = root.transform;
		scene.AddComponent<SceneManager>();
		ad.SetActive(true);
		root.SetActive(true);
	}

	// The authored sizes of the prefabs' arrays where the stand-in's own rule does not meet them.
	static int ArrayLength(FieldInfo _field)
	{
		switch (_field.DeclaringType.Name + "." + _field.Name)
		{
		case "Scene_ChallengeSelect.mButtonAreaList":
			return Challenge_Data.CHALLENGE_SET_NUM;
		case "NextStageWarning.frameAnchor":
		case "NextStageWarning.frameEndPos":
		case "NextStageWarning.frameMovePos":
			return 2;
		case "Scene_PuckSelect.mPlayerButton":
		case "Scene_PuckSelect.mPlayerIcon":
		case "Scene_PuckSelect.mTurnIcon":
			return 4;
		case "ScrollObjAnchor.mPuckButton":
		case "ScrollObjAnchor.mPuckLockObj":
		case "ScrollObjAnchor.mDifferentColorButton":
		case "ScrollObjAnchor.mDifferentColorLock":
			return 54;
		}
		return 0;
	}

	// Runs one command line; returns false on quit.
	public static bool Command(string _line)
	{
		string[] w = _line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		switch (w[0])
		{
		case "quit":
			return false;
		case "wait":
			Engine.Run(w.Length > 1 ? F(w[1]) : 1.0f);
			break;
		case "tap":
			Tap(w[1], w.Length > 2 ? w[2] : null);
			Engine.Frame();
			break;
		case "key":
			Engine.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
			Engine.Frame();
			break;
		case "drag":
			Drag(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])));
			break;
		case "hit":
			GameObject target = Find(w[1]);
			GameObject other = Find(w[2]);
			if (target == null || other == null) Debug.Log("hit: no object " + (target == null ? w[1] : w[2]));
			else Engine.Collide(target, other);
			Engine.Frame();
			break;
		case "answer":
			DialogManager.Instance.Answer(w[1] == "yes");
			Engine.Frame();
			break;
		default:
			Debug.Log("unknown command: " + w[0] + " (tap, key, drag, hit, answer, wait, quit)");
			break;
		}
		return true;
	}

	static float F(string _s)
	{
		return float.Parse(_s, CultureInfo.InvariantCulture);
	}

	// A button press: a touch down and up in the middle of the screen, then the message goes to the
	// named active object, or to every active object that has it.
	public static void Tap(string _message, string _object)
	{
		Engine.TouchDown(0, new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2));
		Engine.Frame();
		Engine.TouchUp(0);
		if (_object != null)
		{
			GameObject obj = Find(_object);
			if (obj == null) Debug.Log("tap: no active object " + _object);
			else obj.SendMessage(_message);
			return;
		}
		const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		List<GameObject> targets = Engine.Objects().Where(o => o.activeInHierarchy
			&& o.GetComponents<MonoBehaviour>().Any(c => c != null && c.enabled && c.GetType().GetMethod(_message, FLAGS) != null)).ToList();
		if (targets.Count == 0) Debug.Log("tap: nothing active has " + _message);
		foreach (GameObject obj in targets) obj.SendMessage(_message);
	}

	// A one-finger drag in screen pixels over a third of a second.
	public static void Drag(Vector2 _from, Vector2 _to)
	{
		Engine.TouchDown(0, _from);
		Engine.Frame();
		for (int i = 1; i <= 20; i++)
		{
			Engine.TouchMove(0, _from + (_to - _from) * (i / 20.0f));
			Engine.Frame();
		}
		Engine.TouchUp(0);
		Engine.Frame();
	}

	// The active object of that name.
	public static GameObject Find(string _name)
	{
		return Engine.Objects().FirstOrDefault(o => o.activeInHierarchy && o.name == _name);
	}

	// The scenes that SceneManager holds and shows now.
	public static string Screen()
	{
		SceneManager manager = UnityEngine.Object.FindObjectOfType<SceneManager>();
		if (manager == null) return "(none)";
		List<string> shown = new List<string>();
		foreach (Transform child in manager.transform)
		{
			if (child.gameObject.activeSelf && child.name.StartsWith("Scene_")) shown.Add(child.name.Replace("(Clone)", ""));
		}
		string fade = manager.GetFadeFlg() ? " (fading)" : "";
		return (shown.Count == 0 ? "(none)" : string.Join(", ", shown)) + fade;
	}

	// What the game logged since the last call.
	public static List<string> NewLog()
	{
		List<string> lines = Engine.Log.Skip(mLogRead).ToList();
		mLogRead = Engine.Log.Count;
		return lines;
	}

	static void Main(string[] _args)
	{
		Engine.Echo = true;
		Boot(PREFS_FILE);
		Console.WriteLine("screen: " + Screen());
		NewLog();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			bool go;
			try
			{
				go = Command(line);
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + e.Message);
				go = true;
			}
			if (!go) break;
			NewLog();
			Console.WriteLine("screen: " + Screen());
		}
		PlayerPrefs.Save();
	}
}
