// Stand-in for UnityEngine (Unity 4): AudioSource, AudioClip. Nothing is heard: a source keeps its settings and
// whether it plays, and logs what it plays and stops. Not Unity's code; written from the game's calls.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		double endAt;

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;

		// A clip that does not loop plays for its length (in real time, as sound ignores timeScale).
		public bool isPlaying { get { return playing && (loop || Engine.realtime <= endAt); } }

		string ClipName { get { return clip == null ? "(no clip)" : clip.name; } }

		public void Play() { PlayDelayed(0f); }

		public void PlayDelayed(float delay)
		{
			playing = true;
			endAt = Engine.realtime + delay + (clip == null ? 0f : clip.length);
			Engine.Write("Play " + ClipName);
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }

		public void PlayOneShot(AudioClip clip, float volumeScale) { Engine.Write("PlayOneShot " + (clip == null ? "(no clip)" : clip.name)); }

		public void Stop()
		{
			if (!isPlaying) { playing = false; return; }
			playing = false;
			Engine.Write("Stop " + ClipName);
		}
	}
}
