// Stand-in for the game engine's object model (namespace UnityEngine): objects, components, behaviours,
// messages, coroutines and Invoke, and EngineHost, the few calls a host makes to step frames, pass on
// input and deliver contacts. Nothing is rendered and no physics is simulated. A frame runs Start once
// for each new behaviour on an active object, then Update, then the Invokes and coroutine waits that are
// due; waits count scaled time. Only the members the game's scripts call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj, float t)
		{
			EngineHost.Schedule(null, t, () => EngineHost.Remove(obj as GameObject));
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			EngineHost.objects.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform => GetComponent<Transform>();

		public void SetActive(bool value)
		{
			activeSelf = value;
			// As in the engine, deactivating an object stops the coroutines its behaviours run.
			if (!value) EngineHost.timers.RemoveAll(t => t.routine && t.owner.gameObject == this);
		}

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			// A RectTransform takes the place of the plain Transform, as in the engine.
			if (component is Transform) components.RemoveAll(c => c is Transform);
			components.Add(component);
			if (component is MonoBehaviour behaviour) EngineHost.behaviours.Add(behaviour);
			return component;
		}

		public void SendMessage(string methodName) => Send(methodName);

		public void SendMessage(string methodName, object value) => Send(methodName, value);

		void Send(string methodName, params object[] args)
		{
			if (!Deliver(methodName, args)) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
		}

		// Calls the method, public or private, on every behaviour of this object that has it.
		internal bool Deliver(string methodName, params object[] args)
		{
			bool found = false;
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray())
			{
				var method = EngineHost.Find(behaviour.GetType(), methodName, args.Length);
				if (method == null) continue;
				found = true;
				EngineHost.Call(behaviour, method, args);
			}
			return found;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine) => EngineHost.Advance(this, routine);

		public void Invoke(string methodName, float time)
		{
			var method = EngineHost.Find(GetType(), methodName, 0);
			EngineHost.Schedule(this, time, () => EngineHost.Call(this, method), methodName);
		}

		public void CancelInvoke(string methodName) => EngineHost.timers.RemoveAll(t => t.owner == this && t.invoke == methodName);

		public static void print(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>
	/// The host's side of the engine: the scene's objects, the frame step, input for one frame,
	/// contacts and application messages.
	/// </summary>
	public static class EngineHost
	{
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Timer> timers = new List<Timer>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static double now;
		static long order;
		static int frame;

		internal class Timer
		{
			public double due;
			public long order;
			public int frame;
			public MonoBehaviour owner;
			public string invoke;
			public bool routine;
			public Action run;
		}

		internal static void Schedule(MonoBehaviour owner, float delay, Action run, string invoke = null, bool routine = false)
		{
			timers.Add(new Timer { due = now + delay, order = order++, frame = frame, owner = owner, invoke = invoke, routine = routine, run = run });
		}

		// Runs a coroutine to its next yield; WaitForSeconds resumes it once that much scaled time has
		// passed, anything else on the next frame.
		internal static void Advance(MonoBehaviour owner, IEnumerator routine)
		{
			try
			{
				if (!routine.MoveNext()) return;
			}
			catch (Exception e)
			{
				Log(e);
				return;
			}
			float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
			Schedule(owner, wait, () => Advance(owner, routine), null, true);
		}

		internal static MethodInfo Find(Type type, string name, int parameters)
		{
			if (methods.TryGetValue((type, name, parameters), out var found)) return found;
			for (var t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			return methods[(type, name, parameters)] = found;
		}

		internal static void Call(MonoBehaviour target, MethodInfo method, params object[] args)
		{
			try
			{
				method?.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Log(e.InnerException);
			}
		}

		// Prints an exception in a script as the engine's console does; the run goes on.
		static void Log(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);

		internal static void Remove(GameObject gameObject)
		{
			gameObject.SetActive(false);
			objects.Remove(gameObject);
			behaviours.RemoveAll(b => b.gameObject == gameObject);
			timers.RemoveAll(t => t.owner != null && t.owner.gameObject == gameObject);
		}

		/// <summary>One frame of 1/60 s.</summary>
		public static void Step()
		{
			Time.deltaTime = Time.timeScale / 60f;
			now += Time.deltaTime;
			frame++;
			var list = behaviours.ToArray();
			foreach (var b in list.Where(b => b.gameObject.activeSelf && !b.started))
			{
				b.started = true;
				Call(b, Find(b.GetType(), "Start", 0));
			}
			foreach (var b in list.Where(b => b.gameObject.activeSelf && b.started)) Call(b, Find(b.GetType(), "Update", 0));
			foreach (var t in timers.Where(t => t.frame < frame && t.due <= now + 1e-6).OrderBy(t => t.due).ThenBy(t => t.order).ToList())
				if (timers.Remove(t)) t.run();
			Input.Clear();
		}

		/// <summary>A key held for one frame: down on this frame, up on the next.</summary>
		public static void Press(string key)
		{
			Input.keysDown.Add(key);
			Step();
			Input.keysUp.Add(key);
			Step();
		}

		/// <summary>A touch that begins on one frame and ends on the next.</summary>
		public static void Tap()
		{
			Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
			Step();
			Input.touches = new[] { new Touch { phase = TouchPhase.Ended } };
			Step();
		}

		/// <summary>A mouse drag of dx pixels sideways over two frames.</summary>
		public static void Drag(float dx)
		{
			Input.mousePosition = new Vector3(400, 600, 0);
			Input.mouseDown = true;
			Step();
			Input.mousePosition = new Vector3(400 + dx, 600, 0);
			Input.mouseUp = true;
			Step();
		}

		/// <summary>Two active objects collide: each gets OnCollisionEnter with the other.</summary>
		public static void Collide(GameObject a, GameObject b)
		{
			if (!a.activeSelf || !b.activeSelf) return;
			a.Deliver("OnCollisionEnter", new Collision(b));
			b.Deliver("OnCollisionEnter", new Collision(a));
		}

		/// <summary>Two active objects meet or part as triggers: each gets the message with the other's collider.</summary>
		public static void Trigger(string message, GameObject a, GameObject b)
		{
			if (!a.activeSelf || !b.activeSelf) return;
			a.Deliver(message, b.GetComponent<Collider>());
			b.Deliver(message, a.GetComponent<Collider>());
		}

		/// <summary>An application message (OnApplicationPause) to every active object.</summary>
		public static void Broadcast(string message, object value)
		{
			foreach (var o in objects.Where(o => o.activeSelf).ToArray()) o.Deliver(message, value);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	// The scripts import this namespace and use nothing from it.
	class Unused { }
}

namespace UnityEngine.Experimental
{
	// The scripts import this namespace and use nothing from it.
	class Unused { }
}
