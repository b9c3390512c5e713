// Stands in for iTween (the tweening library), as this project's copy has it: Hash also takes
// iTween.PARAM_LIST keys. A small replacement: each call adds an iTween component to the target that
// waits out "delay", then runs over "time" (Time.deltaTime) with the named ease and loop type.
// Keys are case-insensitive. Move/Scale/Rotate/Shake write only the axes they were given, so tweens
// on different axes run side by side; a tween of the same kind on the same object that starts later
// ends the running one. Callbacks ("onupdate", "oncomplete") go by SendMessage to their target
// (default: the tweened object); a missing receiver is ignored.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unlike iTween, this offers only the ease and loop types listed here, reads no "speed",
/// "ignoretimescale" or "includechildren" key, and always colours every child in ColorTo.
/// </summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutCubic, easeInQuart, easeOutQuart, easeOutExpo,
		easeInOutSine, easeInBack, easeOutBack, easeInOutBack, easeOutBounce, easeInOutBounce, easeOutElastic }
	/// <summary>
	/// iTween's LoopType also has loop, which starts each pass over from the beginning; here only
	/// none and pingPong exist.
	/// </summary>
	public enum LoopType { none, pingPong }
	public enum PARAM_LIST { AMOUNT, CALL_END_METHOD, CALL_UPDATE_METHOD, COLOR, DELAY, EASE_TYPE, FROM, LOOP_TYPE, POSITION, TIME, TO, X, Y, Z }
	static readonly string[] sParamKeys = { "amount", "oncomplete", "onupdate", "color", "delay", "easetype", "from", "looptype",
		"position", "time", "to", "x", "y", "z" };

	enum Kind { Move, Scale, Rotate, RotateAdd, ShakePosition, ShakeRotation, Color, Value }

	/// <summary>
	/// iTween shakes with UnityEngine.Random; this fixed seed gives the same offsets in every run
	/// of the program, as long as the shakes happen in the same order.
	/// </summary>
	static readonly System.Random sShake = new System.Random(1);

	Kind mKind;
	Hashtable mArgs;
	float mTime, mDelay, mWait, mRun;
	EaseType mEase;
	LoopType mLoop;
	bool mLocal, mRunning, mBack;
	bool[] mAxis = new bool[3];
	Vector4 mFrom, mTo;             // vector tweens use xyz, colours and values all four
	Vector3 mBase;                  // a shake's rest position or rotation
	Type mValueType;
	List<Component> mPaint;         // what a ColorTo colours
	List<Color> mPaintFrom;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable();
		// An odd last argument is dropped without a word, unlike iTween, whose Hash logs an error
		// for an odd count and returns null.
		for (int i = 0; i + 1 < args.Length; i += 2)
			h[args[i] is PARAM_LIST p ? sParamKeys[(int)p] : args[i].ToString().ToLowerInvariant()] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, false); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, true); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, false); }
	public static void ScaleFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, true); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, false); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateAdd, false); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakePosition, false); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, args, Kind.ShakeRotation, false); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Color, false); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, false); }

	public static void Stop(GameObject target)
	{
		foreach (iTween t in target.GetComponents<iTween>()) t.End();
	}

	static void Launch(GameObject target, Hashtable args, Kind kind, bool from)
	{
		iTween t = target.AddComponent<iTween>();
		t.mKind = kind;
		t.mArgs = args;
		// The length comes from "time" alone, unlike iTween, where "speed" can set it instead.
		t.mTime = args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
		t.mWait = t.mDelay = args.Contains("delay") ? Convert.ToSingle(args["delay"]) : 0f;
		t.mEase = args.Contains("easetype") ? (EaseType)args["easetype"] : EaseType.easeOutExpo;
		t.mLoop = args.Contains("looptype") ? (LoopType)args["looptype"] : LoopType.none;
		t.mLocal = args.Contains("islocal") && (bool)args["islocal"];
		if (kind == Kind.Scale || kind == Kind.RotateAdd || kind == Kind.ShakeRotation) t.mLocal = true;
		if (kind == Kind.Move || kind == Kind.Scale || kind == Kind.Rotate)
		{
			// The given axes of "position"/"rotation"/"scale" or "x"/"y"/"z"; a From call jumps there now
			// and goes back to where the object was.
			Vector3 now = t.Read();
			Vector3 to = t.Given(now, kind == Kind.Move ? "position" : kind == Kind.Scale ? "scale" : "rotation");
			if (from)
			{
				t.Write(to);
				to = now;
			}
			t.mTo = to;
		}
	}

	// The axes the arguments name, over `now`; marks them in mAxis.
	Vector3 Given(Vector3 now, string whole)
	{
		if (mArgs.Contains(whole) || mArgs.Contains("amount"))
		{
			mAxis[0] = mAxis[1] = mAxis[2] = true;
			return (Vector3)mArgs[mArgs.Contains(whole) ? whole : "amount"];
		}
		string[] keys = { "x", "y", "z" };
		for (int i = 0; i < 3; i++)
			if (mArgs.Contains(keys[i]))
			{
				mAxis[i] = true;
				now[i] = Convert.ToSingle(mArgs[keys[i]]);
			}
		return now;
	}

	Vector3 Read()
	{
		switch (mKind)
		{
			case Kind.Move: case Kind.ShakePosition: return mLocal ? transform.localPosition : transform.position;
			case Kind.Scale: return transform.localScale;
			default: return mLocal ? transform.localEulerAngles : transform.eulerAngles;
		}
	}

	void Write(Vector3 v)
	{
		if (mKind == Kind.Move || mKind == Kind.ShakePosition || mKind == Kind.Scale)
		{
			// Only the tween's own axes change.
			Vector3 now = Read();
			for (int i = 0; i < 3; i++) if (mAxis[i]) now[i] = v[i];
			v = now;
		}
		switch (mKind)
		{
			case Kind.Move: case Kind.ShakePosition: if (mLocal) transform.localPosition = v; else transform.position = v; break;
			case Kind.Scale: transform.localScale = v; break;
			default: if (mLocal) transform.localEulerAngles = v; else transform.eulerAngles = v; break;
		}
	}

	// After the delay: take the start values (and end a running tween of the same kind here).
	void Begin()
	{
		if (mKind != Kind.Value)
			foreach (iTween t in GetComponents<iTween>())
				if (t != this && t.mRunning && t.mKind == mKind) t.End();
		mRunning = true;
		switch (mKind)
		{
			case Kind.Move: case Kind.Scale:
				mFrom = Read();
				break;
			case Kind.Rotate:
				// Each axis turns the short way round.
				mFrom = Read();
				for (int i = 0; i < 3; i++) mTo[i] = mFrom[i] + (mAxis[i] ? Mathf.DeltaAngle(mFrom[i], mTo[i]) : 0f);
				break;
			case Kind.RotateAdd:
				mFrom = Read();
				mTo = (Vector3)mFrom + Given(Vector3.zero, "amount");
				mAxis[0] = mAxis[1] = mAxis[2] = true;
				break;
			case Kind.ShakePosition: case Kind.ShakeRotation:
				mBase = Read();
				mTo = Given(Vector3.zero, "amount");
				break;
			case Kind.Color:
				Color to = mArgs.Contains("color") ? (Color)mArgs["color"] : Color.white;
				mPaint = new List<Component>();
				mPaintFrom = new List<Color>();
				foreach (Component c in GetComponentsInChildren<Component>())
					if (c is tk2dBaseSprite || c is TextMesh || c is SpriteRenderer || c is Renderer && c.GetComponent<tk2dBaseSprite>() == null
						&& c.GetComponent<TextMesh>() == null && c.GetComponent<SpriteRenderer>() == null)
					{
						mPaint.Add(c);
						mPaintFrom.Add(GetPaint(c));
					}
				mTo = to;
				break;
			case Kind.Value:
				mValueType = mArgs["from"].GetType();
				mFrom = ToVector(mArgs["from"]);
				mTo = ToVector(mArgs["to"]);
				break;
		}
	}

	static Vector4 ToVector(object o)
	{
		if (o is Vector3 v3) return v3;
		if (o is Vector2 v2) return new Vector4(v2.x, v2.y, 0, 0);
		if (o is Color c) return new Vector4(c.r, c.g, c.b, c.a);
		return new Vector4(Convert.ToSingle(o), 0, 0, 0);
	}

	object FromVector(Vector4 v)
	{
		if (mValueType == typeof(Vector3)) return (Vector3)v;
		if (mValueType == typeof(Vector2)) return new Vector2(v.x, v.y);
		if (mValueType == typeof(Color)) return new Color(v.x, v.y, v.z, v.w);
		return v.x;
	}

	static Color GetPaint(Component c)
	{
		if (c is tk2dBaseSprite s) return s.color;
		if (c is TextMesh m) return m.color;
		if (c is SpriteRenderer r) return r.color;
		return ((Renderer)c).material.color;
	}

	static void SetPaint(Component c, Color col)
	{
		if (c is tk2dBaseSprite s) s.color = col;
		else if (c is TextMesh m) m.color = col;
		else if (c is SpriteRenderer r) r.color = col;
		else ((Renderer)c).material.color = col;
	}

	void Update()
	{
		if (mWait > 0f)
		{
			mWait -= Time.deltaTime;
			if (mWait > 0f) return;
		}
		if (!mRunning) Begin();
		mRun += Time.deltaTime;
		bool done = mRun >= mTime - 0.0001f;
		float p = done ? 1f : mRun / mTime;
		Apply(mBack ? 1f - p : p, p);
		if (!done) return;
		if (mLoop == LoopType.none)
		{
			End();
			Call("oncomplete", "oncompletetarget", mArgs["oncompleteparams"]);
			return;
		}
		// A loop waits out the delay again before each pass.
		mRun = 0f;
		mWait = mDelay;
		if (mLoop == LoopType.pingPong) mBack = !mBack;
		Call("oncomplete", "oncompletetarget", mArgs["oncompleteparams"]);
	}

	// `p` is the place along from..to, `run` the share of this pass that has gone (for shakes).
	void Apply(float p, float run)
	{
		float e = Ease(mEase, p);
		Vector4 v = mFrom + (mTo - mFrom) * e;
		switch (mKind)
		{
			case Kind.ShakePosition: case Kind.ShakeRotation:
				Vector3 s = mBase;
				if (run < 1f)
					for (int i = 0; i < 3; i++) s[i] += mTo[i] * (float)(sShake.NextDouble() * 2.0 - 1.0) * (1f - run);
				Write(s);
				break;
			case Kind.Color:
				for (int i = 0; i < mPaint.Count; i++)
					if (mPaint[i] != null) SetPaint(mPaint[i], Color.Lerp(mPaintFrom[i], (Color)mTo, e));
				break;
			case Kind.Value:
				Call("onupdate", "onupdatetarget", FromVector(v));
				return;
			default:
				Write(v);
				break;
		}
		Call("onupdate", "onupdatetarget", mArgs["onupdateparams"]);
	}

	void Call(string key, string targetKey, object arg)
	{
		if (!mArgs.Contains(key)) return;
		GameObject target = mArgs.Contains(targetKey) ? (GameObject)mArgs[targetKey] : gameObject;
		if (target != null) target.SendMessage((string)mArgs[key], arg, SendMessageOptions.DontRequireReceiver);
	}

	void End()
	{
		mRunning = false;
		enabled = false;
		Destroy(this);
	}

	static float Ease(EaseType type, float t)
	{
		const float s = 1.70158f;
		switch (type)
		{
			case EaseType.easeInQuad: return t * t;
			case EaseType.easeOutQuad: return t * (2f - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case EaseType.easeOutCubic: return 1f - (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeInQuart: return t * t * t * t;
			case EaseType.easeOutQuart: return 1f - (1f - t) * (1f - t) * (1f - t) * (1f - t);
			case EaseType.easeOutExpo: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			case EaseType.easeInOutSine: return 0.5f - 0.5f * Mathf.Cos(Mathf.PI * t);
			case EaseType.easeInBack: return t * t * ((s + 1f) * t - s);
			case EaseType.easeOutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
			case EaseType.easeInOutBack:
				const float s2 = s * 1.525f;
				return t < 0.5f ? 2f * t * t * ((s2 + 1f) * 2f * t - s2)
					: 0.5f * ((2f * t - 2f) * (2f * t - 2f) * ((s2 + 1f) * (2f * t - 2f) + s2) + 2f);
			case EaseType.easeOutBounce: return Bounce(t);
			case EaseType.easeInOutBounce: return t < 0.5f ? 0.5f - 0.5f * Bounce(1f - 2f * t) : 0.5f + 0.5f * Bounce(2f * t - 1f);
			case EaseType.easeOutElastic:
				return t <= 0f || t >= 1f ? t : Mathf.Pow(2f, -10f * t) * Mathf.Sin((t - 0.075f) * (2f * Mathf.PI) / 0.3f) + 1f;
			default: return t;
		}
	}

	static float Bounce(float t)
	{
		if (t < 1f / 2.75f) return 7.5625f * t * t;
		if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
		if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
		t -= 2.625f / 2.75f;
		return 7.5625f * t * t + 0.984375f;
	}
}
