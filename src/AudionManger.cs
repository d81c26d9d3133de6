using UnityEngine;

/// <summary>
/// Plays sounds and music by clip name from Resources. Kept across scenes.
/// </summary>
public class AudionManger : MonoBehaviour
{
		private static AudionManger _inter;
		private AudioSource musicSource;
		private AudioSource soundSource;

		public static AudionManger inter {
				get {
						if (_inter == null) {
								GameObject go = new GameObject ("AudionManger");
								_inter = go.AddComponent<AudionManger> ();
								DontDestroyOnLoad (go);
						}
						return _inter;
				}
		}

		void Awake ()
		{
				musicSource = gameObject.AddComponent<AudioSource> ();
				musicSource.loop = true;
				soundSource = gameObject.AddComponent<AudioSource> ();
		}

		public void Play (string name)
		{
				Play (name, false);
		}

		/// <summary>
		/// Music loops in place of the music playing; a sound plays once.
		/// </summary>
		public void Play (string name, bool isMusic)
		{
				AudioSource source = isMusic ? musicSource : soundSource;
				source.clip = Resources.Load (name, typeof(AudioClip)) as AudioClip;
				source.Play ();
		}

		public void StopMusice ()
		{
				musicSource.Stop ();
		}
}
