// Stand-in of the Unity engine's rendering, sound and camera components: blank placeholders that
// keep their state (a renderer's size and material, a clip's length, a source that stops by itself
// when a non-looping clip has played, particles, a camera with a simple screen mapping).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		[NonSerialized] readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		public Texture mainTexture;
		public Material(string name) { this.name = name; }
		public void SetVector(string property, Vector4 vector) { vectors[property] = vector; }
		public Vector4 GetVector(string property)
		{
			Vector4 v;
			vectors.TryGetValue(property, out v);
			return v;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Vector3 size = Vector3.one;
		public Material sharedMaterial;
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Bounds bounds { get { return new Bounds(transform.position, Vector3.Scale(transform.lossyScale, size)); } }
	}

	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer { }

	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioListener : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool mute, playOnAwake, loop;
		[NonSerialized] float startedAt = -1;

		public void Play() { startedAt = Time.realtime; }
		public void Stop() { startedAt = -1; }
		public bool isPlaying
		{
			get
			{
				if (startedAt < 0 || clip == null) return false;
				if (!loop && Time.realtime - startedAt >= clip.length) startedAt = -1;
				return startedAt >= 0;
			}
		}
	}

	public class ParticleSystem : Component
	{
		public float emissionRate;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public float aspect = 16f / 9f;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
					if (go.GetComponent<Camera>() != null && go.GetComponent<Camera>().enabled) return go.GetComponent<Camera>();
				return null;
			}
		}

		float Focal { get { return Screen.height / 2f / (float)Math.Tan(Math.PI / 6); } }

		// A camera looking along +z: x and y are spread by the depth.
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(Screen.width / 2f + d.x / d.z * Focal, Screen.height / 2f + d.y / d.z * Focal, d.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s)
		{
			return transform.position + new Vector3((s.x - Screen.width / 2f) * s.z / Focal, (s.y - Screen.height / 2f) * s.z / Focal, s.z);
		}
	}
}
