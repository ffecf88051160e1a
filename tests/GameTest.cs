using System;
using System.Reflection;
using UnityEngine;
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

	static FieldInfo field(object o, string name)
	{
		for (Type t = o as Type ?? o.GetType(); t != null; t = t.BaseType)
			if (t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly) is FieldInfo f) return f;
		throw new ArgumentException(name);
	}

	protected static T create<T>(string name = null) where T : Component
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}
}
