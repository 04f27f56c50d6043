// Stand-in for UnityEngine's audio: nothing is heard, each sound played is logged.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float time;
		public bool isPlaying;
		public bool playOnAwake = true;

		public void Play()
		{
			isPlaying = true;
			Engine.write("sound: " + (null == clip ? "(none)" : clip.name) + " from " + time.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture));
		}

		public void Stop() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.write("sound: " + clip.name); }
	}

	public static class Resources
	{
		/// <summary>Every asset is a blank placeholder of that name.</summary>
		public static Object Load(string path, System.Type type)
		{
			return typeof(AudioClip) == type ? new AudioClip(path) : (Object)new Texture2D(path);
		}
	}
}
