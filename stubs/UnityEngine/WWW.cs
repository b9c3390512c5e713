// Stands in for the Unity engine: WWW (only URL escaping is used) and the Android Java bridge
// (no Java here: every call logs itself and returns a default value;
// a float reads 1, as a display of density 1).
using System;
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }
		public static string EscapeURL(string s, Encoding e) { return System.Web.HttpUtility.UrlEncode(s, e); }
	}

	public class AndroidJavaObject
	{
		protected readonly string mClass;
		public AndroidJavaObject(string className, params object[] args) { mClass = className; }
		public void Call(string method, params object[] args) { Engine.AddLog("AndroidJava " + mClass + "." + method); }
		public T Call<T>(string method, params object[] args) { Call(method, args); return Default<T>(); }
		public T Get<T>(string field) { return Default<T>(); }
		public T GetStatic<T>(string field) { return Default<T>(); }
		static T Default<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject("object");
			if (typeof(T) == typeof(string)) return (T)(object)"";
			if (typeof(T) == typeof(float)) return (T)(object)1f;   // e.g. a display density of 1
			return default;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
