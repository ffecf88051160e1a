// Stand-in for the Unity engine's player loop: the host's side, not a Unity API.
// Step(dt) runs one frame: queued host callbacks, FixedUpdate at fixed steps, Update, coroutines,
// invokes, LateUpdate and the end-of-frame destroys. Reset() empties the scene, clock and PlayerPrefs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		static List<Action> later = new List<Action>();
		static float fixedAccumulator;
		public static int frameCount;
		public static event Action onReset;

		/// <summary>Runs an action at the start of the next frame (outside services answer a frame later).</summary>
		public static void Later(Action action)
		{
			lock (later) later.Add(action);
		}

		public static void Step(float dt)
		{
			List<Action> now;
			lock (later) { now = new List<Action>(later); later.Clear(); }
			foreach (Action a in now) a();
			Time.advance(dt);
			fixedAccumulator += dt * Time.timeScale;
			World.runStarts();
			while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.inFixed = true;
				Time.fixedTime += Time.fixedDeltaTime;
				World.message("FixedUpdate");
				Physics2D.step(Time.fixedDeltaTime);
				Time.inFixed = false;
			}
			World.runStarts();
			World.message("Update");
			World.runCoroutinesAndInvokes();
			World.message("LateUpdate");
			World.endOfFrame();
			Input.endFrame();
			frameCount++;
		}

		/// <summary>Steps frames of dt until the given simulated (scaled or unscaled) seconds have passed.</summary>
		public static void Run(float seconds, float dt = 0.02f)
		{
			int n = (int)Math.Ceiling(seconds / dt - 1e-4);
			for (int i = 0; i < n; i++) Step(dt);
		}

		public static void Reset()
		{
			lock (later) later.Clear();
			World.clear();
			Time.reset();
			PlayerPrefs.DeleteAll();
			Input.reset();
			Screen.width = 1920;
			Screen.height = 1080;
			AudioListener.volume = 1f;
			Physics2D.reset();
			SceneManagement.SceneManager.reset();
			Social.reset();
			Resources.clear();
			Random.InitState(0);
			fixedAccumulator = 0;
			frameCount = 0;
			if (onReset != null) onReset();
		}
	}
}
