// Stand-in for Unity's Instantiate: copies a GameObject tree with its components' serialized fields;
// references inside the copied tree point at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Cloner
	{
		internal static bool buildingAsset;

		internal static IEnumerable<FieldInfo> serializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) yield return f;
				}
		}

		internal static Object instantiate(Object original, Transform parent, bool deferAwake = false)
		{
			if (original is ScriptableObject so)
			{
				ScriptableObject copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
				copyFields(so, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
				copy.name = so.name + "(Clone)";
				return copy;
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = cloneTree(source, map);
			root.name = source.name + "(Clone)";
			foreach (var pair in map.ToList()) copyFields(pair.Key, pair.Value, map, 0);
			root.transform.parentRef = null;
			if (parent != null) root.transform.SetParentQuiet(parent);
			if (!deferAwake) awaken(root);
			return map[original];
		}

		internal static void awaken(GameObject root)
		{
			if (root != null && root.activeInHierarchy) World.activate(root);
		}

		static GameObject cloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.layer = source.layer;
			go.activeSelfFlag = source.activeSelfFlag;
			if (source.transform is RectTransform) go.makeRect();
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.live().Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
				copy.gameObjectRef = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
			{
				GameObject cc = cloneTree(child.gameObject, map);
				cc.transform.parentRef = go.transform;
				go.transform.children.Add(cc.transform);
			}
			return go;
		}

		static void copyFields(object from, object to, Dictionary<Object, Object> map, int depth)
		{
			if (from is GameObject) return;
			if (from is Behaviour fb && to is Behaviour tb) tb.enabled = fb.enabled;
			foreach (FieldInfo f in serializedFields(from.GetType()))
				f.SetValue(to, copyValue(f.GetValue(from), map, depth));
		}

		static object copyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || depth > 10) return v;
			if (v is Array arr)
			{
				Array copy = Array.CreateInstance(t.GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) copy.SetValue(copyValue(arr.GetValue(i), map, depth + 1), i);
				return copy;
			}
			if (v is IList list && t.IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(t);
				foreach (object e in list) copy.Add(copyValue(e, map, depth + 1));
				return copy;
			}
			if (t.IsValueType && t.Namespace == "UnityEngine") return v;
			if (v is Events.UnityEventBase ev) return ev.copy(target => target is Object o2 && map.TryGetValue(o2, out Object m2) ? m2 : target);
			// A field whose class type lacks [Serializable] becomes null in the copy here. Unity
			// does not serialize such a field, so its clone keeps whatever the field initializer
			// gave it.
			if (!t.IsSerializable) return t.IsValueType ? v : null;
			object c = t.IsValueType ? v : Activator.CreateInstance(t, true);
			foreach (FieldInfo f in serializedFields(t)) f.SetValue(c, copyValue(f.GetValue(v), map, depth + 1));
			return c;
		}
	}
}
