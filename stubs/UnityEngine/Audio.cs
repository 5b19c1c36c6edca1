// Unity engine stand-in: audio holders. Nothing is heard; a source keeps its clip, volume, loop flag
// and whether it plays.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		internal AudioClip(string path) { name = path; }
	}

	public sealed class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}
}
