// Stand-in for the Unity engine (UnityEngine): behaviours, their messages, coroutines and the frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// A running coroutine: a stack of enumerators (nested ones on top) and what it waits for.
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal string method;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;

		// Runs until the next wait; done when the outermost enumerator ends.
		internal void Advance()
		{
			try
			{
				while (!done && stack.Count > 0)
				{
					IEnumerator top = stack.Peek();
					if (!top.MoveNext()) { stack.Pop(); continue; }
					if (done) return;
					if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
					wait = top.Current;
					frame = Engine.frame;
					if (wait is WaitForSeconds w) until = Time.time + w.seconds;
					return;
				}
			}
			catch (Exception e)
			{
				Engine.Log(e.ToString());
			}
			done = true;
		}

		internal bool Ready()
		{
			if (frame >= Engine.frame) return false;
			if (wait is WaitForSeconds) return Time.time >= until - 1e-4f;
			if (wait is WWW www) { www.task.Wait(); return true; }
			return true;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, live;

		// Brings the behaviour's messages up to date with its object's activity and its enabled flag:
		// Awake the first time the object is active (deferred while Engine.Loading), OnEnable/OnDisable
		// as it starts or stops running; deactivating the object stops its coroutines.
		internal void Sync()
		{
			if (destroyed) return;
			if (!gameObject.activeInHierarchy)
			{
				if (live) { live = false; Engine.Send(this, "OnDisable"); }
				StopAllCoroutines();
				return;
			}
			if (!awoken)
			{
				if (Engine.Loading) { if (!Engine.waiting.Contains(this)) Engine.waiting.Add(this); return; }
				awoken = true;
				Engine.Send(this, "Awake");
			}
			bool run = enabled && gameObject.activeInHierarchy && !destroyed;
			if (run && !live) { live = true; Engine.Send(this, "OnEnable"); }
			else if (!run && live) { live = false; Engine.Send(this, "OnDisable"); }
		}

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return Engine.StartRoutine(this, routine, null); }

		// Started this way, it can be stopped by StopCoroutine(methodName).
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.Find(GetType(), methodName, 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Debug.Log("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Engine.StartRoutine(this, (IEnumerator)m.Invoke(this, null), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in Engine.routines)
				if (c.owner == (object)this && c.method == methodName) c.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Engine.routines)
				if (c.owner == (object)this) c.done = true;
		}
	}

	// Stand-in-only: what the host calls to run the engine (frames, reset, input, screen, log).
	public static class Engine
	{
		public const float FrameTime = 0.02f;
		internal static int frame;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<MonoBehaviour> waiting = new List<MonoBehaviour>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Object> doomed = new List<Object>();
		static List<(int frame, Action action)> later = new List<(int, Action)>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool loading;

		public static event Action Resetting;
		public static Action<string> LogSink = Console.WriteLine;
		public static string PendingLevel;
		public static bool QuitRequested;

		public static void Log(string line) { if (LogSink != null) LogSink(line); }

		// Makes the object and its children a prefab: an asset outside the scene that never runs and that
		// Instantiate copies into the scene.
		public static void MakePrefab(GameObject go) { GameObject.ChangeActivity(go, () => go.prefab = true); }

		public static IEnumerable<GameObject> AllObjects { get { return objects.ToArray(); } }

		// While true, Awake/OnEnable of new behaviours wait; set false, they run in creation order.
		public static bool Loading
		{
			get { return loading; }
			set
			{
				loading = value;
				if (value) return;
				MonoBehaviour[] list = waiting.ToArray();
				waiting.Clear();
				foreach (MonoBehaviour b in list) b.Sync();
			}
		}

		public static void Frame()
		{
			frame++;
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && !b.started && !b.destroyed) { b.started = true; Send(b, "Start"); }
			foreach (var message in later.ToArray())
				if (message.frame <= frame)
				{
					later.Remove(message);
					try { message.action(); }
					catch (Exception e) { Log((e is TargetInvocationException t ? t.InnerException : e).ToString()); }
				}
			Each("FixedUpdate");
			Physics.Step(FrameTime);
			Each("Update");
			foreach (Coroutine c in routines.ToArray())
			{
				if (!c.done && c.Ready()) c.Advance();
			}
			routines.RemoveAll(c => c.done);
			Each("LateUpdate");
			for (int i = 0; i < doomed.Count; i++) Remove(doomed[i]);
			doomed.Clear();
			Input.EndFrame();
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.live && b.started && !b.destroyed) Send(b, message);
		}

		static void Remove(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				foreach (Transform t in g.transform.children.ToArray()) Remove(t.gameObject);
				foreach (Component c in g.components.ToArray()) Remove(c);
				if (g.transform.m_Parent != null) g.transform.m_Parent.children.Remove(g.transform);
				objects.Remove(g);
				g.destroyed = true;
			}
			else if (o is Component c)
			{
				if (c is MonoBehaviour b)
				{
					if (b.live) { b.live = false; Send(b, "OnDisable"); }
					b.StopAllCoroutines();
					behaviours.Remove(b);
				}
				if (!(c is Transform)) c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else o.destroyed = true;
		}

		// An outside SDK's message: it arrives that many seconds later, never in the frame of the call.
		public static void Later(float seconds, Action action)
		{
			later.Add((frame + Math.Max(1, (int)Math.Round(seconds / FrameTime)), action));
		}

		// Frames for that long; returns early once the game asks to quit or to load a level.
		public static void Run(float seconds)
		{
			int n = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < n && !QuitRequested && PendingLevel == null; i++) Frame();
		}

		// Destroys every object now (no messages), clears coroutines, input and time.
		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			waiting.Clear();
			routines.Clear();
			doomed.Clear();
			later.Clear();
			loading = false;
			frame = 0;
			PendingLevel = null;
			QuitRequested = false;
			Physics.Reset();
			Input.Reset();
			if (Resetting != null) Resetting();
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, method = method };
			c.stack.Push(routine);
			routines.Add(c);
			c.Advance();
			return c;
		}

		// The most derived method of that name with that many parameters, any visibility.
		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name, parameters), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			return methods[(type, name, parameters)] = found;
		}

		internal static void Send(object target, string name) { Invoke(target, Find(target.GetType(), name, 0), null); }

		// With eitherArity (SendMessage), a method taking the value or one taking nothing will do.
		internal static void Send(object target, string name, object value, bool eitherArity)
		{
			Type t = target.GetType();
			MethodInfo m = Find(t, name, 1);
			if (eitherArity && (m == null || value == null)) m = Find(t, name, 0) ?? m;
			if (m != null) Invoke(target, m, m.GetParameters().Length == 0 ? null : new object[] { value });
		}

		// Calls the method as the engine would: an exception is logged and the frame goes on; a
		// returned IEnumerator runs as a coroutine of the behaviour.
		static void Invoke(object target, MethodInfo m, object[] args)
		{
			if (m == null) return;
			object result;
			try { result = m.Invoke(target, args); }
			catch (TargetInvocationException e) { Log(e.InnerException.ToString()); return; }
			if (result is IEnumerator routine && target is MonoBehaviour b) StartRoutine(b, routine, null);
		}

		public static void SetMousePosition(float x, float y) { Input.mouse = new Vector3(x, y, 0); }

		public static void SetMouseButton(bool down)
		{
			if (down && !Input.button) Input.buttonDown = true;
			if (!down && Input.button) Input.buttonUp = true;
			Input.button = down;
		}

		public static void SetKey(string name, bool held) { if (held) Input.keys.Add(name); else Input.keys.Remove(name); }
		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

		public static void SetTouch(int fingerId, float x, float y)
		{
			int i = Input.touchList.FindIndex(t => t.fingerId == fingerId);
			Vector2 p = new Vector2(x, y);
			if (i < 0) { Input.touchList.Add(new Touch(fingerId, p, TouchPhase.Began)); return; }
			Touch old = Input.touchList[i];
			bool moved = old.position.x != x || old.position.y != y;
			Input.touchList[i] = new Touch(fingerId, p, old.phase == TouchPhase.Began ? TouchPhase.Began : moved ? TouchPhase.Moved : old.phase);
		}

		public static void LiftTouch(int fingerId)
		{
			int i = Input.touchList.FindIndex(t => t.fingerId == fingerId);
			if (i >= 0) Input.touchList[i] = new Touch(fingerId, Input.touchList[i].position, TouchPhase.Ended);
		}

		public static void SetScreen(int width, int height, float dpi) { Screen.w = width; Screen.h = height; Screen.d = dpi; }
		public static void SetPlatform(RuntimePlatform platform) { Application.m_Platform = platform; }
		public static void SetDataPath(string path) { Application.m_DataPath = path; }
		public static void Seed(int seed) { Random.rng = new System.Random(seed); }
	}
}
