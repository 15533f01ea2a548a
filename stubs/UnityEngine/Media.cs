// A stand-in for the Unity engine (no registry serves Unity): what is seen and heard. Nothing is
// drawn or played; the components keep what they are told, for the host to show as text.
using System.Collections.Generic;

namespace UnityEngine {
	public class Sprite : Object {
	}

	public class Material {
		public Color color = new Color(1f, 1f, 1f);
	}

	public class Renderer : Component {
		public Material material = new Material();
		public Bounds bounds;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Camera : Component {
		public Color backgroundColor;
	}

	/// <summary>
	/// Keeps the parameters set on it; a trigger reads as a bool.
	/// </summary>
	public class Animator : Component {
		private Dictionary<string, object> parameters = new Dictionary<string, object>();

		public void SetFloat(string name, float value) {
			parameters[name] = value;
		}

		public void SetBool(string name, bool value) {
			parameters[name] = value;
		}

		public void SetInteger(string name, int value) {
			parameters[name] = value;
		}

		public void SetTrigger(string name) {
			parameters[name] = true;
		}

		public float GetFloat(string name) {
			return parameters.TryGetValue(name, out object value) ? (float)value : 0f;
		}

		public bool GetBool(string name) {
			return parameters.TryGetValue(name, out object value) && (bool)value;
		}

		public int GetInteger(string name) {
			return parameters.TryGetValue(name, out object value) ? (int)value : 0;
		}

		internal override Component CopyTo(GameObject owner) {
			Animator copy = (Animator)base.CopyTo(owner);
			copy.parameters = new Dictionary<string, object>(parameters);
			return copy;
		}
	}

	public class AudioClip : Object {
		public float length { get; }

		public AudioClip(float length) {
			this.length = length;
		}
	}

	/// <summary>
	/// Plays its clip from Time.time on: isPlaying until the clip's length has passed, unless it
	/// loops.
	/// </summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		private float startTime;
		private bool playing;

		public bool isPlaying { get { return playing && (loop || Time.time < startTime + clip.length); } }

		public void Play() {
			playing = clip != null;
			startTime = Time.time;
		}
	}
}
