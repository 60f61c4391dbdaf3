// Stand-in for the Unity engine's player loop: scenes, object lifetime, messages, Invoke, Instantiate,
// deferred Destroy, input delivery and trigger checks, on a simulated clock of 30 frames a second.
// Engine is the public driver that the host program and the tests use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;

		/// <summary>Where Debug.Log, print and the stand-ins' lines go.</summary>
		public static Action<string> Output = Console.WriteLine;
		public static bool QuitRequested { get; internal set; }

		sealed class InvokeEntry { public MonoBehaviour target; public string method; public float time, repeat; }

		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static List<GameObject> pending;
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<(float time, Object obj)> delayedDestroys = new List<(float, Object)>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<(float time, Action action)> later = new List<(float, Action)>();
		static readonly List<string> additiveQueue = new List<string>();
		static int? levelToLoad;
		static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static GameObject mouseTarget;

		public static void Reset()
		{
			scenes.Clear(); objects.Clear(); pending = null;
			invokes.Clear(); delayedDestroys.Clear(); destroyQueue.Clear(); later.Clear(); additiveQueue.Clear();
			levelToLoad = null; touching.Clear(); mouseTarget = null; QuitRequested = false;
			Time.Reset(); Input.Reset(); PlayerPrefs.Reset(); GUI.labels.Clear();
			Application.loadedLevel = 0; Application.loadedLevelName = null;
		}

		public static void AddScene(string name, Action build) => scenes.Add((name, build));

		/// <summary>Loads scene 0, as the player does at launch.</summary>
		public static void Begin() => LoadNow(0, false);

		/// <summary>The live objects, in creation order (prefabs and destroyed objects are not among them).</summary>
		public static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToArray();

		/// <summary>Builds a template: not alive, no messages, not found by Find, kept across scene loads.</summary>
		public static GameObject Prefab(Func<GameObject> make)
		{
			var outer = pending;
			pending = new List<GameObject>();
			var root = make();
			var hierarchy = Hierarchy(root).ToList();
			foreach (var g in hierarchy) { g.prefab = true; objects.Remove(g); }
			var rest = pending.Where(g => !hierarchy.Contains(g)).ToList();
			pending = outer;
			if (pending != null) pending.AddRange(rest); else Awaken(rest);
			return root;
		}

		/// <summary>Runs a stand-in's answer on the first frame after that many seconds of real time, as a device service answers later.</summary>
		public static void Later(float seconds, Action action) => later.Add((Time.realtimeSinceStartup + seconds, action));

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !QuitRequested; i++) Frame();
		}

		public static void Press(Vector2 screenPoint) => Input.Queue(screenPoint, true, false);
		public static void Release(Vector2 screenPoint) => Input.Queue(screenPoint, false, true);
		public static void Touch(Vector2 screenPoint, TouchPhase phase) => Input.QueueTouch(screenPoint, phase);
		public static void Key(KeyCode key) => Input.QueueKey(key);

		public static void Frame()
		{
			Time.Advance();
			Input.BeginFrame();
			RunStarts();
			if (Time.timeScale > 0)
			{
				// FixedUpdate runs once per frame here, or not at all while timeScale is zero,
				// unlike Unity, which runs it zero or more times per frame to keep a fixed
				// timestep.
				Broadcast("FixedUpdate");
				CheckTriggers();
			}
			MouseEvents();
			Broadcast("Update");
			RunInvokes();
			var answers = later.Where(a => a.time <= Time.realtimeSinceStartup).ToList();
			later.RemoveAll(answers.Contains);
			foreach (var a in answers) Guard(a.action, "Later");
			Broadcast("LateUpdate");
			GUI.labels.Clear();
			// OnGUI is sent once per frame here, unlike Unity, which can call it several times a
			// frame, once for each GUI event such as layout and repaint.
			Broadcast("OnGUI");
			EndOfFrame();
			Input.EndFrame();
		}

		// ---------- objects ----------

		internal static void Created(GameObject go)
		{
			objects.Add(go);
			pending?.Add(go);
		}

		static IEnumerable<GameObject> Hierarchy(GameObject root)
		{
			yield return root;
			foreach (var child in root.transform.children.ToArray())
				foreach (var g in Hierarchy(child.gameObject)) yield return g;
		}

		static bool Alive(GameObject go) => !go.prefab && !go.destroyed && (pending == null || !pending.Contains(go));

		internal static Component AddComponent(GameObject go, Type type, bool awaken)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (go.GetComponent(r.type) is null) AddComponent(go, r.type, awaken);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = go;
			go.components.Add(c);
			if (awaken && Alive(go) && go.activeInHierarchy) AwakeComponent(c);
			return c;
		}

		static void AwakeComponent(Component c)
		{
			if (c.awoken || c.destroyed) return;
			c.awoken = true;
			if (c is MonoBehaviour mb)
			{
				Call(mb, "Awake", null);
				if (mb.m_Enabled && !c.destroyed) Call(mb, "OnEnable", null);
			}
		}

		static void Awaken(IEnumerable<GameObject> list)
		{
			foreach (var g in list.ToArray())
				if (!g.destroyed && !g.prefab && g.activeInHierarchy)
					foreach (var c in g.components.ToArray()) AwakeComponent(c);
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.activeFlag == value) return;
			var before = Hierarchy(go).Where(g => g.activeInHierarchy).ToList();
			go.activeFlag = value;
			if (!Alive(go)) return;
			foreach (var g in Hierarchy(go).ToList())
			{
				bool was = before.Contains(g), now = g.activeInHierarchy;
				if (was == now) continue;
				foreach (var c in g.components.ToArray())
					if (!c.awoken) { if (now) AwakeComponent(c); }
					else if (c is MonoBehaviour mb && mb.m_Enabled) Call(mb, now ? "OnEnable" : "OnDisable", null);
			}
		}

		internal static Object Instantiate(Object original, Vector3? position)
		{
			var source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var clone = CloneTree(source, null, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from && !(from is Transform))
					CopyFields(from, (Component)pair.Value, map);
			clone.name = source.name + "(Clone)";
			clone.transform.position = position ?? source.transform.position;
			if (pending == null) Awaken(Hierarchy(clone));
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject(source.name) { tag = source.tag, activeFlag = source.activeFlag };
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.SetParent(parent);
			go.transform.m_LocalPosition = source.transform.m_LocalPosition;
			go.transform.m_LocalScale = source.transform.m_LocalScale;
			go.transform.m_LocalEulerAngles = source.transform.m_LocalEulerAngles;
			foreach (var c in source.components)
				if (!(c is Transform) && !c.destroyed)
					map[c] = AddComponent(go, c.GetType(), false);
			foreach (var child in source.transform.children.ToArray())
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		/// <summary>Copies public and [SerializeField] fields, pointing references into the original's hierarchy at the clone.</summary>
		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (var t = from.GetType(); t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly)
						f.SetValue(to, CloneValue(f.GetValue(from), map));
		}

		static object CloneValue(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case string _: return value;
				case Array a:
					var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) copy.SetValue(CloneValue(a.GetValue(i), map), i);
					return copy;
			}
			var type = value.GetType();
			if (type.IsValueType || !type.IsSerializable) return value;
			var clone = RuntimeHelpers.GetUninitializedObject(type);
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(clone, CloneValue(f.GetValue(value), map));
			return clone;
		}

		internal static void Destroy(Object obj, float t)
		{
			if (obj is null || obj.destroyed) return;
			if (t > 0) { delayedDestroys.Add((Time.time + t, obj)); return; }
			if (obj is GameObject g) foreach (var h in Hierarchy(g)) { h.dying = true; foreach (var c in h.components) c.dying = true; }
			obj.dying = true;
			destroyQueue.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy && Alive(go);
				foreach (var c in go.components.ToArray()) Remove(c, active);
				go.destroyed = true;
				go.transform.SetParent(null);
				objects.Remove(go);
				if (ReferenceEquals(go, mouseTarget)) mouseTarget = null;
			}
			else if (obj is Component c && !(c is Transform))
			{
				Remove(c, c.go.activeInHierarchy && Alive(c.go));
				c.go.components.Remove(c);
			}
		}

		static void Remove(Component c, bool active)
		{
			if (c is MonoBehaviour mb && c.awoken)
			{
				if (active && mb.m_Enabled) Call(mb, "OnDisable", null);
				Call(mb, "OnDestroy", null);
			}
			c.destroyed = true;
			invokes.RemoveAll(e => ReferenceEquals(e.target, c));
		}

		// ---------- scenes ----------

		internal static void RequestLoad(string name, bool additive)
		{
			int index = scenes.FindIndex(s => s.name == name);
			if (index < 0) { Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings."); return; }
			if (additive) additiveQueue.Add(name); else levelToLoad = index;
		}

		internal static void RequestLoad(int index)
		{
			if (index < 0 || index >= scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it has not been added to the build settings."); return; }
			levelToLoad = index;
		}

		static void LoadNow(int index, bool additive)
		{
			if (!additive)
			{
				foreach (var root in objects.Where(g => g.transform.parent is null && !g.keep).ToArray()) DestroyNow(root);
				Application.loadedLevel = index;
				Application.loadedLevelName = scenes[index].name;
			}
			pending = new List<GameObject>();
			scenes[index].build();
			var built = pending;
			pending = null;
			Awaken(built);
		}

		static void EndOfFrame()
		{
			foreach (var d in delayedDestroys.Where(d => d.time <= Time.time + 1e-4f).ToList())
			{
				delayedDestroys.Remove(d);
				Destroy(d.obj, 0);
			}
			while (destroyQueue.Count > 0)
			{
				var o = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				DestroyNow(o);
			}
			var additive = additiveQueue.ToList();
			additiveQueue.Clear();
			if (levelToLoad is int level)
			{
				levelToLoad = null;
				LoadNow(level, false);
			}
			foreach (var name in additive) LoadNow(scenes.FindIndex(s => s.name == name), true);
		}

		// ---------- messages ----------

		static MethodInfo Find(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out var m)) return m;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[(type, name, args)] = m;
		}

		/// <summary>Calls a message on one behaviour, private or not; an exception is logged, as Unity logs it, and play goes on.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object[] args)
		{
			var m = Find(mb.GetType(), name, args?.Length ?? 0);
			if (m == null) return false;
			Guard(() => m.Invoke(mb, args), mb.GetType().Name + "." + name);
			return true;
		}

		internal static void Guard(Action action, string where)
		{
			try { action(); }
			catch (Exception e)
			{
				while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
				Debug.LogError(e.GetType().Name + ": " + e.Message + " (in " + where + ")\n" + e.StackTrace);
			}
		}

		/// <summary>The enabled behaviours of active objects that are not being destroyed.</summary>
		static List<MonoBehaviour> Behaviours() =>
			Live().Where(g => g.activeInHierarchy && !g.dying).SelectMany(g => g.components.OfType<MonoBehaviour>().ToArray())
				.Where(mb => mb.m_Enabled && !mb.destroyed && !mb.dying).ToList();

		static void Broadcast(string message)
		{
			foreach (var mb in Behaviours().Where(mb => mb.started).ToList())
				if (!mb.destroyed && mb.go.activeInHierarchy && mb.m_Enabled) Call(mb, message, null);
		}

		static void RunStarts()
		{
			while (true)
			{
				var ready = Behaviours().Where(mb => mb.awoken && !mb.started).ToList();
				if (ready.Count == 0) return;
				foreach (var mb in ready)
				{
					if (mb.started || mb.destroyed) continue;
					mb.started = true;
					Call(mb, "Start", null);
				}
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat) =>
			invokes.Add(new InvokeEntry { target = mb, method = method, time = Time.time + time, repeat = repeat });

		internal static void CancelInvoke(MonoBehaviour mb, string method) =>
			invokes.RemoveAll(e => ReferenceEquals(e.target, mb) && (method == null || e.method == method));

		static void RunInvokes()
		{
			foreach (var e in invokes.Where(e => e.time <= Time.time + 1e-4f).OrderBy(e => e.time).ToList())
			{
				if (!invokes.Contains(e)) continue;
				if (e.repeat > 0) e.time += e.repeat; else invokes.Remove(e);
				if (!Call(e.target, e.method, null))
					Debug.LogError("Trying to Invoke method: " + e.target.GetType().Name + "." + e.method + " couldn't be called.");
			}
		}

		// ---------- input and physics ----------

		static void MouseEvents()
		{
			// Only OnMouseDown and OnMouseUp are sent here, unlike Unity, which also sends
			// OnMouseEnter, OnMouseOver, OnMouseExit, OnMouseDrag and OnMouseUpAsButton.
			if (Input.mouseDownThisFrame)
			{
				mouseTarget = null;
				foreach (var cam in Camera.All())
					if (Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out var hit))
					{
						mouseTarget = hit.transform.gameObject;
						break;
					}
				mouseTarget?.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			if (Input.mouseUpThisFrame && !(mouseTarget is null))
			{
				var target = mouseTarget;
				mouseTarget = null;
				if (!target.destroyed) target.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
			}
		}

		static void CheckTriggers()
		{
			var colliders = Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToList();
			var bodies = colliders.Where(c => !(c.go.rigidbody is null)).ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var body in bodies)
				foreach (var other in colliders)
				{
					if (ReferenceEquals(other.go, body.go) || !(body.isTrigger || other.isTrigger) || !body.Overlaps(other)) continue;
					now.Add((body, other));
					if (touching.Contains((body, other))) continue;
					// Only OnTriggerEnter is sent, when a pair first overlaps; a pair that keeps
					// touching or separates gets no message, unlike Unity, which also sends
					// OnTriggerStay and OnTriggerExit.
					body.go.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
					if (!other.destroyed) other.go.SendMessage("OnTriggerEnter", body, SendMessageOptions.DontRequireReceiver);
				}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
