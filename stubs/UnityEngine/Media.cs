// A plain stand-in for the Unity engine (not the real engine): sound, which only keeps what was
// played, and legacy animation, which only keeps each state's time.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>The clips this source played, oldest first.</summary>
		public readonly List<AudioClip> played = new List<AudioClip>();
		/// <summary>The clips played through PlayClipAtPoint.</summary>
		public static readonly List<AudioClip> playedAtPoint = new List<AudioClip>();

		public void Play() {
			isPlaying = true;
			played.Add(clip);
		}

		public void Stop() {
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip) {
			played.Add(clip);
		}

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) {
			playedAtPoint.Add(clip);
		}
	}

	public class AnimationClip : Object {
		/// <summary>Seconds.</summary>
		public float length = 1;
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public class AnimationState {
		public string name;
		public AnimationClip clip;
		public float speed = 1;
		public float normalizedTime;
		public bool enabled;
	}

	public class Animation : Behaviour, IEnumerable {
		private readonly List<AnimationState> states = new List<AnimationState>();
		/// <summary>The default clip, that Play() plays.</summary>
		public AnimationClip clip;

		public AnimationState this[string name] {
			get { return states.Find(s => s.name == name); }
		}

		public void AddClip(AnimationClip clip, string newName) {
			states.Add(new AnimationState { name = newName, clip = clip });
		}

		public bool Play() {
			CrossFade(clip.name, 0, PlayMode.StopAll);
			return true;
		}

		/// <summary>Stops and rewinds every state.</summary>
		public void Stop() {
			foreach(AnimationState s in states) {
				s.enabled = false;
				s.normalizedTime = 0;
			}
		}

		/// <summary>Plays the named state from where its time stands; there is no blending, so the fade is not used.</summary>
		public void CrossFade(string animation, float fadeLength, PlayMode mode) {
			foreach(AnimationState s in states) {
				if(s.name == animation)
					s.enabled = true;
				else if(mode == PlayMode.StopAll)
					s.enabled = false;
			}
		}

		public IEnumerator GetEnumerator() {
			return states.GetEnumerator();
		}

		/// <summary>Advances the playing states; one that runs off either end stops and rewinds to 0.</summary>
		internal void Advance(float deltaTime) {
			foreach(AnimationState s in states) {
				if(!s.enabled)
					continue;
				s.normalizedTime += deltaTime * s.speed / s.clip.length;
				if(s.normalizedTime >= 1 || s.normalizedTime < 0) {
					s.enabled = false;
					s.normalizedTime = 0;
				}
			}
		}
	}
}
