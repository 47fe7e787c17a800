// Stand-in for the Unity engine: the frame loop, messages, destruction, cloning and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Runtime
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly List<(string name, bool additive, AsyncOperation op)> loads = new List<(string, bool, AsyncOperation)>();
		internal static List<MonoBehaviour> building;
		internal static bool initialized;
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> messages = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		static readonly Dictionary<Assembly, MethodInfo[]> initMethods = new Dictionary<Assembly, MethodInfo[]>();

		static MethodInfo Find(Type type, string name)
		{
			Dictionary<string, MethodInfo> found;
			if (!messages.TryGetValue(type, out found)) messages[type] = found = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!found.TryGetValue(name, out m))
			{
				const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(all).FirstOrDefault(x => x.Name == name && !x.IsGenericMethod && x.GetParameters().Length <= 1);
				found[name] = m;
			}
			return m;
		}

		internal static object Call(Object target, string name, object arg = null)
		{
			MethodInfo m = Find(target.GetType(), name);
			if (m == null) return null;
			try { return m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Fail(e.InnerException); return null; }
		}

		internal static void Fail(Exception e)
		{
			Host.errors.Add(e);
			Debug.LogException(e);
		}

		internal static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.awakened && b.enabled && b.gameObject.activeInHierarchy;
		}

		internal static void Added(MonoBehaviour b)
		{
			behaviours.Add(b);
			if (building != null) building.Add(b);
			else if (b.gameObject.activeInHierarchy) Awaken(b);
		}

		static void Awaken(MonoBehaviour b)
		{
			b.awakened = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void Collect(GameObject g, List<GameObject> tree)
		{
			tree.Add(g);
			foreach (Transform t in g.transform.children) Collect(t.gameObject, tree);
		}

		internal static void ActiveChanged(List<GameObject> tree, bool[] before)
		{
			for (int i = 0; i < tree.Count; i++)
			{
				bool now = tree[i].activeInHierarchy;
				if (now == before[i]) continue;
				foreach (MonoBehaviour b in tree[i].components.OfType<MonoBehaviour>().ToList())
				{
					if (now && !b.awakened) { if (building == null) Awaken(b); }
					else if (b.awakened && b.enabled) Call(b, now ? "OnEnable" : "OnDisable");
				}
			}
		}

		internal static void Frame()
		{
			Time.frames++;
			Input.BeginFrame();
			WWW.FinishAll();
			for (List<MonoBehaviour> todo; (todo = behaviours.Where(b => !b.started && Live(b)).ToList()).Count > 0; )
				foreach (MonoBehaviour b in todo)
				{
					if (b.started || !Live(b)) continue;
					b.started = true;
					IEnumerator routine = Call(b, "Start") as IEnumerator;
					if (routine != null) b.StartCoroutine(routine);
				}
			// Only Update and LateUpdate are sent each frame; FixedUpdate, OnGUI and the other
			// per-frame messages Unity sends are never called.
			Each("Update");
			for (int i = 0; i < coroutines.Count; i++)
			{
				Coroutine c = coroutines[i];
				if (!c.done && (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)) c.done = true;
				if (!c.done && c.Ready()) c.Advance();
			}
			coroutines.RemoveAll(c => c.done);
			Each("LateUpdate");
			Input.EndFrame();
			FlushDestroys();
			while (loads.Count > 0)
			{
				var load = loads[0];
				loads.RemoveAt(0);
				Load(load.name, load.additive);
				if (load.op != null) load.op.isDone = true;
			}
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray()) if (b.started && Live(b)) Call(b, message);
		}

		internal static void Destroy(Object o)
		{
			if ((object)o != null && !o.destroyed && !doomed.Contains(o)) doomed.Add(o);
		}

		static void FlushDestroys()
		{
			while (doomed.Count > 0)
			{
				Object[] now = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in now) Kill(o);
			}
		}

		internal static void Kill(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				foreach (Transform t in g.transform.children.ToArray()) Kill(t.gameObject);
				foreach (Component c in g.components.ToArray()) if (!(c is Transform)) Kill(c);
				g.transform.SetParent(null, false);
				g.destroyed = g.transform.destroyed = true;
				objects.Remove(g);
			}
			else if (o is Transform) Kill(((Transform)o).gameObject);
			else if (o is MonoBehaviour)
			{
				MonoBehaviour b = (MonoBehaviour)o;
				if (b.awakened && b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnDisable");
				if (b.awakened) Call(b, "OnDestroy");
				b.StopAllCoroutines();
				behaviours.Remove(b);
			}
			else if (o is ScriptableObject)
			{
				Call(o, "OnDisable");
				Call(o, "OnDestroy");
			}
			Component k = o as Component;
			if (k != null) k.gameObject.components.Remove(k);
			o.destroyed = true;
		}

		internal static void Load(string name, bool additive)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
			{
				Debug.LogError("Scene '" + name + "' couldn't be loaded: it is not registered.");
				return;
			}
			if (!additive)
				foreach (GameObject g in objects.ToArray())
					if (!g.destroyed && g.transform.parent == null && !g.keep) Kill(g);
			List<MonoBehaviour> added = building = new List<MonoBehaviour>();
			try { build(); }
			finally { building = null; }
			foreach (MonoBehaviour b in added)
				if (!b.awakened && !b.destroyed && b.gameObject.activeInHierarchy) Awaken(b);
			// Every method marked RuntimeInitializeOnLoadMethod runs here after the first loaded
			// scene is awake, whatever load type its attribute names, unlike Unity, which runs
			// BeforeSceneLoad and the other early types before the scene loads.
			if (initialized) return;
			initialized = true;
			string engineAssembly = typeof(Object).Assembly.GetName().Name;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				MethodInfo[] ms;
				if (!initMethods.TryGetValue(a, out ms))
				{
					ms = new MethodInfo[0];
					if (a.GetReferencedAssemblies().Any(n => n.Name == engineAssembly))
					{
						Type[] types;
						try { types = a.GetTypes(); }
						catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
						ms = types.SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							.Where(m => m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute), false)).ToArray();
					}
					initMethods[a] = ms;
				}
				foreach (MethodInfo m in ms)
				{
					try { m.Invoke(null, null); }
					catch (TargetInvocationException e) { Fail(e.InnerException); }
				}
			}
		}

		internal static Object Clone(Object original)
		{
			GameObject g = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (g == null)
			{
				Object copy = original.Copy();
				if (copy is ScriptableObject) Call(copy, "OnEnable");
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			CloneTree(g, null, map);
			((GameObject)map[g]).name = g.name + "(Clone)";
			foreach (Object o in map.Values)
			{
				if (!(o is MonoBehaviour)) continue;
				for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						Object v = f.GetValue(o) as Object, n;
						if ((object)v != null && map.TryGetValue(v, out n)) f.SetValue(o, n);
					}
			}
			foreach (Object o in map.Values.ToList()) if (o is MonoBehaviour) Added((MonoBehaviour)o);
			return map[original];
		}

		static void CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name);
			g.active = src.active;
			g.layer = src.layer;
			g.transform.SetParent(parent, false);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localScale = src.transform.localScale;
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				// Copies every field shallowly, private and unserialized ones included, so lists
				// and arrays are shared between original and copy, unlike Unity, which copies only
				// serialized fields and gives the rest the values a new instance would have.
				Component k = (Component)c.Copy();
				k.gameObject = g;
				MonoBehaviour b = k as MonoBehaviour;
				if (b != null) b.awakened = b.started = false;
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform t in src.transform.children) CloneTree(t.gameObject, g.transform, map);
		}

		internal static void Reset()
		{
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Kill(g);
			doomed.Clear();
			loads.Clear();
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			scenes.Clear();
			initialized = false;
		}
	}
}
