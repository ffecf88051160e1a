// Stand-in for Unity's rendering, animation and audio components: state only, art is blank.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A blank placeholder for a texture asset, named by its path.</summary>
	public class Texture : Object { }
	public class Sprite : Object { }
	public class Material : Object
	{
		public Color color = Color.white;
		public Material() { }
		public Material(Material source) { name = source == null ? null : source.name; }
	}
	public class AudioClip : Object { public float length; }
	public class RuntimeAnimatorController : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
		public Material sharedMaterial { get { return material; } set { material = value; } }
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX;
	}


	public class ParticleSystem : Component
	{
		public int emitted;
		public float emissionRate;
		public float simulatedTime;
		public struct MinMaxCurve { public float constantMax; }
		public struct EmissionModule
		{
			internal ParticleSystem system;
			public MinMaxCurve rate { get { return new MinMaxCurve { constantMax = system.emissionRate }; } set { system.emissionRate = value.constantMax; } }
		}
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
		public void Simulate(float t) { simulatedTime += t; }
		public bool isPlaying;
		public void Emit(int count) { emitted += count; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public bool orthographic = true;
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
	}

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public RuntimeAnimatorController runtimeAnimatorController;
		/// <summary>Host side: the parameters the game set, by name.</summary>
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		/// <summary>Host side: the triggers set, in order.</summary>
		public List<string> triggers = new List<string>();

		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void SetTrigger(string name) { parameters[name] = true; triggers.Add(name); }
		public void Play(string stateName) { parameters["state"] = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;
		public bool isPlaying;
		/// <summary>Host side: the clips played, in order.</summary>
		public List<AudioClip> played = new List<AudioClip>();
		public void Play() { isPlaying = true; played.Add(clip); }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { played.Add(c); }
		public void PlayOneShot(AudioClip c, float volumeScale) { played.Add(c); }
	}
}
