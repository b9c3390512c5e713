// Stands in for the Unity engine: MonoBehaviour (life-cycle flags, coroutines).
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken, mStarted, mOnEnabled, mListed;

		/// <summary>
		/// Unlike Unity, an inactive object ends the coroutine unrun, logging no error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var m = Life.Find(GetType(), methodName, value == null ? 0 : 1);
			if (m == null) { Engine.AddLog("Coroutine '" + methodName + "' couldn't be started"); return null; }
			var r = m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
			var co = r == null ? null : Coroutines.Start(this, r);
			return co;
		}
	}
}
