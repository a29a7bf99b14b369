// Stand-in for the Unity engine's object model and frame loop: scenes of GameObjects, the
// messages that the engine sends to scripts (Awake, OnEnable, Start, Update, OnDisable) and
// coroutines. It renders nothing; what an object shows is what its components say (ToString).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The engine's part: registered scenes, the current scene's objects and the frames.</summary>
	public static class Engine
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> running = new List<Coroutine>();
		static List<Action> later = new List<Action>();
		static string pending;
		internal static bool loading;
		public static bool quit;
		public static string scene;
		internal static int frame;

		public static void Register(string name, Action build) { scenes[name] = build; }

		public static IEnumerable<GameObject> Objects { get { return objects; } }
		public static IEnumerable<GameObject> Roots { get { return objects.Where(o => o.transform.parent == null); } }

		/// <summary>Builds the scene with every field set, then sends Awake and OnEnable to what is active.</summary>
		public static void Load(string name)
		{
			running.Clear();
			objects = new List<GameObject>();
			loading = true;
			scenes[name]();
			loading = false;
			scene = name;
			foreach (GameObject o in Roots.ToList())
				if (o.activeSelf) o.Activate();
		}

		internal static void LoadAtEndOfFrame(string name) { pending = name; }

		/// <summary>Runs an action at the start of the next frame.</summary>
		public static void Later(Action action) { later.Add(action); }

		/// <summary>Like the engine, an exception in a script is logged and the frame goes on.</summary>
		public static object Catch(Func<object> f)
		{
			try
			{
				return f();
			}
			catch (Exception e)
			{
				Debug.Log(e.GetBaseException());
				return null;
			}
		}

		static void Catch(Action a) { Catch(() => { a(); return null; }); }

		public static void Frame()
		{
			frame++;
			Time.time += Time.deltaTime;
			List<Action> due = later;
			later = new List<Action>();
			foreach (Action a in due) Catch(a);
			List<MonoBehaviour> live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Behaviours).ToList();
			foreach (MonoBehaviour b in live)
			{
				if (b.started || !b.isActiveAndEnabled) continue;
				b.started = true;
				IEnumerator routine = b.Send("Start") as IEnumerator;
				if (routine != null) b.StartCoroutine(routine);
			}
			foreach (MonoBehaviour b in live)
				if (b.isActiveAndEnabled) b.Send("Update");
			bool moved = true;
			while (moved)
			{
				moved = false;
				foreach (Coroutine c in running.ToList())
					if (c.Ready) { c.Step(); moved = true; }
			}
			if (pending != null)
			{
				string name = pending;
				pending = null;
				Load(name);
			}
		}
	}

	public class Object
	{
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			GameObject go = original as GameObject;
			// Unlike Unity, where instantiating a component copies its whole GameObject and
			// returns the copy's component, this stub gives a shallow copy that is attached to
			// nothing and still names the original's gameObject.
			if (go == null) return (Object)original.MemberwiseClone();
			GameObject copy = go.Copy(go.name + "(Clone)", null);
			if (!Engine.loading && copy.activeSelf) copy.Activate();
			return copy;
		}

		/// <summary>Takes the object and its children out of the scene, at once.</summary>
		public static void Destroy(Object obj)
		{
			// Unlike Unity, which also destroys components and assets, any object that is not a
			// GameObject throws InvalidCastException here. Unity also sends OnDisable and
			// OnDestroy and stops the object's coroutines; this stub sends no message and leaves
			// those coroutines in Engine.running, so frames keep stepping them.
			GameObject go = (GameObject)obj;
			go.transform.SetParent(null, false);
			Engine.objects.RemoveAll(go.Tree().ToList().Contains);
		}
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; private set; }

		public GameObject(string name) : this(name, typeof(Transform)) { }

		/// <summary>A UI object passes typeof(RectTransform) to get one as its transform.</summary>
		public GameObject(string name, Type transformType)
		{
			this.name = name;
			activeSelf = true;
			transform = (Transform)Attach((Component)Activator.CreateInstance(transformType));
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal IEnumerable<MonoBehaviour> Behaviours { get { return components.OfType<MonoBehaviour>().ToList(); } }

		public IEnumerable<Component> Components { get { return components; } }

		Component Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = (T)Attach(new T());
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !Engine.loading && activeInHierarchy) b.Activate();
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
			{
				T t = c as T;
				if (t != null) return t;
			}
			return null;
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (Engine.loading) return;
			if (!was && activeInHierarchy) Activate();
			else if (was && !activeInHierarchy) Deactivate();
		}

		internal void Activate()
		{
			foreach (AudioSource a in components.OfType<AudioSource>().Where(a => a.playOnAwake && a.enabled)) a.Play();
			foreach (MonoBehaviour b in Behaviours) b.Activate();
			foreach (Transform child in transform.Children.ToList())
				if (child.gameObject.activeInHierarchy) child.gameObject.Activate();
		}

		void Deactivate()
		{
			foreach (MonoBehaviour b in Behaviours) b.Deactivate();
			foreach (Transform child in transform.Children.ToList())
				if (child.gameObject.activeSelf) child.gameObject.Deactivate();
		}

		internal GameObject Copy(string copyName, Transform parent)
		{
			GameObject copy = new GameObject(copyName, transform.GetType());
			copy.activeSelf = activeSelf;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components)
				if (!(c is Transform)) copy.Attach(c.Clone());
			foreach (Transform child in transform.Children)
				child.gameObject.Copy(child.name, copy.transform);
			return copy;
		}

		internal IEnumerable<GameObject> Tree()
		{
			return new[] { this }.Concat(transform.Children.SelectMany(c => c.gameObject.Tree()));
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { base.name = value; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }

		internal virtual Component Clone() { return (Component)MemberwiseClone(); }

		/// <summary>
		/// Gives an empty string, unlike Unity, whose ToString gives the object's name followed by
		/// its type in parentheses.
		/// </summary>
		public override string ToString() { return ""; }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();
		bool awoken, onEnabled;
		internal bool started;

		/// <summary>Sends an engine message (a method of that name, public or not) and returns its result.</summary>
		public object Send(string message, params object[] args)
		{
			string key = GetType().FullName + "." + message;
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
				messages[key] = m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : Engine.Catch(() => m.Invoke(this, args));
		}

		internal void Activate()
		{
			if (!awoken)
			{
				awoken = true;
				Send("Awake");
			}
			if (enabled && !onEnabled && gameObject.activeInHierarchy)
			{
				onEnabled = true;
				Send("OnEnable");
			}
		}

		internal void Deactivate()
		{
			foreach (Coroutine c in Engine.running.Where(c => c.owner == this)) c.stopped = true;
			Engine.running.RemoveAll(c => c.owner == this);
			if (!onEnabled) return;
			onEnabled = false;
			Send("OnDisable");
		}

		/// <summary>Runs the routine to its first yield at once; the frames resume it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.Log("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			Engine.running.Add(c);
			c.Step();
			return c;
		}

		internal override Component Clone()
		{
			MonoBehaviour b = (MonoBehaviour)base.Clone();
			b.awoken = b.onEnabled = b.started = false;
			return b;
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done, stopped;
		object wait;
		int resumeFrame;
		float resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		internal bool Ready
		{
			get
			{
				if (done || stopped) return false;
				Coroutine inner = wait as Coroutine;
				if (inner != null) return inner.done || inner.stopped;
				if (wait is WaitForSeconds) return Time.time >= resumeTime;
				return Engine.frame >= resumeFrame;
			}
		}

		internal void Step()
		{
			if (!(bool)(Engine.Catch(() => routine.MoveNext()) ?? false) || stopped)
			{
				done = true;
				Engine.running.Remove(this);
				return;
			}
			wait = routine.Current;
			resumeFrame = Engine.frame + 1;
			WaitForSeconds w = wait as WaitForSeconds;
			if (w != null) resumeTime = Time.time + w.seconds;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
}
