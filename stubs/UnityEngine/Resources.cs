// Stand-in for Unity's Resources, JsonUtility and WWW: assets are JSON files under Resources/ beside
// the game's assembly, art is a blank placeholder named by its path, WWW is a real HTTP GET.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>Host side: the folder that holds the Resources files.</summary>
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly Type[] blanks = { typeof(Sprite), typeof(Material), typeof(AudioClip), typeof(RuntimeAnimatorController) };

		internal static void clear() { loaded.Clear(); }


		public static T Load<T>(string path) where T : Object
		{
			// Caches by path alone, so the type loaded first for a path decides later loads and a
			// different T gets null. Unity picks the asset of the requested type at that path.
			if (!loaded.TryGetValue(path, out Object o))
			{
				o = read(path, typeof(T));
				if (o == null) return null;
				loaded[path] = o;
			}
			return o as T;
		}

		static Object read(string path, Type type)
		{
			string prefab = Path.Combine(root, path + ".prefab.json");
			string asset = Path.Combine(root, path + ".json");
			if ((type == typeof(GameObject) || type == typeof(Object)) && File.Exists(prefab))
				return Prefabs.build(JObject.Parse(File.ReadAllText(prefab)));
			if (File.Exists(asset) && !typeof(GameObject).IsAssignableFrom(type))
			{
				Object a = (Object)Prefabs.create(JObject.Parse(File.ReadAllText(asset)), type == typeof(Object) ? typeof(ScriptableObject) : type, null);
				a.name = Path.GetFileName(path);
				return a;
			}
			// Art types always get a placeholder, so a path with no file still loads. Unity's
			// Resources.Load returns null for a missing asset.
			Type blank = blanks.FirstOrDefault(b => type.IsAssignableFrom(b) && type != typeof(Object));
			if (blank == null) return null;
			Object placeholder = (Object)Activator.CreateInstance(blank);
			placeholder.name = path;
			return placeholder;
		}
	}

	/// <summary>Reads the JSON form of assets and prefabs: fields by name, "$type" for a subclass,
	/// {"$asset": path} for another asset, {"$ref": path} for an object inside the prefab.</summary>
	internal static class Prefabs
	{
		class Fields : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type t)
			{
				return Cloner.serializedFields(t).Cast<MemberInfo>().ToList();
			}

			protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
			{
				JsonProperty p = base.CreateProperty(member, ms);
				p.Readable = p.Writable = true;
				return p;
			}
		}

		class Refs : JsonConverter
		{
			public GameObject root;
			public override bool CanConvert(Type t) { return typeof(Object).IsAssignableFrom(t); }
			public override bool CanWrite { get { return false; } }
			public override void WriteJson(JsonWriter w, object v, JsonSerializer s) { }

			public override object ReadJson(JsonReader reader, Type t, object existing, JsonSerializer s)
			{
				JToken token = JToken.Load(reader);
				if (token.Type == JTokenType.Null) return null;
				if (token.Type == JTokenType.String) return Resources.Load<Object>((string)token) ?? blank(t, (string)token);
				JObject o = (JObject)token;
				if (o["$asset"] != null)
				{
					string path = (string)o["$asset"];
					Object a = Resources.Load<Object>(path);
					if (a is GameObject prefab && typeof(Component).IsAssignableFrom(t)) return prefab.GetComponent(t);
					return t.IsInstanceOfType(a) ? a : blank(t, path);
				}
				if (o["$ref"] != null)
				{
					string path = (string)o["$ref"];
					Transform tr = path == "" ? root.transform : root.transform.Find(path);
					if (tr == null) throw new Exception("prefab reference not found: " + path);
					if (t == typeof(GameObject)) return tr.gameObject;
					return tr.gameObject.GetComponent(t);
				}
				return create(o, t, this);
			}

			static Object blank(Type t, string path)
			{
				if (t.IsAbstract || typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject) || t == typeof(Object)) return null;
				Object b = (Object)Activator.CreateInstance(t, true);
				b.name = path;
				return b;
			}
		}

		static Type find(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(x => x != null)
				?? AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch { return new Type[0]; } }).FirstOrDefault(x => x.Name == name);
		}

		static JsonSerializer serializer(Refs refs)
		{
			JsonSerializer s = new JsonSerializer { ContractResolver = new Fields(), ObjectCreationHandling = ObjectCreationHandling.Replace };
			s.Converters.Add(refs);
			return s;
		}

		internal static object create(JObject data, Type type, object refs)
		{
			Refs r = refs as Refs ?? new Refs();
			if (data["$type"] != null) type = find((string)data["$type"]);
			object o = Activator.CreateInstance(type, true);
			serializer(r).Populate(strip(data).CreateReader(), o);
			if (o is ScriptableObject) { Behaviour.sendMessage(o, "Awake"); Behaviour.sendMessage(o, "OnEnable"); }
			return o;
		}

		static JObject strip(JObject data)
		{
			JObject copy = (JObject)data.DeepClone();
			foreach (string k in new[] { "$type", "name", "active", "tag", "layer", "position", "scale", "rotation", "children", "components", "rect" }) copy.Remove(k);
			return copy;
		}

		internal static GameObject build(JObject data)
		{
			Cloner.buildingAsset = true;
			List<(Component, JObject)> fill = new List<(Component, JObject)>();
			GameObject root;
			try { root = node(data, null, fill); }
			finally { Cloner.buildingAsset = false; }
			JsonSerializer s = serializer(new Refs { root = root });
			foreach (var (c, d) in fill) s.Populate(strip(d).CreateReader(), c);
			return root;
		}

		static GameObject node(JObject data, Transform parent, List<(Component, JObject)> fill)
		{
			GameObject go = new GameObject((string)data["name"] ?? "GameObject", true);
			go.activeSelfFlag = (bool?)data["active"] ?? true;
			go.layer = (int?)data["layer"] ?? 0;
			if (data["rect"] != null) go.makeRect();
			if (parent != null) go.transform.SetParentQuiet(parent);
			go.transform.localPosition = vector(data["position"], Vector3.zero);
			go.transform.localScale = vector(data["scale"], Vector3.one);
			go.transform.localEulerAngles = vector(data["rotation"], Vector3.zero);
			foreach (JObject c in (data["components"] as JArray ?? new JArray()).Cast<JObject>())
			{
				Type t = find((string)c["$type"]);
				Component comp = typeof(Transform).IsAssignableFrom(t) ? go.transform : go.AddComponent(t);
				fill.Add((comp, c));
			}
			foreach (JObject child in (data["children"] as JArray ?? new JArray()).Cast<JObject>()) node(child, go.transform, fill);
			return go;
		}

		static Vector3 vector(JToken t, Vector3 fallback)
		{
			return t == null ? fallback : new Vector3((float)t[0], (float)t[1], t.Count() > 2 ? (float)t[2] : 0);
		}
	}

	public static class JsonUtility
	{
		static JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldsOnly() };

		class FieldsOnly : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type t) { return Cloner.serializedFields(t).Cast<MemberInfo>().ToList(); }
		}

		/// <summary>
		/// Goes through Newtonsoft, which also reads top-level arrays and dictionaries that Unity's
		/// JsonUtility does not support.
		/// </summary>
		public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }
	}

	public class WWW : IDisposable
	{
		static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		Task task;
		public string text;
		public string error;
		public byte[] bytes;
		public string url;

		public WWW(string url)
		{
			this.url = url;
			task = Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage r = await client.GetAsync(url);
					bytes = await r.Content.ReadAsByteArrayAsync();
					text = System.Text.Encoding.UTF8.GetString(bytes);
					if (!r.IsSuccessStatusCode) error = ((int)r.StatusCode) + " " + r.ReasonPhrase;
				}
				catch (Exception e) { error = e.Message; text = ""; }
			});
		}

		public bool isDone { get { return task.IsCompleted; } }
		public void Dispose() { }
	}
}
