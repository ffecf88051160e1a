/*
 * Tracks whether local progress exists and restores a cloud save into persisted values when none
 * does.
 */
using System.Collections.Generic;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi.SavedGame;
using Newtonsoft.Json;
using UnityEngine;

public class mGameSavingManager : Singleton<mGameSavingManager>
{
	private const string GAME_SAVED = "GameSaved";

	private ISavedGameMetadata currentSave;
	private bool hadLocalSave;

	private void Awake()
	{
		// Read once at startup, before initialise subscribes, so later changes in this session do
		// not alter it.
		hadLocalSave = PlayerPrefs.HasKey(GAME_SAVED);
	}

	public bool hasLocalSave()
	{
		return hadLocalSave;
	}

	public void initialise()
	{
		PersistedProInt.onKeyValueChanged += valueChanged;
	}

	private void OnDestroy()
	{
		PersistedProInt.onKeyValueChanged -= valueChanged;
	}

	private void valueChanged(string key)
	{
		PlayerPrefs.SetInt(GAME_SAVED, 1);
	}

	public void setCurrentSave(ISavedGameMetadata game)
	{
		currentSave = game;
	}

	public void loadSave(byte[] data)
	{
		// Data must be UTF-8 JSON mapping keys to integers; each pair overwrites the persisted
		// value of that key.
		Dictionary<string, int> values = JsonConvert.DeserializeObject<Dictionary<string, int>>(Encoding.UTF8.GetString(data));
		foreach (KeyValuePair<string, int> value in values)
		{
			PersistedProInt.getPersistedInt(value.Key, 0).setValue(value.Value);
		}
	}

	public void doRecover()
	{
		// Nothing is read without a chosen save, or when a local save existed at startup.
		if (currentSave == null || hadLocalSave)
		{
			return;
		}
		PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(currentSave, mGPGSManager.Instance.OnSavedGameDataRead);
	}
}
