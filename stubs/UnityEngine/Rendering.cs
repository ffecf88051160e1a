// Stand-in for Unity's rendering, animation and audio components: state only, art is blank.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Sprite : Object { }
	public class Material : Object
	{
		public Material() { }
	}
	public class AudioClip : Object { }
	public class RuntimeAnimatorController : Object { }

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}


	public class ParticleSystem : Component
	{
		public float emissionRate;
		public struct MinMaxCurve { public float constantMax; }
		public struct EmissionModule
		{
			internal ParticleSystem system;
			public MinMaxCurve rate { get { return new MinMaxCurve { constantMax = system.emissionRate }; } set { system.emissionRate = value.constantMax; } }
		}
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }
		/// <summary>
		/// Both bodies are empty, so nothing is emitted or simulated, unlike Unity.
		/// </summary>
		public void Simulate(float t) { }
		public void Play() { }
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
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
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;
		public bool isPlaying;
		/// <summary>
		/// isPlaying stays true until something sets it back. Unity clears it when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
	}
}
