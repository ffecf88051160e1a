using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty engine: no objects, time 0, no saved values.</summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Engine.Reset();
	}

	public void Dispose()
	{
		Engine.Reset();
	}

	/// <summary>Sets or reads a field as the Inspector would, private or inherited ones included;
	/// a Type reads a static field.</summary>
	protected static void set(object o, string name, object v) { field(o, name).SetValue(o, v); }

	protected static object get(object o, string name) { return field(o, name).GetValue(o is Type ? null : o); }

	protected static GameObject obj(object c, string name) { object v = get(c, name); return v as GameObject ?? ((Component)v).gameObject; }
	protected static string text(object c, string name) { return ((Text)get(c, name)).text; }

	static FieldInfo field(object o, string name)
	{
		for (Type t = o as Type ?? o.GetType(); t != null; t = t.BaseType)
			if (t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo f) return f;
		throw new ArgumentException(name);
	}

	/// <summary>A new object: under parent, or inactive at the root until the test has set it up.</summary>
	protected static GameObject node(string name, GameObject parent, float x = 0, float y = 0)
	{
		var g = new GameObject(name);
		if (parent == null) g.SetActive(false);
		else g.transform.SetParent(parent.transform, false);
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	protected static T add<T>(GameObject g, params (string f, object v)[] fields) where T : Component
	{
		T c = g.AddComponent<T>();
		foreach (var (f, v) in fields) set(c, f, v);
		return c;
	}

	protected static T create<T>(string name = null) where T : Component
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}
}
