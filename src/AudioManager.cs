/*
 * Plays named sound clips. At Start each inspector-configured Sound gets its own child GameObject
 * with an AudioSource, set up from that entry's clip, volume, pitch, loop and play-on-awake
 * values. PlaySound then finds a matching entry and plays it, and Start ends by requesting
 * "BackgroundMusic".
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
	AudioSource source;

	public string clipName;
	public AudioClip clip;

	[Range(0f, 1f)]
	public float volume;
	[Range(0f, 1f)]
	public float pitch;
	public bool loop;
	public bool playOnAwake;

	//======================================//

	public void SetSource(AudioSource _source)
	{
		// Play uses this stored source, so SetSource has to run first.
		source = _source;
		source.clip = clip;
		source.pitch = pitch;
		source.volume = volume;
		source.playOnAwake = playOnAwake;
		source.loop = loop;
	}

	public void Play()
	{
		source.Play();
	}
}


public class AudioManager : Singleton<AudioManager>
{
	#region Serializable Field

	[SerializeField]
	Sound[] sound;

	#endregion

	//======================================//

	#region Methods

	void Start()
	{
		for (int i = 0; i < sound.Length; i++)
		{
			GameObject _go = new GameObject("Sound_" + i + ": " + sound[i].clipName);
			_go.transform.SetParent(this.transform);

			sound[i].SetSource(_go.AddComponent<AudioSource>());
		}

		// Play Background Music
		PlaySound("BackgroundMusic");
	}

	public void PlaySound(string name)
	{
		for (int i = 0; i < sound.Length; i++)
		{
			// Names must match exactly. The first match wins, and a name with no match plays
			// nothing.
			if (sound[i].clipName == name)
			{
				sound[i].Play();
				return;
			}
		}
	}

	#endregion
}
