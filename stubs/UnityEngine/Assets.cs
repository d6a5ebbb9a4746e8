// Stand-in for the Unity engine (UnityEngine): camera, audio, renderer and material, text and scriptable assets.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5;
		public float fieldOfView { get; set; } = 60;
		public float nearClipPlane { get; } = 0.3f;
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }

		// World units per pixel at depth z: orthographic, the screen's half height is orthographicSize;
		// perspective, a pinhole with the vertical field of view.
		float Scale(float z)
		{
			float half = orthographic ? orthographicSize : z * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
			return half / (pixelHeight / 2f);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float k = Scale(position.z);
			return transform.position + transform.right * ((position.x - pixelWidth / 2f) * k) + transform.up * ((position.y - pixelHeight / 2f) * k) + transform.forward * position.z;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 d = position - transform.position;
			float z = Vector3.Dot(d, transform.forward), k = Scale(z);
			return new Vector3(Vector3.Dot(d, transform.right) / k + pixelWidth / 2f, Vector3.Dot(d, transform.up) / k + pixelHeight / 2f, z);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		// Stand-in-only: a silent clip of that length.
		public static AudioClip Create(string name, float length) { return new AudioClip { name = name, length = length }; }
	}

	// Plays nothing audible: it keeps the clip, the volume and the playing time.
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1;
		public bool loop { get; set; }
		[NonSerialized] bool playing;
		[NonSerialized] float started;

		public void Play() { playing = true; started = Time.time; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip) { }

		public bool isPlaying { get { return playing && clip != null && (loop || Time.time - started < clip.length); } }

		public float time
		{
			get
			{
				if (!isPlaying) return 0;
				float t = Time.time - started;
				return loop && clip.length > 0 ? t % clip.length : t;
			}
		}
	}

	public class Material : Object
	{
		public Color color { get; set; } = new Color { a = 1 };
	}

	public class Renderer : Component
	{
		Material m_Material;
		public Material material { get { return m_Material ?? (m_Material = new Material()); } }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}
	}
}
