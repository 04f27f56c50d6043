using UnityEngine;

/// <summary>
/// Plays the sound named by mySndFire, from Resources, as soon as it is set.
/// </summary>
public class ZTUPlaySnd : MonoBehaviour
{
	private AudioSource source;
	private string sndFire;

	/// <summary>
	/// Public so that a caller can ready it at once; running it again is harmless.
	/// </summary>
	public void Awake()
	{
		source = (AudioSource)GetComponent(typeof(AudioSource));
		if (!source) source = gameObject.AddComponent<AudioSource>();
	}

	public string mySndFire
	{
		get { return sndFire; }
		set
		{
			sndFire = value;
			if (null == value) return;
			source.clip = (AudioClip)Resources.Load(value, typeof(AudioClip));
			source.Play();
		}
	}
}
