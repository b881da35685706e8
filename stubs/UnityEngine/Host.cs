// Stand-in for the Unity 4 player's frame loop, and for UnityEngine's Time, Input, Application, Screen
// and Debug. Host is the stand-in's own face to the program that plays the engine's part (example/):
// it registers the scenes, sets the input of each frame and steps the frames. Nothing is drawn and no
// sound is heard; what a player would notice is written to Host.Output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Scene loads, Debug.Log lines, logged errors and sounds played.</summary>
		public static Action<string> Output = Console.WriteLine;

		/// <summary>The text of each GUI.Label drawn in the last frame.</summary>
		public static readonly List<string> Labels = new List<string>();

		public static bool quit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> doomed = new List<GameObject>();
		internal static bool loading;
		internal static int frame, pendingLevel = -1, guiGroups;
		internal static float levelStart;
		static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static HashSet<string> lastHeld = new HashSet<string>();

		public static IEnumerable<GameObject> Objects => objects;
		public static string SceneName => scenes[Application.loadedLevel].name;

		/// <summary>Adds a scene to the build order; build makes its objects, as the scene file would.</summary>
		public static void Register(string name, Action build) => scenes.Add((name, build));

		public static void ClearScenes() => scenes.Clear();

		internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

		/// <summary>A prefab: the object and its children leave the scene, to be cloned by Instantiate.</summary>
		public static GameObject Asset(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children)
				Asset(child.gameObject);
			return prefab;
		}

		/// <summary>Starts a run afresh at the given scene: time, input and Random start over.</summary>
		public static void Start(int level)
		{
			frame = 0;
			quit = false;
			Random.source = new System.Random(0);
			lastHeld = new HashSet<string>();
			Input.Set(lastHeld, lastHeld, lastHeld, new Dictionary<string, float>());
			pendingLevel = level;
			LoadPending();
		}

		/// <summary>Runs frames with these buttons, keys and axes held: each is down on the first frame and
		/// up on the frame after the last.</summary>
		public static void Step(int frames, ICollection<string> held, IDictionary<string, float> axes)
		{
			var none = new HashSet<string>();
			for (int i = 0; i < frames && !quit; i++)
			{
				Input.Set(held, i == 0 ? held : none, i == 0 ? lastHeld : none, axes);
				Frame();
			}
			lastHeld = new HashSet<string>(held);
		}

		/// <summary>One frame in Unity's order: Start, FixedUpdate, physics, Update, coroutines, OnGUI,
		/// then the removals and the level load that the frame asked for.</summary>
		static void Frame()
		{
			List<MonoBehaviour> scripts = Live().OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour script in scripts)
				if (!script.started && Alive(script))
				{
					script.started = true;
					Call(script, "Start");
				}
			Each(scripts, "FixedUpdate");
			Physics.Step();
			Each(scripts, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && (!Running(c.owner) || Ready(c)))
					Advance(c);
			coroutines.RemoveAll(c => c.done);
			Labels.Clear();
			foreach (MonoBehaviour script in scripts)
				if (Alive(script))
				{
					Call(script, "OnGUI");
					if (guiGroups != 0)
						Debug.LogError("GUI Error: BeginGroup and EndGroup unbalanced in " + script.GetType().Name);
					guiGroups = 0;
				}
			foreach (GameObject o in doomed.ToArray())
				Remove(o);
			doomed.Clear();
			frame++;
			if (pendingLevel >= 0)
				LoadPending();
		}

		/// <summary>Components of the active objects, and of those only the enabled scripts.</summary>
		internal static IEnumerable<Component> Live() =>
			objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).Where(c => !(c is Behaviour b) || b.enabled).ToList();

		static bool Alive(MonoBehaviour script) => script.enabled && Running(script);

		/// <summary>Coroutines go on while their script's object is live and active, enabled or not.</summary>
		static bool Running(MonoBehaviour script) => !script.destroyed && script.gameObject.activeInHierarchy;

		static void Each(List<MonoBehaviour> scripts, string message)
		{
			foreach (MonoBehaviour script in scripts)
				if (Alive(script))
					Call(script, message);
		}

		static void LoadPending()
		{
			Application.loadedLevel = pendingLevel;
			pendingLevel = -1;
			foreach (GameObject o in objects.ToArray())
				Remove(o);
			coroutines.Clear();
			Physics.touching.Clear();
			levelStart = Time.time;
			Output("scene: " + SceneName);
			loading = true;
			scenes[Application.loadedLevel].build();
			loading = false;
			foreach (GameObject o in objects.ToArray())
				Awake(o);
		}

		static void Remove(GameObject o)
		{
			o.destroyed = true;
			objects.Remove(o);
			o.transform.parentTransform?.children.Remove(o.transform);
			foreach (Component c in o.components)
				c.destroyed = true;
			foreach (Transform child in o.transform.children.ToArray())
				Remove(child.gameObject);
		}

		internal static void Awake(GameObject o)
		{
			foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
				Awake(script);
			foreach (Transform child in o.transform.children.ToList())
				Awake(child.gameObject);
		}

		internal static void Awake(MonoBehaviour script)
		{
			if (script.awoken)
				return;
			script.awoken = true;
			Call(script, "Awake");
		}

		internal static GameObject Clone(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			GameObject clone = CopyTree(original, map);
			foreach (Object copy in map.Values)
			{
				for (Type t = copy.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue(copy) is Object target && map.TryGetValue(target, out Object mapped))
							f.SetValue(copy, mapped);
				copy.Cloned(map);
			}
			clone.transform.parentTransform = null;
			clone.name = original.name + "(Clone)";
			return clone;
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = (GameObject)original.Copy();
			map[original] = copy;
			objects.Add(copy);
			foreach (Component c in original.components)
				map[c] = c.Copy();
			foreach (Transform child in original.transform.children)
				CopyTree(child.gameObject, map);
			return copy;
		}

		/// <summary>Calls the method on each script of the object; false when none has it.</summary>
		internal static bool Message(GameObject o, string name, params object[] args)
		{
			bool found = false;
			foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToList())
				found |= Call(script, name, args);
			return found;
		}

		/// <summary>An exception is logged and the frame goes on; a method that returns IEnumerator starts
		/// as a coroutine.</summary>
		static bool Call(MonoBehaviour script, string name, params object[] args)
		{
			Type type = script.GetType();
			if (!methods.TryGetValue((type, name, args.Length), out MethodInfo method))
				methods[(type, name, args.Length)] = method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
			if (method == null)
				return false;
			try
			{
				if (method.Invoke(script, args) is IEnumerator routine)
					StartCoroutine(script, routine);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + type.Name + "." + name + ")");
			}
			return true;
		}

		/// <summary>Runs the coroutine to its first yield at once, as Unity does.</summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static bool Ready(Coroutine c)
		{
			if (c.wait is Coroutine inner)
				return inner.done;
			if (c.wait is WaitForSeconds w)
				return Time.time >= c.since + w.seconds - 1e-4f;
			return frame > c.frame;
		}

		static void Advance(Coroutine c)
		{
			try
			{
				if (!Running(c.owner) || !c.routine.MoveNext())
				{
					c.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e.GetType().Name + ": " + e.Message + " (coroutine of " + c.owner.GetType().Name + ")");
				c.done = true;
				return;
			}
			c.wait = c.routine.Current;
			c.frame = frame;
			c.since = Time.time;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		/// <summary>Fixed at 1/60 s, so that a run repeats.</summary>
		public static float deltaTime => timeScale / 60f;
		public static float time => (float)(Host.frame / 60.0);
		public static float timeSinceLevelLoad => time - Host.levelStart;
	}

	public enum KeyCode { Return, Escape, LeftShift, RightShift }

	/// <summary>What the host holds in this frame: buttons and keys by name, axes by name.</summary>
	public static class Input
	{
		static ICollection<string> held, down, up;
		static IDictionary<string, float> axes;

		internal static void Set(ICollection<string> held, ICollection<string> down, ICollection<string> up, IDictionary<string, float> axes)
		{
			Input.held = held;
			Input.down = down;
			Input.up = up;
			Input.axes = axes;
		}

		public static bool GetButton(string name) => held.Contains(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static bool GetButtonUp(string name) => up.Contains(name);
		public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
		public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
		public static float GetAxisRaw(string name) => GetAxis(name);

		/// <summary>Nothing counts as held until the next frame.</summary>
		public static void ResetInputAxes()
		{
			var none = new HashSet<string>();
			Set(none, none, none, new Dictionary<string, float>());
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }

		/// <summary>The scene replaces the current one after this frame.</summary>
		public static void LoadLevel(int index) => Host.pendingLevel = index;

		public static void LoadLevel(string name)
		{
			int index = Host.SceneIndex(name);
			if (index < 0)
				Debug.LogError("Level '" + name + "' is not in the build order");
			else
				LoadLevel(index);
		}

		public static void Quit() => Host.quit = true;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static bool lockCursor, showCursor = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Output(message == null ? "Null" : message.ToString());

		internal static void LogError(string message) => Host.Output("error: " + message);
	}
}
