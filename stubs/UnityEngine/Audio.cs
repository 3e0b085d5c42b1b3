// Stand-in for Unity's audio (UnityEngine): a source keeps its clip, loop, playing or paused state and
// time; nothing is heard.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		bool playing, paused;

		public AudioClip clip;

		public bool loop;

		public float spatialBlend;

		/// <summary>Seconds played; the engine moves it on.</summary>
		public float time;

		public bool isPlaying => playing && !paused;

		/// <summary>Plays the clip from its start.</summary>
		public void Play()
		{
			playing = true;
			paused = false;
			time = 0f;
		}

		public void Pause() => paused = true;

		public void UnPause() => paused = false;

		public void Stop()
		{
			playing = false;
			time = 0f;
		}

		public void PlayOneShot(AudioClip clip) => Debug.Log("PlayOneShot " + clip.name);
	}
}
