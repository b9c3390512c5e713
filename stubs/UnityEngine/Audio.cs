// Stands in for the Unity engine: audio. Nothing is heard; an AudioSource is "playing" while a looping
// clip plays, or until a non-looping clip's length (blank clips: 1 s) has passed.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; } = 1f;
	}

	public class AudioSource : Behaviour
	{
		float mEnd, mStart;
		bool mPlaying;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool isPlaying { get { return mPlaying && !mDestroyed && (loop || Time.time < mEnd); } }

		public void PlayDelayed(float delay)
		{
			if (clip == null) return;
			mPlaying = true;
			mStart = Time.time + delay;
			mEnd = mStart + clip.length / (pitch <= 0f ? 1f : pitch);
		}
		public void Stop() { mPlaying = false; }
	}
}
