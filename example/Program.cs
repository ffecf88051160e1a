// The host's part: builds scene 0 with the game's start class, runs the engine loop for a minute of
// simulated time and keeps PlayerPrefs in a file, so the next run goes on from this one.
using UnityEngine;
using UnityEngine.SceneManagement;

PlayerPrefs.hostUseFile(args.Length > 0 ? args[0] : "playerprefs.json");
SceneManager.hostBuildScene = index => {
	if (index == 0)
		new GameObject("Start").AddComponent<GameStart>();
};
SceneManager.LoadScene(0);
Engine.Run(60f);
PlayerPrefs.Save();
