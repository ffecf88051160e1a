// Stand-in for the Unity engine's scene graph and player loop internals (not a Unity API).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	internal static class World
	{
		static List<GameObject> all = new List<GameObject>();
		static List<(Object obj, float at)> toDestroy = new List<(Object, float)>();
		class Invocation { public MonoBehaviour target; public string method; public float at; }
		static List<Invocation> invokes = new List<Invocation>();

		internal static void register(GameObject go) { all.Add(go); }

		internal static List<GameObject> objects() { return all.Where(g => !g.destroyed).ToList(); }

		internal static void awaken(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Behaviour.sendMessage(c, "Awake");
			}
			if (c is Behaviour b && b.enabled && !c.destroyed && c.gameObject.activeInHierarchy) Behaviour.sendMessage(c, "OnEnable");
		}

		static IEnumerable<GameObject> tree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.children.ToList())
				foreach (GameObject g in tree(child.gameObject)) yield return g;
		}

		internal static void activate(GameObject go)
		{
			foreach (GameObject g in tree(go).ToList())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.live().ToList()) if (g.activeInHierarchy) awaken(c);
			}
		}

		internal static void deactivate(GameObject go)
		{
			foreach (GameObject g in tree(go).ToList())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.live().ToList())
				{
					if (c is MonoBehaviour mb) mb.StopAllCoroutines();
					if (c is Behaviour b && b.enabled && c.awoken) Behaviour.sendMessage(c, "OnDisable");
				}
			}
		}

		static IEnumerable<Behaviour> running()
		{
			foreach (GameObject g in objects())
			{
				if (!g.activeInHierarchy) continue;
				foreach (Component c in g.live().ToList())
					if (c is Behaviour b && b.enabled && c.awoken) yield return b;
			}
		}

		internal static void runStarts()
		{
			foreach (Behaviour b in running().ToList())
			{
				if (b.started || b.destroyed || !b.isActiveAndEnabled) continue;
				b.started = true;
				object r = Behaviour.sendMessage(b, "Start");
				if (r is IEnumerator e && b is MonoBehaviour mb) mb.StartCoroutine(e);
			}
		}

		internal static void message(string name)
		{
			foreach (Behaviour b in running().ToList())
				if (b.started && b.isActiveAndEnabled && !b.destroyed) Behaviour.sendMessage(b, name);
		}

		internal static void broadcast(string name, params object[] args)
		{
			foreach (Behaviour b in running().ToList()) if (!b.destroyed) Behaviour.sendMessage(b, name, args);
		}

		internal static void advance(Coroutine c)
		{
			while (!c.done && c.stack.Count > 0)
			{
				if (c.owner.destroyed) { c.done = true; break; }
				IEnumerator top = c.stack.Peek();
				if (!top.MoveNext())
				{
					c.stack.Pop();
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				c.waitingOn = y;
				c.frame = Engine.frameCount;
				if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
				else if (y is WaitForSecondsRealtime r) c.resumeAt = Time.realtimeSinceStartup + r.seconds;
				return;
			}
			c.done = true;
			c.owner.coroutines.Remove(c);
		}

		static bool ready(Coroutine c)
		{
			object y = c.waitingOn;
			if (y is WaitForSeconds) return Time.time >= c.resumeAt - 1e-5f;
			if (y is WaitForSecondsRealtime) return Time.realtimeSinceStartup >= c.resumeAt - 1e-5f;
			if (y is Coroutine other) return other.done;
			if (y is WWW www) return www.isDone;
			return true;
		}

		internal static void runCoroutinesAndInvokes()
		{
			foreach (GameObject g in objects())
				foreach (Component comp in g.live().ToList())
					if (comp is MonoBehaviour mb)
						foreach (Coroutine c in mb.coroutines.ToList())
						{
							if (!c.done && c.frame < Engine.frameCount && ready(c)) advance(c);
						}
			foreach (Invocation inv in invokes.Where(i => i.at <= Time.time + 1e-5f).OrderBy(i => i.at).ToList())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.target.destroyed) { invokes.Remove(inv); continue; }
				invokes.Remove(inv);
				Behaviour.sendMessage(inv.target, inv.method);
			}
		}

		internal static void addInvoke(MonoBehaviour target, string method, float time)
		{
			invokes.Add(new Invocation { target = target, method = method, at = Time.time + time });
		}

		internal static void cancelInvoke(MonoBehaviour target)
		{
			invokes.RemoveAll(i => i.target == target);
		}


		internal static void scheduleDestroy(Object obj, float t) { toDestroy.Add((obj, Time.time + t)); }

		internal static void endOfFrame()
		{
			var due = toDestroy.Where(d => d.at <= Time.time + 1e-5f).ToList();
			toDestroy.RemoveAll(d => d.at <= Time.time + 1e-5f);
			foreach (var d in due) destroyNow(d.obj);
		}

		internal static void destroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList()) destroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.live().ToList()) destroyComponent(c, active);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.RemoveAll(t => ReferenceEquals(t, go.transform));
				all.RemoveAll(g => ReferenceEquals(g, go));
			}
			else if (obj is Component c) destroyComponent(c, c.gameObject.activeInHierarchy);
			else obj.destroyed = true;
		}

		static void destroyComponent(Component c, bool active)
		{
			if (c.destroyed) return;
			if (c is MonoBehaviour mb) { mb.StopAllCoroutines(); cancelInvoke(mb); }
			if (active && c.awoken && c is Behaviour b && b.enabled) Behaviour.sendMessage(c, "OnDisable");
			if (c.awoken) Behaviour.sendMessage(c, "OnDestroy");
			c.destroyed = true;
			if (!(c is Transform)) c.gameObject.components.RemoveAll(x => ReferenceEquals(x, c));
		}

		internal static void unloadScene()
		{
			foreach (GameObject go in objects().Where(g => g.transform.parent == null && !g.keep).ToList()) destroyNow(go);
			invokes.RemoveAll(i => i.target.destroyed);
			toDestroy.RemoveAll(d => d.obj.destroyed);
		}

		internal static void clear()
		{
			foreach (GameObject go in objects().Where(g => g.transform.parent == null).ToList()) destroyNow(go);
			all.Clear();
			invokes.Clear();
			toDestroy.Clear();
		}
	}
}
