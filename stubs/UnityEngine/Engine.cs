// Stand-in for the Unity engine: the player loop (scenes, life cycle, frames, coroutines, destroys,
// Instantiate, mouse events, physics messages). The entry points the start program calls live here.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> all = new List<GameObject>();
		static readonly Dictionary<int, System.Action> scenes = new Dictionary<int, System.Action>();
		static readonly Dictionary<(System.Type, string), MethodInfo[]> methods = new Dictionary<(System.Type, string), MethodInfo[]>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		internal static bool loading;
		static int pendingLevel = -1;
		static GameObject hovered, pointed;
		static bool clickPending;

		/// Every line the engine shows a user goes through here.
		public static System.Action<string> Print = System.Console.WriteLine;
		public static int LoadedLevel { get; private set; }

		/// The live scene objects, in creation order.
		public static IEnumerable<GameObject> Objects
		{
			get { foreach (GameObject go in all.ToArray()) if (!go.destroyed && !go.prefab) yield return go; }
		}

		internal static void Register(GameObject go) { all.Add(go); }
		internal static bool IsLive(GameObject go) { return !go.prefab && !go.destroyed && all.Contains(go); }

		public static void RegisterScene(int index, System.Action build) { scenes[index] = build; }

		/// Takes a tree out of the scene: it gets no messages and Find does not see it.
		public static void MakePrefab(GameObject root)
		{
			root.prefab = true;
			foreach (Transform t in root.transform.children) MakePrefab(t.gameObject);
		}

		public static void Reset()
		{
			foreach (GameObject go in all.ToArray()) KillTree(go);
			all.Clear(); routines.Clear(); destroys.Clear(); touching.Clear();
			hovered = pointed = null; clickPending = false; pendingLevel = -1;
			Time.Reset(); Input.Clear(); GUI.Clear(); Screen.Reset();
		}

		public static void LoadLevel(int index)
		{
			foreach (GameObject go in all.ToArray())
				if (!go.transform.root.gameObject.persistent) KillTree(go);
			touching.Clear();
			hovered = pointed = null;
			int first = all.Count;
			loading = true;
			try { scenes[index](); }
			finally { loading = false; }
			LoadedLevel = index;
			Print("[engine] level " + index + " loaded");
			foreach (GameObject go in all.GetRange(first, all.Count - first))
				if (!go.prefab) foreach (Component c in go.components.ToArray()) Awaken(c);
		}

		/// <summary>
		/// No OnEnable follows Awake here, unlike Unity, which calls OnEnable right after Awake on
		/// enabled scripts.
		/// </summary>
		internal static void Awaken(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null || m.awoken) return;
			m.awoken = true;
			Call(m, "Awake", null);
		}

		static bool Runs(MonoBehaviour m) { return m.awoken && !m.destroyed && !m.owner.destroyed && !m.owner.prefab; }

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in all.ToArray())
				if (!go.destroyed && !go.prefab)
					foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}

		/// Starts every enabled script not yet started, and those that their Starts create.
		static void RunStarts()
		{
			for (bool again = true; again; )
			{
				again = false;
				foreach (MonoBehaviour m in Scripts())
					if (Runs(m) && m.enabled && !m.started)
					{
						m.started = again = true;
						object r = Call(m, "Start", null);
						if (r is IEnumerator) StartRoutine(m, (IEnumerator)r, null);
					}
			}
		}

		static void CallAll(string method)
		{
			RunStarts();
			foreach (MonoBehaviour m in Scripts()) if (Runs(m) && m.enabled && m.started) Call(m, method, null);
		}

		/// Calls a message method by name on one script, any visibility, base classes included.
		internal static object Call(MonoBehaviour target, string method, object arg)
		{
			System.Type type = target.GetType();
			var key = (type, method);
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (System.Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == method && mi.GetParameters().Length <= 1 && !list.Exists(o => o.GetBaseDefinition() == mi.GetBaseDefinition()))
							list.Add(mi);
				methods[key] = found = list.ToArray();
			}
			foreach (MethodInfo mi in found)
			{
				ParameterInfo[] ps = mi.GetParameters();
				if (ps.Length == 1 && (arg == null || !ps[0].ParameterType.IsInstanceOfType(arg))) continue;
				if (ps.Length == 0 && arg != null && System.Array.Exists(found, o => o.GetParameters().Length == 1 && o.GetParameters()[0].ParameterType.IsInstanceOfType(arg))) continue;
				try { return mi.Invoke(target, ps.Length == 1 ? new[] { arg } : null); }
				catch (TargetInvocationException e) { Report(e.InnerException, target); }
				return null;
			}
			return null;
		}

		static void Report(System.Exception e, MonoBehaviour where)
		{
			Print("[engine] " + e.GetType().Name + ": " + e.Message + " (in " + where.GetType().Name + ")");
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { routine = routine, methodName = name, owner = owner };
			if (routine == null) return c;
			routines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (System.Exception e) { Report(e, c.owner); more = false; }
			if (!more) { c.done = true; return; }
			c.wait = c.routine.Current;
			c.frame = Time.frameCount;
			if (c.wait is WaitForSeconds) c.until = Time.time + ((WaitForSeconds)c.wait).seconds;
		}

		static void Resume(System.Func<Coroutine, bool> ready)
		{
			RunStarts();
			foreach (Coroutine c in routines.ToArray())
			{
				if (c.done || !Runs(c.owner)) { c.done = true; continue; }
				if (ready(c)) Step(c);
			}
			routines.RemoveAll(c => c.done);
		}

		/// The pointer moves onto this live object (null: off any); Click also presses the button.
		public static void PointAt(GameObject go) { pointed = go; }
		public static void Click(GameObject go) { pointed = go; clickPending = true; }

		/// <summary>
		/// Each frame here is a fixed 1/60 s of game time, and Run rounds to whole frames (0.51 s
		/// gives 31), while Unity's frame length follows real elapsed time.
		/// </summary>
		public static void Run(float seconds)
		{
			int frames = (int)System.Math.Round(seconds * 60f);
			for (int i = 0; i < frames; i++) Frame();
		}

		/// One frame of 1/60 s.
		public static void Frame()
		{
			Input.BeginFrame();
			Time.Advance(1f / 60f);
			while (Time.fixedTime + Time.fixedDeltaTime <= Time.time + 1e-5f)
			{
				Time.BeginFixed();
				CallAll("FixedUpdate");
				PhysicsStep();
				Resume(c => c.wait is WaitForFixedUpdate);
				Time.EndFixed();
			}
			RunStarts();
			if (hovered != pointed)
			{
				if (hovered) hovered.SendMessage("OnMouseExit");
				hovered = pointed;
				if (hovered) hovered.SendMessage("OnMouseEnter");
			}
			if (hovered) hovered.SendMessage("OnMouseOver");
			if (hovered && clickPending) hovered.SendMessage("OnMouseDown");
			clickPending = false;
			// No LateUpdate pass comes after Update and its coroutines here, unlike Unity, which
			// calls LateUpdate on every enabled script each frame.
			CallAll("Update");
			Resume(c => (c.wait == null && c.frame < Time.frameCount) || (c.wait is WaitForSeconds && Time.time >= c.until - 1e-5f));
			GUI.BeginFrame();
			RunStarts();
			// Each script's OnGUI runs once a frame here; Unity calls it at least twice a frame,
			// for layout and repaint, and again for each input event.
			foreach (MonoBehaviour m in Scripts())
				if (Runs(m) && m.enabled && m.started) { GUI.BeginScript(); Call(m, "OnGUI", null); }
			GUI.EndFrame();
			Resume(c => c.wait is WaitForEndOfFrame);
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (Time.time >= d.Value - 1e-5f) { destroys.Remove(d); Kill(d.Key); }
			if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; LoadLevel(level); }
			Time.frameCount++;
		}

		internal static void RequestLevel(int index) { pendingLevel = index; }

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			Component c = obj as Component;
			if (c != null && !(c is Transform)) { c.destroyed = true; c.owner.components.Remove(c); return; }
			GameObject go = c != null ? c.owner : (GameObject)obj;
			if (go.transform.up_ != null) go.transform.up_.children.Remove(go.transform);
			KillTree(go);
		}

		/// <summary>
		/// Destroyed scripts get no OnDisable or OnDestroy call here, unlike Unity, which sends
		/// both.
		/// </summary>
		static void KillTree(GameObject go)
		{
			go.destroyed = true;
			all.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform t in go.transform.children) KillTree(t.gameObject);
		}

		/// Instantiate: copies the whole tree with its components and field values; references into
		/// the copied tree point at the copy.
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).owner;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> made = new List<GameObject>();
			GameObject copy = CopyTree(source, null, map, made);
			foreach (GameObject go in made)
				foreach (Component c in go.components)
				{
					if (!(c is Transform)) Remap(c, map);
					c.Cloned(map);
				}
			copy.transform.lp = position ?? source.transform.position;
			copy.transform.lr = rotation ?? source.transform.rotation;
			all.AddRange(made);
			if (!loading) foreach (GameObject go in made) foreach (Component c in go.components.ToArray()) Awaken(c);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map, List<GameObject> made)
		{
			GameObject go = new GameObject(source.name, false);
			go.tag = source.tag;
			made.Add(go);
			map[source] = go;
			map[source.transform] = go.transform;
			go.transform.lp = source.transform.lp;
			go.transform.lr = source.transform.lr;
			go.transform.up_ = parent;
			if (parent != null) parent.children.Add(go.transform);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component copy = (Component)c.ShallowCopy();
				copy.owner = go;
				MonoBehaviour m = copy as MonoBehaviour;
				if (m != null) m.awoken = m.started = false;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map, made);
			return go;
		}

		/// <summary>
		/// Remaps references in every instance field down to Object, private ones included; Unity's
		/// Instantiate carries over serialized fields only.
		/// </summary>
		static void Remap(Component c, Dictionary<object, object> map)
		{
			for (System.Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					object mapped;
					if (v is System.Array && !f.FieldType.IsValueType)
					{
						System.Array a = (System.Array)((System.Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) != null && map.TryGetValue(a.GetValue(i), out mapped)) a.SetValue(mapped, i);
						f.SetValue(c, a);
					}
					else if (v is Object && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
				}
		}

		/// <summary>
		/// Each collider counts as a sphere of Radius around Center, and bodies move by velocity
		/// alone, with no gravity or contact response; Unity tests the real shapes and applies
		/// gravity and contacts.
		/// </summary>
		static void PhysicsStep()
		{
			List<Collider> colliders = new List<Collider>();
			foreach (GameObject go in Objects)
			{
				Rigidbody rb = go.GetComponent<Rigidbody>();
				if (rb != null) go.transform.position += rb.velocity * Time.fixedDeltaTime;
				foreach (Component c in go.components) if (c is Collider && !c.destroyed) colliders.Add((Collider)c);
			}
			List<(Collider, Collider)> now = new List<(Collider, Collider)>();
			Vector3[] centers = colliders.ConvertAll(c => c.Center).ToArray();
			Rigidbody[] bodies = colliders.ConvertAll(c => c.attachedRigidbody).ToArray();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if ((bodies[i] == null && bodies[j] == null) || ReferenceEquals(bodies[i], bodies[j])) continue;
					if ((centers[i] - centers[j]).sqrMagnitude < (a.Radius + b.Radius) * (a.Radius + b.Radius)) now.Add((a, b));
				}
			// Pairs that came apart are told first, then the ones that touch.
			HashSet<(Collider, Collider)> previous = touching;
			touching = new HashSet<(Collider, Collider)>(now);
			// Only trigger pairs get an exit message here; Unity also sends OnCollisionExit when
			// solid colliders part.
			foreach ((Collider a, Collider b) in previous)
				if (!touching.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a && b)
				{
					Send(a, b, "OnTriggerExit", b);
					Send(b, a, "OnTriggerExit", a);
				}
			foreach ((Collider a, Collider b) in now)
			{
				bool stay = previous.Contains((a, b));
				if (a.isTrigger || b.isTrigger)
				{
					Send(a, b, stay ? "OnTriggerStay" : "OnTriggerEnter", b);
					Send(b, a, stay ? "OnTriggerStay" : "OnTriggerEnter", a);
				}
				else
				{
					Send(a, b, stay ? "OnCollisionStay" : "OnCollisionEnter", new Collision(b));
					Send(b, a, stay ? "OnCollisionStay" : "OnCollisionEnter", new Collision(a));
				}
			}
		}

		static void Send(Collider self, Collider other, string message, object arg)
		{
			if (!self || !other || self.owner.destroyed) return;
			self.owner.SendMessage(message, arg);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.owner != self.owner && !rb.owner.destroyed) rb.owner.SendMessage(message, arg);
		}
	}
}
