// Stands in for the Unity engine: renderers, text meshes, lights, skyboxes and particle systems.
// Nothing is drawn; each keeps the values that the scripts read back.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material mMaterial;
		// As in Unity, reading material gives this renderer's own instance.
		public Material material { get { return mMaterial ?? (mMaterial = new Material { name = "material" }); } set { mMaterial = value; } }
	}
	public class SkinnedMeshRenderer : Renderer
	{
		public void SetBlendShapeWeight(int index, float value) { }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}
	public class TrailRenderer : Renderer { public float time { get; set; } = 5f; }
	public class LineRenderer : Renderer
	{
		public void SetColors(Color start, Color end) { }
		public void SetPosition(int index, Vector3 position) { }
	}

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public float characterSize { get; set; } = 1f;
	}

	public class Light : Behaviour
	{
	}
	public class Skybox : Behaviour { }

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
		public float duration { get; } = 5f;
		public bool playOnAwake { get; } = true;
		internal override void Alive() { if (playOnAwake) Play(false); }
		public bool isPlaying { get { return mPlaying && (loop || Time.time < mStopTime); } }
		public bool isStopped { get { return !isPlaying; } }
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
	}
}
