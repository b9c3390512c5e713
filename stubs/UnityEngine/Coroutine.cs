// Stands in for the Unity engine: coroutines and their yield instructions (null, WaitForSeconds in
// scaled time, WaitForEndOfFrame, a nested IEnumerator, another Coroutine).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float mSeconds; public WaitForSeconds(float seconds) { mSeconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public class AsyncOperation : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour mOwner;
		internal readonly Stack<IEnumerator> mStack = new Stack<IEnumerator>();
		internal bool mDone, mEndOfFrame;
		internal float mResumeTime = -1f;
		internal Coroutine mWaitFor;
		internal int mFrame;
	}

	internal static class Coroutines
	{
		static readonly List<Coroutine> sAll = new List<Coroutine>();
		internal static Coroutine Current;

		internal static void Reset() { sAll.Clear(); Current = null; }

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			var co = new Coroutine { mOwner = owner, mFrame = Engine.FrameCount };
			co.mStack.Push(routine);
			sAll.Add(co);
			Step(co);
			return co;
		}

		internal static void StopAll(MonoBehaviour owner)
		{
			foreach (var co in sAll) if (co.mOwner == (object)owner) co.mDone = true;
		}

		// Resumes the coroutines due this frame (endOfFrame: those waiting for the end of the frame).
		internal static void Tick(bool endOfFrame)
		{
			foreach (var co in sAll.ToArray())
			{
				if (co.mDone || co.mEndOfFrame != endOfFrame) continue;
				if (!endOfFrame && co.mFrame >= Engine.FrameCount) continue;
				// a wait ends on the frame that reaches its time, less the float sum's drift (0.5 s: frame 30, 0.51 s: frame 31)
				if (co.mResumeTime >= 0f && Time.time + 1e-4f < co.mResumeTime) continue;
				if (co.mWaitFor != null && !co.mWaitFor.mDone) continue;
				Step(co);
			}
			sAll.RemoveAll(c => c.mDone);
		}

		static void Step(Coroutine co)
		{
			co.mEndOfFrame = false; co.mResumeTime = -1f; co.mWaitFor = null; co.mFrame = Engine.FrameCount;
			while (!co.mDone)
			{
				if (co.mOwner.mDestroyed || !co.mOwner.gameObject.activeInHierarchy) { co.mDone = true; return; }
				var top = co.mStack.Peek();
				bool more;
				var prev = Current;
				Current = co;
				try { more = top.MoveNext(); }
				catch (System.Exception e) { Engine.Exception(e, co.mOwner, "coroutine"); more = false; co.mDone = true; }
				finally { Current = prev; }
				if (co.mDone) return;
				if (!more)
				{
					co.mStack.Pop();
					if (co.mStack.Count == 0) { co.mDone = true; return; }
					continue;
				}
				var y = top.Current;
				if (y is IEnumerator nested) { co.mStack.Push(nested); continue; }
				if (y is WaitForSeconds w) co.mResumeTime = Time.time + w.mSeconds;
				else if (y is WaitForEndOfFrame) co.mEndOfFrame = true;
				else if (y is Coroutine other) co.mWaitFor = other;
				return;
			}
		}
	}
}
