// Stands in for the Unity engine: assets. Resources.Load(name) gives a prefab (an object outside the
// scene, never updated) carrying the MonoBehaviour whose class has that name, its references filled
// with placeholders; a blank prefab where no class has the name. Materials, textures and sprites are
// blank; Texture2D encodes to small header-plus-zeros byte arrays (no image library).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> sCache = new Dictionary<string, Object>();
		static Dictionary<string, Type> sTypes;
		static int sAssemblies;

		internal static void Reset() { sCache.Clear(); }

		public static Object Load(string path)
		{
			if (sCache.TryGetValue(path, out var o)) return o;
			string name = path.Substring(path.LastIndexOf('/') + 1);
			var type = FindType(name);
			GameObject go;
			Engine.sBuildingPrefab = true;
			try
			{
				go = new GameObject(name, false) { mMade = 1 };
				if (type != null) go.AddComponent(type);
			}
			finally { Engine.sBuildingPrefab = false; }
			return sCache[path] = go;
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

		static Type FindType(string name)
		{
			int loaded = AppDomain.CurrentDomain.GetAssemblies().Length;
			if (sTypes == null || loaded != sAssemblies)
			{
				sAssemblies = loaded;
				sTypes = new Dictionary<string, Type>();
				foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					Type[] types;
					try { types = asm.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
					foreach (var t in types)
						if (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition && !sTypes.ContainsKey(t.Name)) sTypes[t.Name] = t;
				}
			}
			return sTypes.TryGetValue(name, out var type) ? type : null;
		}
	}

	public class Material : Object
	{
		public Material() { }
		public int renderQueue { get; set; } = 2000;
		public Color color { get; set; } = Color.white;
		public void SetMatrix(string key, Matrix4x4 value) { }
		public void SetVector(string key, Vector4 value) { }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; } = 4;
		public virtual int height { get; set; } = 4;
	}

	public enum TextureFormat { RGB24 = 3, ARGB32 = 5 }

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
		public byte[] EncodeToPNG() { return Blank(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }); }
		public byte[] EncodeToJPG() { return Blank(new byte[] { 0xFF, 0xD8, 0xFF, 0xE0 }); }
		static byte[] Blank(byte[] header) { var b = new byte[64]; header.CopyTo(b, 0); return b; }
	}

	public class Sprite : Object { }
}
