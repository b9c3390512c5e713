// Stands in for the Unity engine: MonoBehaviour (life-cycle flags, coroutines, Invoke).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mStarted, mOnEnabled, mListed;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Life.Find(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Engine.AddLog("Coroutine '" + methodName + "' couldn't be started"); return null; }
			var r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
			var co = r == null ? null : Coroutines.Start(this, r);
			if (co != null) co.mMethod = methodName;
			return co;
		}
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, methodName); }
		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, routine); }
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.mDone = true; }
		public void StopAllCoroutines() { Coroutines.StopAll(this); }

		public void Invoke(string methodName, float time) { StartCoroutine(Later(methodName, time, -1f)); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { StartCoroutine(Later(methodName, time, repeatRate)); }
		public void CancelInvoke() { Coroutines.Stop(this, "#invoke"); }
		public void CancelInvoke(string methodName) { Coroutines.Stop(this, "#invoke" + methodName); }
		IEnumerator Later(string methodName, float time, float repeat)
		{
			Coroutines.Current.mMethod = "#invoke" + methodName;
			yield return new WaitForSeconds(time);
			do { Life.Call(this, methodName); if (repeat >= 0f) yield return new WaitForSeconds(repeat); } while (repeat >= 0f);
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
