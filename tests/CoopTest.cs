using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Scene building and the other player's side for the co-op and skirmish tests.</summary>
public abstract class CoopTest : GameTest, IDisposable
{
	const BindingFlags BF = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
	protected PhotonPlayer other;
	protected mLobbyNavigator nav;
	protected mCoopLevelDetailController detail;
	protected static int L = mCoopLevelsSettings.getSettings().getLevels()[0].level.buildIndex;

	public new void Dispose()
	{
		UnityEngine.SceneManagement.SceneManager.hostBuildScene = null;
		mSceneManager.restartCoopMission();
		base.Dispose();
	}

	protected static float bar(object c, string name) { return ((Component)get(c, name)).transform.localScale.x; }

	/// <summary>Links each empty Inspector field (objects, UI parts, bars, sprites' renderers) to a new child, as the scene does.</summary>
	protected static T link<T>(T c) where T : Component
	{
		for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BF | BindingFlags.DeclaredOnly))
			{
				Type ft = f.FieldType;
				if (f.IsStatic || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.GetValue(c) != null) continue;
				if (!(ft == typeof(GameObject) || ft == typeof(HealthBar) || typeof(Component).IsAssignableFrom(ft) && ft.Namespace?.StartsWith("UnityEngine") == true)) continue;
				GameObject g = new GameObject(f.Name);
				g.transform.SetParent(c.transform);
				f.SetValue(c, ft == typeof(GameObject) ? g : (object)g.AddComponent(ft));
			}
		return c;
	}

	/// <summary>The co-op mission scene's game controller (connection handler, controller, cloning, money, UI and
	/// victory managers) and spawn machine, both still inactive; the waiting panel is placed.</summary>
	protected static (GameObject game, GameObject machine) coopScene(List<GameObject> units, GameObject clone)
	{
		GameObject g = off("GameController");
		g.AddComponent<mCoopGameConnectionHandler>();
		set(link(g.AddComponent<mCoopGameController>()), "unitPrefabs", units);
		set(g.AddComponent<mCloningManager>(), "clonePrefabs", new List<GameObject> { clone, clone });
		g.AddComponent<mMoneyManager>();
		g.AddComponent<mUiManager>();
		g.AddComponent<mCoopVictoryConditions>();
		GameObject machine = off("SpawnMachine");
		machine.AddComponent<Animator>();
		link(machine.AddComponent<mSpawnMachineManager>());
		new GameObject("WaitingPanel").AddComponent<mSceneWaitingPanelController>();
		return (g, machine);
	}

	/// <summary>The lobby's start: this player hosts the level with the other, the transition clears the mission state
	/// and loads the level, whose objects scene builds.</summary>
	protected void loadMission(Action<int> scene)
	{
		hostWithOther(L);
		UnityEngine.SceneManagement.SceneManager.hostBuildScene = scene;
		mSceneManager.startCoopMission();
		UnityEngine.SceneManagement.SceneManager.LoadScene(L);
		Engine.Step(.02f);
	}

	protected static GameObject off(string name, GameObject parent = null)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		if (parent != null) g.transform.SetParent(parent.transform);
		return g;
	}

	protected static byte[] ser(object m) { MemoryStream s = new MemoryStream(); new BinaryFormatter().Serialize(s, m); return s.ToArray(); }
	protected static int id(mNetworkBehaviour b) { return (int)get(b, "networkId"); }

	/// <summary>The other player raises a runnable message (event 1) or a behaviour message (event 2).</summary>
	protected void from(object runnable) { PhotonNetwork.hostRaiseEvent(other, 1, ser(runnable)); Engine.Step(.02f); }
	protected void from(mNetworkBehaviour b, char category, Func<mNetworkBehaviourMessage, mNetworkBehaviourMessage> values = null)
	{
		mNetworkBehaviourMessage m = new mNetworkBehaviourMessage(id(b), (byte)category);
		PhotonNetwork.hostRaiseEvent(other, 2, (values == null ? m : values(m)).getData());
		Engine.Step(.02f);
	}
	protected static object loaded(bool host)
	{
		Type t = typeof(mSceneWaitingPanelController).GetNestedType("mSceneLoadedRunnableMessage", BF);
		return Activator.CreateInstance(t, BF, null, new object[] { host }, null);
	}

	/// <summary>What this side sent: the runnable messages, and one behaviour's messages.</summary>
	protected static List<object> sent()
	{
		return PhotonNetwork.hostSentEvents.Where(e => e.eventCode == 1).Select(e => new BinaryFormatter().Deserialize(new MemoryStream((byte[])e.content))).ToList();
	}
	protected static List<mNetworkBehaviourMessage> sent(mNetworkBehaviour b, char category)
	{
		return PhotonNetwork.hostSentEvents.Where(e => e.eventCode == 2).Select(e => mNetworkBehaviourMessage.createMessage((byte[])e.content, true, 0))
			.Where(m => m.getBehaviourId() == id(b) && m.getCategory() == category).ToList();
	}

	protected static void fadeIn() { UnityEngine.Object.FindObjectOfType<mSceneTransitionAnimationController>().animationEnded(); }
	protected static int stage(Component c) { return c.GetComponent<Animator>().GetInteger("stage"); }
	protected static int scene() { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex; }

	protected static void connect()
	{
		ConnectionController.getInstance().connect(null);
		Engine.Step(.02f);
	}

	/// <summary>This player hosts a room at the level and the other player joins it.</summary>
	protected void hostWithOther(int level)
	{
		connect();
		ConnectionController.getInstance().findRandomCoopMatch(level, r => { });
		Engine.Run(.06f);
		other = PhotonNetwork.hostJoin("Bob");
		Engine.Step(.02f);
	}

	/// <summary>The lobby scene: its navigator, the co-op level detail panel and the lobby connection handler.</summary>
	protected void lobby()
	{
		GameObject g = off("Lobby");
		nav = g.AddComponent<mLobbyNavigator>();
		g.AddComponent<mLobbyConnectionHandler>();
		GameObject d = off("CoopDetail", g);
		d.AddComponent<Animator>();
		set(nav, "coopDetail", detail = link(d.AddComponent<mCoopLevelDetailController>()));
		g.SetActive(true);
		connect();
	}
}
