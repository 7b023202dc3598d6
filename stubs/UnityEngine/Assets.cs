// Stand-in for the Unity engine's textures, animator, light and audio: they keep what was set on
// them for a host to read; nothing is drawn, animated, lit or heard.
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture : Object {
	}

	public enum TextureFormat { ARGB32 }

	public class Texture2D : Texture {
		public int width;
		public int height;
		Color[] pixels;

		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixels (Color[] colors) {
			pixels = (Color[])colors.Clone();
		}

		public Color[] GetPixels () {
			return (Color[])pixels.Clone();
		}

		public void Apply () {
		}
	}

	public class RuntimeAnimatorController : Object {
	}

	public class Animator : Behaviour {
		public RuntimeAnimatorController runtimeAnimatorController;
		public List<string> triggers = new List<string>();

		public void SetTrigger (string name) {
			triggers.Add(name);
		}
	}

	public class Light : Behaviour {
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot (AudioClip clip) {
			played.Add(clip);
		}
	}
}
