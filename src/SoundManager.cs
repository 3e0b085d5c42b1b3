/*
 * Plays looping music and sound effects through two AudioSources added to this object in Start,
 * which also sets Instance. A global on/off switch is stored in PlayerPrefs under "sound_luc" and
 * combined with a local pause flag for each source. Before Start runs, Instance is null, so
 * setting SoundState then only saves the preference.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	private AudioSource _audioMusic;

	private AudioSource _audioSound;

	private bool _pauseSound;

	private bool _pauseMusic;

	public static bool SoundState
	{
		get
		{
			// A missing key counts as on.
			return PlayerPrefs.GetInt("sound_luc", 1) == 1;
		}
		set
		{
			PlayerPrefs.SetInt("sound_luc", (!value) ? 0 : 1);
			PlayerPrefs.Save();
			if (SoundManager.Instance != null)
			{
				SoundManager.Instance.PauseSound = !value;
				SoundManager.Instance.PauseMusic = !value;
			}
		}
	}

	public bool PauseSound
	{
		get
		{
			// Reports paused if either the local flag or the global switch is off, although the
			// setter stores only the local flag.
			return this._pauseSound || !SoundManager.SoundState;
		}
		set
		{
			this._pauseSound = value;
			if (this._pauseSound)
			{
				this._audioSound.Pause();
			}
			else
			{
				this._audioSound.UnPause();
			}
		}
	}

	public bool PauseMusic
	{
		get
		{
			return this._pauseMusic || !SoundManager.SoundState;
		}
		set
		{
			this._pauseMusic = value;
			if (this._pauseMusic)
			{
				this._audioMusic.Pause();
			}
			else if (this._audioMusic.time <= 2f)
			{
				this._audioMusic.Play();
			}
			else
			{
				this._audioMusic.UnPause();
			}
		}
	}

	public void PlaySound(AudioClip audioClip, bool loop = false)
	{
		if (audioClip == null || this._pauseSound || !SoundManager.SoundState)
		{
			return;
		}
		if (loop)
		{
			this._audioSound.loop = true;
			this._audioSound.clip = audioClip;
			this._audioSound.Play();
		}
		else
		{
			// PlayOneShot lets effects overlap and leaves the source's clip and loop setting
			// alone. A looping clip instead takes over the shared source, where StopSound can stop
			// it.
			this._audioSound.PlayOneShot(audioClip);
		}
	}

	public void StopSound()
	{
		this._audioSound.Stop();
	}

	public void PlayMusic(AudioClip audioClip)
	{
		// The clip is assigned even while paused, so a later unpause through PauseMusic can start
		// it.
		this._audioMusic.clip = audioClip;
		this._audioMusic.loop = true;
		if (this._pauseMusic || !SoundManager.SoundState)
		{
			return;
		}
		this._audioMusic.Play();
	}

	public void StopMusic()
	{
		this._audioMusic.Stop();
	}

	private void Start()
	{
		base.gameObject.AddComponent<AudioListener>();
		this._audioMusic = base.gameObject.AddComponent<AudioSource>();
		this._audioMusic.loop = true;
		// A spatialBlend of 0 makes both sources play as 2D sound, unaffected by the listener's
		// position.
		this._audioMusic.spatialBlend = 0f;
		this._audioSound = base.gameObject.AddComponent<AudioSource>();
		this._audioSound.spatialBlend = 0f;
		SoundManager.Instance = this;
	}
}
