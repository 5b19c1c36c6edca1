using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Music by name (Resources "Music/<name>") on one looping AudioSource, and sound-effect group
/// volumes; each volume is held under its ceiling.
/// </summary>
public class EvilAudioManager : MonoBehaviour
{
	private static EvilAudioManager self;
	public static EvilAudioManager Self { get { return self; } }
	private AudioSource music;
	private float musicVolume = 1f, maxMusicVolume = 1f, maxSFXsVolume = 1f;
	private Dictionary<string, float> sfxGroups = new Dictionary<string, float>();

	void Awake()
	{
		self = this;
		music = gameObject.AddComponent<AudioSource>();
		music.loop = true;
	}

	/// <summary>
	/// The track already playing goes on without restarting.
	/// </summary>
	public void PlayMusic(string musicName)
	{
		string path = "Music/" + musicName;
		if(music.isPlaying && music.clip != null && music.clip.name == path)
			return;
		music.clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
		music.volume = Mathf.Min(musicVolume, maxMusicVolume);
		music.Play();
	}

	public void StopMusic()
	{
		music.Stop();
	}

	public void SetMusicVolume(float volume)
	{
		musicVolume = volume;
		music.volume = Mathf.Min(musicVolume, maxMusicVolume);
	}

	public void SetMaxMusicVolume(float volume)
	{
		maxMusicVolume = volume;
		music.volume = Mathf.Min(musicVolume, maxMusicVolume);
	}

	public void SetSFXGroupVolume(string group, float volume)
	{
		sfxGroups[group] = Mathf.Min(volume, maxSFXsVolume);
	}

	public void SetMaxSFXsVolume(float volume)
	{
		maxSFXsVolume = volume;
		foreach(string group in new List<string>(sfxGroups.Keys))
			sfxGroups[group] = Mathf.Min(sfxGroups[group], volume);
	}
}
