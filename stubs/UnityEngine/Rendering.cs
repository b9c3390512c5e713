// Stands in for the Unity engine: renderers, text meshes, lights, skyboxes and particle systems.
// Nothing is drawn; each keeps the values the scripts give it.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mMaterial;
		public bool enabled { get; set; } = true;
		// As in Unity, reading material gives this renderer's own instance.
		public Material material { get { return mMaterial ?? (mMaterial = new Material { name = "material" }); } set { mMaterial = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public Material[] materials { get { return new[] { material }; } set { if (value != null && value.Length > 0) material = value[0]; } }
		public int sortingOrder { get; set; }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer
	{
		readonly System.Collections.Generic.Dictionary<int, float> mWeights = new System.Collections.Generic.Dictionary<int, float>();
		public void SetBlendShapeWeight(int index, float value) { mWeights[index] = value; }
		public float GetBlendShapeWeight(int index) { return mWeights.TryGetValue(index, out var v) ? v : 0f; }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public class TrailRenderer : Renderer { public float time { get; set; } = 5f; public float startWidth { get; set; } = 1f; public float endWidth { get; set; } }
	public class LineRenderer : Renderer
	{
		Vector3[] mPositions = new Vector3[2];
		public Color startColor { get; set; } = Color.white;
		public Color endColor { get; set; } = Color.white;
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetVertexCount(int count) { System.Array.Resize(ref mPositions, count); }
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= mPositions.Length) System.Array.Resize(ref mPositions, index + 1);
			mPositions[index] = position;
		}
		public Vector3 GetPosition(int index) { return mPositions[index]; }
		public void SetWidth(float start, float end) { }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public float characterSize { get; set; } = 1f;
		public int fontSize { get; set; }
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public float spotAngle { get; set; } = 30f;
	}
	public class Skybox : Behaviour { public Material material { get; set; } }

	// Plays nothing; isPlaying stays true for the system's duration plus start lifetime when not looping.
	public class ParticleSystem : Component
	{
		bool mPlaying;
		float mStopTime;
		public float emissionRate { get; set; } = 10f;
		public bool loop { get; set; } = true;
		public Color startColor { get; set; } = Color.white;
		public float startDelay { get; set; }
		public float startLifetime { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float duration { get; set; } = 5f;
		public bool playOnAwake { get; set; } = true;
		internal override void Alive() { if (playOnAwake) Play(false); }
		public bool isPlaying { get { return mPlaying && (loop || Time.time < mStopTime); } }
		public bool isStopped { get { return !isPlaying; } }
		public bool isPaused { get { return false; } }
		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			mPlaying = true;
			mStopTime = Time.time + startDelay + duration + startLifetime;
			if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(false);
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			mPlaying = false;
			if (withChildren) foreach (var p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Stop(false);
		}
		public void Pause() { }
		public void Clear() { }
		public void Emit(int count) { }
	}
}
