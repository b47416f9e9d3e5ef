// Stand-in for the Unity engine's components: animation, audio, cameras, canvases and renderers.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class AnimationEvent {
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object {
		public float length = 1;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent (AnimationEvent evt) { events.Add(evt); }
	}

	public class AnimationState {
		public string name;
		public float speed = 1;
		public float time;
		internal AnimationClip clip;

		public override string ToString () { return name; }
	}

	public class Animation : Behaviour, IEnumerable {
		List<AnimationState> states = new List<AnimationState>();
		AnimationState playing;

		public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }

		public void AddClip (AnimationClip clip, string newName) { states.Add(new AnimationState { name = newName, clip = clip }); }
		public IEnumerator GetEnumerator () { return states.GetEnumerator(); }

		/// <summary>
		/// fadeLength is ignored, so the clip switches at once, whereas Unity blends over that
		/// time.
		/// </summary>
		public void CrossFade (string animation, float fadeLength) {
			if (playing == null || playing.name != animation) {
				playing = this[animation];
				playing.time = 0;
			}
		}

		/// <summary>
		/// This starts the clip at once through CrossFade; Unity instead queues it to start after
		/// the current clip ends.
		/// </summary>
		public void PlayQueued (string animation) { CrossFade(animation, 0); }
		public void Stop () { playing = null; }

		internal void Advance () {
			if (playing == null || !enabled) {
				return;
			}
			float before = playing.time, length = playing.clip.length;
			playing.time += Time.deltaTime * playing.speed;
			foreach (AnimationEvent e in playing.clip.events.ToArray()) {
				for (float at = (float)System.Math.Floor(before / length) * length + e.time; at <= playing.time; at += length) {
					if (at > before) {
						Host.Send(gameObject, e.functionName);
					}
				}
			}
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { return bools.ContainsKey(name) && bools[name]; }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public bool isPlaying { get; private set; } = true;

		public void Pause () { isPlaying = false; }
		public void UnPause () { isPlaying = true; }
	}

	public class AudioListener : Behaviour {
	}

	public class Camera : Behaviour {
		public float fieldOfView = 60;
	}

	public class Canvas : Behaviour {
	}

	public class Material : Object {
	}

	public class Renderer : Behaviour {
		public Material material;
	}

	public class MeshRenderer : Renderer {
	}

	public class Projector : Behaviour {
	}

	public class ParticleSystem : Component {
	}
}
