// Stand-in for Unity's SceneManager: scenes are the host's part; loading one destroys what is not kept.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single }

	public struct Scene
	{
		public int buildIndex;
		public string name;
	}

	public static class SceneManager
	{
		static Scene active;
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		/// <summary>Host side: builds the objects of scene i when it loads.</summary>
		public static System.Action<int> hostBuildScene;

		public static Scene GetActiveScene() { return active; }

		public static void LoadScene(int buildIndex)
		{
			World.unloadScene();
			active = new Scene { buildIndex = buildIndex, name = "Scene" + buildIndex };
			Time.levelLoadTime = Time.time;
			if (hostBuildScene != null) hostBuildScene(buildIndex);
			if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
		}

		public static void LoadScene(string sceneName) { LoadScene(int.TryParse(sceneName, out int i) ? i : 0); }

		internal static void reset() { active = new Scene(); sceneLoaded = null; hostBuildScene = null; }
	}
}
