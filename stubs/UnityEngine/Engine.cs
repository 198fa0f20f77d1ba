// Stand-in for the Unity 4 engine's player loop, as the host (example/) drives it: the scene's
// objects, Awake / OnEnable / Start / Update in the engine's order, Invoke and coroutines on scaled
// time, Destroy at the end of the frame, SendMessage by name, and the input the host reports.
// Nothing here is called by the game's scripts directly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		public static Action<string> Output;
		public static bool Loading;
		public static bool QuitRequested;
		public static int FrameCount;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static float time, realTime, deltaTime, timeScale = 1f;

		// Input as the host reports it.
		internal static readonly List<Touch> touches = new List<Touch>();
		internal static Vector3 acceleration;
		internal static readonly HashSet<string> keys = new HashSet<string>(), keysDown = new HashSet<string>();
		internal static bool mouseDown, mouseHeld, mouseUp;
		internal static Vector3 mousePosition;

		internal sealed class Pending
		{
			public readonly MonoBehaviour owner;
			public readonly string method;
			public readonly float due;
			public Pending(MonoBehaviour owner, string method, float due) { this.owner = owner; this.method = method; this.due = due; }
		}

		internal interface ITicking { void Tick(); }

		public static void Reset()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear(); invokes.Clear(); coroutines.Clear(); destroyQueue.Clear();
			time = realTime = deltaTime = 0f; timeScale = 1f; FrameCount = 0;
			QuitRequested = false; Loading = false;
			SetTouch(null, 0, 0); acceleration = Vector3.zero; SetKeys(null, false); SetMouse(false, false, false, 0, 0);
			Application.platform = RuntimePlatform.Android;
			PlayerPrefs.Load();
			Resources.cache.Clear();
			AndroidJavaObject.Calls.Clear();
		}

		public static void Print(string line)
		{
			if (Output != null) Output(line); else Console.WriteLine(line);
		}

		public static string Format(float f)
		{
			float r = (float)Math.Round(f, 3);
			if (r == 0f) r = 0f;
			return r.ToString("0.###", CultureInfo.InvariantCulture);
		}

		public static string Format(Vector3 v) { return "(" + Format(v.x) + ", " + Format(v.y) + ", " + Format(v.z) + ")"; }

		// The scene's start: every component made while Loading wakes, in the order it was made.
		public static void Start()
		{
			Loading = false;
			foreach (GameObject g in objects.ToList()) if (g && g.activeInHierarchy) foreach (Component c in g.components.ToList()) Wake(c);
		}

		public static void SetTouch(TouchPhase? phase, float x, float y)
		{
			touches.Clear();
			if (phase.HasValue) touches.Add(new Touch { phase = phase.Value, position = new Vector2(x, y) });
		}

		public static void SetAcceleration(float x) { acceleration = new Vector3(x, 0f, 0f); }

		public static void SetKeys(string name, bool down)
		{
			keys.Clear(); keysDown.Clear();
			if (name == null) return;
			keys.Add(name);
			if (down) keysDown.Add(name);
		}

		public static void SetMouse(bool down, bool held, bool up, float x, float y)
		{
			mouseDown = down; mouseHeld = held; mouseUp = up; mousePosition = new Vector3(x, y, 0f);
		}

		// Where several objects share a name, the first live one; a path a/b names b under a.
		public static GameObject Find(string path, bool activeOnly)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in objects)
			{
				if (!g || (activeOnly && !g.activeInHierarchy)) continue;
				Transform t = g.transform;
				bool match = true;
				for (int i = parts.Length - 1; i >= 0 && match; i--)
				{
					if (t == null || t.gameObject.name != parts[i]) match = false;
					else t = t.parent;
				}
				if (match) return g;
			}
			return null;
		}

		internal static bool IsEnginePart(Type t)
		{
			return t == typeof(Renderer) || t == typeof(Collider) || t == typeof(Rigidbody) || t == typeof(Animation) || t == typeof(AudioSource);
		}

		internal static GameObject Clone(GameObject source, Transform parent)
		{
			GameObject copy = new GameObject(source.name, true);
			copy.tag = source.tag; copy.layer = source.layer; copy.activeSelf = source.activeSelf;
			if (parent != null) copy.transform.SetParentLocal(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component d = (Component)clone.Invoke(c, null);
				d.gameObject = copy;
				Behaviour b = d as Behaviour;
				if (b != null) b.awoken = false;
				MonoBehaviour m = d as MonoBehaviour;
				if (m != null) m.started = false;
				copy.components.Add(d);
			}
			foreach (Transform child in source.transform.children.ToList()) Clone(child.gameObject, copy.transform);
			return copy;
		}

		internal static void Wake(Component c)
		{
			Behaviour b = c as Behaviour;
			if (b == null || c.destroyed) return;
			bool first = !b.awoken;
			b.awoken = true;
			if (first) Call(b, "Awake");
			if (b.enabled && c.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void WakeTree(GameObject g)
		{
			if (Loading || !g.inScene || !g.activeInHierarchy) return;
			foreach (Component c in g.components.ToList()) Wake(c);
			foreach (Transform child in g.transform.children.ToList()) WakeTree(child.gameObject);
		}

		internal static void Disable(GameObject g)
		{
			if (Loading) return;
			foreach (Component c in g.components.ToList())
			{
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken && b.enabled) Call(b, "OnDisable");
			}
			foreach (Transform child in g.transform.children.ToList()) if (child.gameObject.activeSelf) Disable(child.gameObject);
		}

		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
			return methodCache[key] = list.ToArray();
		}

		// Calls a method the scripts name by string; the engine logs what a script throws and goes on.
		internal static bool Call(Component target, string name)
		{
			MethodInfo m = Methods(target.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null) return false;
			Run(target, m, null);
			return true;
		}

		static void Run(Component target, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(target, args);
				IEnumerator routine = result as IEnumerator;
				if (routine != null && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, routine);
			}
			catch (TargetInvocationException e) { Error(e.InnerException); }
			catch (ArgumentException e) { Print("[error] " + target.GetType().Name + "." + m.Name + ": " + e.Message); }
		}

		public static void Error(Exception e)
		{
			string where = e.StackTrace == null ? "" : e.StackTrace.Split('\n')[0].Trim();
			Print("[error] " + e.GetType().Name + ": " + e.Message + " " + where);
		}

		public static Type ParameterType(GameObject g, string name)
		{
			foreach (Component c in g.components)
				foreach (MethodInfo m in Methods(c.GetType(), name))
					if (m.GetParameters().Length == 1) return m.GetParameters()[0].ParameterType;
			return null;
		}

		internal static void Send(GameObject g, string name, object value, bool hasValue, bool broadcast)
		{
			if (!g || !g.activeInHierarchy) return;
			List<GameObject> targets = new List<GameObject> { g };
			if (broadcast) for (int i = 0; i < targets.Count; i++) targets.AddRange(targets[i].transform.children.Select(t => t.gameObject).Where(o => o.activeInHierarchy));
			bool taken = false;
			foreach (GameObject target in targets)
				foreach (Component c in target.components.ToList())
				{
					if (!(c is MonoBehaviour) || c.destroyed) continue;
					MethodInfo[] ms = Methods(c.GetType(), name);
					MethodInfo m = hasValue ? ms.FirstOrDefault(x => x.GetParameters().Length == 1) ?? ms.FirstOrDefault() : ms.FirstOrDefault(x => x.GetParameters().Length == 0);
					if (m == null && ms.Length > 0)
					{
						taken = true;
						Print("[error] " + c.GetType().Name + "." + name + " needs a value, was sent none");
						continue;
					}
					if (m == null) continue;
					taken = true;
					Run(c, m, m.GetParameters().Length == 1 ? new[] { value } : null);
				}
			if (!taken) Print("[no receiver] " + g.name + " " + name);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.waiting = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Error(e); co.stack.Clear(); break; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) co.until = time + w.seconds;
				co.waiting = y ?? FrameCount;
				if (y == null || y is WaitForEndOfFrame) co.until = FrameCount;
				return;
			}
			co.done = true;
		}

		static bool Ready(Coroutine co)
		{
			if (co.waiting is WaitForSeconds) return time >= co.until - 0.0001f;
			if (co.waiting is Coroutine) return ((Coroutine)co.waiting).done;
			// A routine that yields WaitForEndOfFrame resumes in the next frame's coroutine pass,
			// unlike Unity, which resumes it at the end of the same frame.
			if (co.waiting is WaitForEndOfFrame) return true;
			return FrameCount > co.until;
		}

		// One frame of 1/30 s real time. A renderer behind the main camera (the plain view of
		// Camera.WorldToScreenPoint) is no longer seen: its scripts get OnBecameInvisible.
		public static void Frame()
		{
			FrameCount++;
			realTime += FrameTime;
			// Each frame advances time by the fixed FrameTime (scaled by timeScale), unlike Unity,
			// whose frame length varies from frame to frame.
			deltaTime = FrameTime * timeScale;
			time += deltaTime;
			List<MonoBehaviour> scripts = objects.Where(g => g && g.activeInHierarchy).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour s in scripts)
				if (!s.started && s.awoken && s.enabled && !s.destroyed && s.gameObject.activeInHierarchy) { s.started = true; Call(s, "Start"); }
			foreach (MonoBehaviour s in scripts)
				if (s.started && s.enabled && !s.destroyed && s.gameObject.activeInHierarchy) Call(s, "Update");
			Camera cam = Camera.main;
			if (cam != null)
				foreach (MonoBehaviour s in scripts)
				{
					if (s.destroyed || Methods(s.GetType(), "OnBecameInvisible").Length == 0) continue;
					// Visibility is only this z test against the main camera, unlike Unity, which
					// tests each renderer's bounds against every camera's view.
					bool seen = s.transform.position.z >= cam.transform.position.z;
					if (s.gameObject.seen && !seen) Call(s, "OnBecameInvisible");
					s.gameObject.seen = seen;
				}
			foreach (ITicking t in objects.Where(g => g && g.activeInHierarchy).SelectMany(g => g.components).OfType<ITicking>().ToList()) t.Tick();
			foreach (Pending p in invokes.Where(p => p.due <= time + 0.0001f).OrderBy(p => p.due).ToList())
			{
				invokes.Remove(p);
				if (p.owner) Call(p.owner, p.method);
			}
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done || !co.owner || !co.owner.gameObject.activeInHierarchy) { co.done = true; coroutines.Remove(co); continue; }
				if (Ready(co)) { Step(co); if (co.done) coroutines.Remove(co); }
			}
			DestroyPending();
		}

		internal static void DestroyPending()
		{
			foreach (Object o in destroyQueue.ToList())
			{
				GameObject g = o as GameObject;
				if (g != null)
				{
					if (g.destroyed) continue;
					if (g.activeInHierarchy) Disable(g);
					// A destroyed object's scripts get OnDisable (when it was active) but never
					// OnDestroy, unlike Unity, which calls OnDestroy on each destroyed script.
					Kill(g);
					if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				}
				else if (o is Component && !(o is Transform))
				{
					Component c = (Component)o;
					c.destroyed = true;
					// A destroyed component gets neither OnDisable nor OnDestroy here, unlike
					// Unity, which calls both on an enabled script it destroys.
					c.gameObject.components.Remove(c);
				}
			}
			destroyQueue.Clear();
			objects.RemoveAll(g => g.destroyed);
		}

		static void Kill(GameObject g)
		{
			g.destroyed = true;
			foreach (Component c in g.components) c.destroyed = true;
			foreach (Transform child in g.transform.children) Kill(child.gameObject);
		}
	}
}
