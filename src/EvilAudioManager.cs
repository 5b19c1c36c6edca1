using UnityEngine;
using System.Collections.Generic;

public class EvilAudioManager
{
	public static EvilAudioManager Self { get { throw new System.NotImplementedException(); } }
	public void PlayMusic(string musicName) { throw new System.NotImplementedException(); }
	public void StopMusic() { throw new System.NotImplementedException(); }
	public void SetMusicVolume(float volume) { throw new System.NotImplementedException(); }
	public void SetMaxMusicVolume(float volume) { throw new System.NotImplementedException(); }
	public void SetSFXGroupVolume(string group, float volume) { throw new System.NotImplementedException(); }
	public void SetMaxSFXsVolume(float volume) { throw new System.NotImplementedException(); }
}
