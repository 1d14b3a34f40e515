// Stand-in for the Unity engine (not Unity's code): silent audio. A clip is a name and a length;
// a source plays it for that long (or forever when looping) as frames pass.
namespace UnityEngine {
	public enum AudioRolloffMode {
		Logarithmic,
		Linear
	}

	public sealed class AudioClip : Object {
		public readonly float length;

		/// <summary>Host side: a silent placeholder clip.</summary>
		public AudioClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}

	public sealed class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public AudioRolloffMode rolloffMode;
		public float time;
		bool playing;

		public bool isPlaying {
			get { return playing && enabled && clip != null; }
		}

		/// <summary>Plays from time, which Stop and the clip's end set back to 0.</summary>
		public void Play() {
			playing = clip != null;
		}

		public void Stop() {
			playing = false;
			time = 0;
		}

		internal void Advance(float dt) {
			if (!isPlaying) {
				return;
			}
			time += dt * pitch;
			if (time >= clip.length) {
				if (loop && clip.length > 0) {
					time %= clip.length;
				} else {
					Stop();
				}
			}
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
			GameObject go = new GameObject("One shot audio");
			go.transform.position = position;
			AudioSource source = go.AddComponent<AudioSource>();
			source.clip = clip;
			source.volume = volume;
			source.Play();
			Object.Destroy(go, clip.length);
		}
	}
}
