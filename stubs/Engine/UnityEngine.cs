// Stand-in for the Unity engine's core (namespace UnityEngine), written for this project: not Unity's code,
// and no renderer or physics. It holds the members the game's scripts call (objects, transforms, the frame
// loop with Invoke and coroutines, PlayerPrefs, Input, ...) and, in Engine, what a host needs to drive them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Marks the object to go at the end of the frame, as Unity does.</summary>
		public static void Destroy(Object obj)
		{
			if (obj != null) Engine.toDestroy.Add(obj);
		}

		/// <summary>Keeps the object's root through scene loads.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target is Component c ? c.gameObject : (GameObject)target;
			go.transform.root.gameObject.kept = true;
		}

		/// <summary>A copy of a GameObject (its name with "(Clone)", its active flag) placed in the scene.</summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = original as GameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.activeSelf = source.activeSelf;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy as T;
		}

		/// <summary>As in Unity, a destroyed object compares equal to null.</summary>
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	public sealed class GameObject : Object
	{
		public readonly Transform transform;
		public bool activeSelf = true;
		internal bool kept;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>A new object in the scene; with typeof(RectTransform) among the types its transform is a RectTransform.</summary>
		public GameObject(string name, params Type[] componentTypes)
		{
			this.name = name;
			transform = componentTypes.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
			foreach (Type type in componentTypes)
				if (type != typeof(RectTransform)) AddComponent(type);
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the component and, on an active object, calls its Awake.</summary>
		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy) Engine.Call(behaviour, "Awake");
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>The first active object of that name, or, for "parent/child", the child below an object of the first name.</summary>
		public static GameObject Find(string name)
		{
			string[] parts = name.Split('/');
			foreach (GameObject go in Engine.objects)
			{
				if (go.name != parts[0] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				for (int i = 1; i < parts.Length && t != null; i++) t = t.Find(parts[i]);
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		/// <summary>Setting the parent keeps the local position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		/// <summary>Turns in local space, by angles in degrees.</summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 translation) { position = position + rotation * translation; }

		/// <summary>The descendant at that "child/grandchild" path, active or not; null when there is none.</summary>
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke(string methodName, float time) { Engine.timers.Add(new Engine.Timer(this, methodName, Time.time + time, 0)); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.timers.Add(new Engine.Timer(this, methodName, Time.time + time, repeatRate));
		}

		public void CancelInvoke(string methodName) { Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName); }

		/// <summary>Runs the routine up to its first yield now; the engine resumes it in later frames.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			Engine.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public static void print(object message) { Debug.Log(message); }
	}

	/// <summary>A running routine: `yield return null` waits a frame, a yielded AsyncOperation waits until it is done.</summary>
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal int frame;
		internal bool finished;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal bool Ready { get { return frame < Engine.frameCount && !(routine.Current is AsyncOperation op && !op.isDone); } }

		internal void Step()
		{
			frame = Engine.frameCount;
			try { finished = !routine.MoveNext(); }
			catch (Exception e) { finished = true; Engine.LogException(owner, e); }
		}
	}

	public class AsyncOperation
	{
		public float progress;
		internal bool done;
		internal string scene;
		public bool isDone { get { return done; } }
	}

	/// <summary>What a host needs: the scene's objects, the frame loop, scene loads and the scenes it can build.</summary>
	public static class Engine
	{
		/// <summary>A frame's length in game time; Reset sets it back to 1/30 s.</summary>
		public static float frameTime = 1f / 30;
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string sceneName = "";
		public static int frameCount;
		public static bool quit;

		internal sealed class Timer
		{
			internal readonly MonoBehaviour owner;
			internal readonly string method;
			internal float due;
			internal readonly float repeat;
			internal Timer(MonoBehaviour owner, string method, float due, float repeat) { this.owner = owner; this.method = method; this.due = due; this.repeat = repeat; }
		}

		internal static readonly List<Timer> timers = new List<Timer>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static string pendingScene;

		/// <summary>One frame: Start where due, Update, due Invokes, coroutines, scene loads, then what was destroyed goes.</summary>
		public static void Step()
		{
			frameCount++;
			Time.deltaTime = frameTime;
			Time.time = (float)(frameCount * (double)frameTime);
			Input.NextFrame();
			MonoBehaviour[] live = objects.Where(go => go.activeInHierarchy).SelectMany(go => go.GetComponents<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour b in live)
				if (!b.started && !b.destroyed) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in live)
				if (!b.destroyed) Call(b, "Update");
			foreach (Timer timer in timers.ToArray())
			{
				if (timer.owner.destroyed) { timers.Remove(timer); continue; }
				if (timer.due > Time.time + 0.0001f) continue;
				if (timer.repeat > 0) timer.due += timer.repeat; else timers.Remove(timer);
				Call(timer.owner, timer.method);
			}
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.owner.destroyed) c.finished = true;
				else if (c.owner.gameObject.activeInHierarchy && c.Ready) c.Step();
			}
			coroutines.RemoveAll(c => c.finished);
			foreach (AsyncOperation op in loads.ToArray())
			{
				if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.3f); continue; }
				loads.Remove(op);
				LoadScene(op.scene);
				op.progress = 1;
				op.done = true;
			}
			if (pendingScene != null) { string scene = pendingScene; pendingScene = null; LoadScene(scene); }
			DestroyPending();
		}

		/// <summary>Runs frames for that many seconds of game time, or until Application.Quit.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / frameTime) && !quit; i++) Step();
		}

		/// <summary>Loads a scene now: the objects not kept go, and the scene's builder, if it has one, makes its objects.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.transform.root.gameObject.kept) DestroyNow(go);
			sceneName = name;
			Debug.Log("Loaded scene " + name);
			if (scenes.TryGetValue(name, out Action build)) build();
			else Debug.Log("Scene " + name + " is not part of this project: it loads empty");
			DestroyPending();
		}

		internal static AsyncOperation LoadAsync(string name)
		{
			AsyncOperation op = new AsyncOperation { scene = name };
			loads.Add(op);
			return op;
		}

		/// <summary>Empties the world: every object (kept ones too), timers, routines, loads, keys, PlayerPrefs and the clock.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) DestroyNow(go);
			timers.Clear(); coroutines.Clear(); loads.Clear(); toDestroy.Clear();
			pendingScene = null; sceneName = ""; quit = false; frameCount = 0; Time.time = 0; frameTime = 1f / 30;
			Input.Clear();
			PlayerPrefs.DeleteAll();
		}

		static void DestroyPending()
		{
			foreach (Object obj in toDestroy.ToArray())
			{
				if (obj is GameObject go) DestroyNow(go);
				else if (obj is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
			}
			toDestroy.Clear();
		}

		static void DestroyNow(GameObject go)
		{
			for (int i = go.transform.childCount - 1; i >= 0; i--) DestroyNow(go.transform.GetChild(i).gameObject);
			go.transform.parent = null;
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
		}

		/// <summary>Calls a script's method by name, if it has one; an exception is logged and the frame goes on.</summary>
		internal static void Call(MonoBehaviour behaviour, string method)
		{
			MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (info == null) return;
			try { info.Invoke(behaviour, null); }
			catch (TargetInvocationException e) { LogException(behaviour, e.InnerException); }
		}

		public static void LogException(Object source, Exception e)
		{
			Console.WriteLine("Exception in " + source.GetType().Name + " on " + source.name + ": " + e);
		}
	}

	public static class Time
	{
		public static float deltaTime;
		public static float time;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception exception) { Console.WriteLine(exception); }
	}

	/// <summary>Saved settings, held in memory for the run. A missing key reads 0.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static void DeleteAll() { ints.Clear(); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		/// <summary>From min up to max, max excluded.</summary>
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
		}

		/// <summary>Ends the host's run.</summary>
		public static void Quit()
		{
			Debug.Log("Application.Quit");
			Engine.quit = true;
		}
	}

	public enum KeyCode { Return, KeypadEnter }

	/// <summary>Keys the host presses: down in the next frame, up in the frame after.</summary>
	public static class Input
	{
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static void Press(KeyCode key) { pressed.Add(key); }
		internal static void NextFrame() { up = down; down = pressed; pressed = new HashSet<KeyCode>(); }
		internal static void Clear() { pressed.Clear(); down.Clear(); up.Clear(); }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}
}
