using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>Menu scene objects wired as the Inspector would, and quests untracked after each test.</summary>
public abstract class MenuTest : GameTest, IDisposable
{

	public new void Dispose()
	{
		foreach (mQuestStruct q in (List<mQuestStruct>)get(mQuestSettings.getSettings(), "quests")) q.quest.stopTracking();
		base.Dispose();
	}

	/// <summary>An inactive object with T whose empty object and component fields get child objects;
	/// the test activates it.</summary>
	protected static T build<T>() where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		T c = go.AddComponent<T>();
		fill(c);
		return c;
	}

	protected static void fill(Component c)
	{
		for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				bool isObject = f.FieldType == typeof(GameObject);
				if (f.GetValue(c) as UnityEngine.Object != null || !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
				if (!isObject && (!typeof(Component).IsAssignableFrom(f.FieldType) || f.FieldType.IsAbstract)) continue;
				GameObject child = new GameObject(f.Name);
				child.transform.SetParent(c.transform, false);
				if (isObject) { f.SetValue(c, child); continue; }
				Component k = child.AddComponent(f.FieldType);
				if (f.FieldType.Namespace == null) fill(k);
				f.SetValue(c, k);
			}
	}

	/// <summary>The player finishes a single-player mission with the given clones.</summary>
	protected static void completeMission(int level, int clones)
	{
		SceneManager.LoadScene(level);
		GameObject pack = new GameObject("pack");
		pack.SetActive(false);
		pack.AddComponent<UnitPackController>().unitId = 1;
		GameController game = build<GameController>();
		game.clonePrefabs = new List<GameObject> { pack };
		game.gameObject.SetActive(true);
		for (int i = 1; i < clones; i++) GameController.movementRecords.Add(new MovmentRecord(0));
		game.currentRecord = new MovmentRecord(0);
		game.levelCompleted();
	}
}
