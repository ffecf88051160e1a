// Stand-in for UnityEngine.GameObject: holds components, active state and layer.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keep;
		internal bool isAsset;
		public int layer;

		public GameObject(string name) : this(name, false) { }

		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (Type t in components) AddComponent(t);
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset || Cloner.buildingAsset;
			components.Add(new Transform { gameObjectRef = this });
			if (!isAsset) World.register(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }

		public bool activeSelf { get { return activeSelfFlag; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || isAsset || !activeSelfFlag) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfFlag == value) return;
			bool was = activeInHierarchy;
			if (was) World.deactivate(this);
			activeSelfFlag = value;
			if (!was && activeInHierarchy) World.activate(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) || type.Namespace == "UnityEngine.UI" || type == typeof(Canvas)) makeRect();
			if (typeof(Transform).IsAssignableFrom(type)) return transform;
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectRef = this;
			components.Add(c);
			if (activeInHierarchy) World.awaken(c);
			return c;
		}

		internal void makeRect()
		{
			Transform old = transform;
			if (old is RectTransform) return;
			RectTransform rt = new RectTransform { gameObjectRef = this, localPosition = old.localPosition, localRotation = old.localRotation, localScale = old.localScale, parentRef = old.parentRef, children = old.children };
			if (old.parentRef != null) old.parentRef.children[old.parentRef.children.IndexOf(old)] = rt;
			foreach (Transform c in rt.children) c.parentRef = rt;
			components[0] = rt;
		}

		internal IEnumerable<Component> live() { return components.Where(c => !c.destroyed); }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			return live().FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public T[] GetComponents<T>() { return live().OfType<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> found = new List<T>();
			collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeSelfFlag) return;
			found.AddRange(go.live().OfType<T>());
			foreach (Transform child in go.transform.children.ToList()) collect(child.gameObject, includeInactive, found);
		}

		/// <summary>
		/// Checks every object up the parent chain whatever its active state. Unity's
		/// GetComponentInParent without an includeInactive argument returns only components on
		/// active GameObjects.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				T c = t.gameObject.GetComponent<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.Trim('/').Split('/');
				GameObject root = World.objects().FirstOrDefault(g => g.activeInHierarchy && g.transform.parent == null && g.name == parts[0]);
				Transform t = root == null ? null : root.transform.Find(string.Join("/", parts.Skip(1)));
				return parts.Length == 1 ? root : (t == null ? null : t.gameObject);
			}
			return World.objects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
	}
}
