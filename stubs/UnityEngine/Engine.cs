// A stand-in for the Unity engine (no registry serves Unity): the frame loop, scene loading, time,
// input, logging and random numbers. Engine is the host's side: it registers how each scene is
// built and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyed = new List<Object>();
		internal static string levelToLoad;
		private static readonly List<(MonoBehaviour owner, float due, Action action)> scheduled = new List<(MonoBehaviour, float, Action)>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static int frame;

		/// <summary>
		/// Application.LoadLevel(name) builds the scene with build.
		/// </summary>
		public static void RegisterScene(string name, Action build) {
			scenes[name] = build;
		}

		/// <summary>
		/// One frame: Start, FixedUpdate, the physics step, Update, then the Invoke calls and
		/// coroutines that are due; destroys and a scene load take effect at its end.
		/// </summary>
		public static void Step() {
			List<GameObject> scene = new List<GameObject>(objects);
			foreach (MonoBehaviour b in Behaviours(scene)) {
				if (!b.started && b.gameObject.activeSelf) {
					b.started = true;
					Call(b, "Start");
				}
			}
			Run(scene, "FixedUpdate");
			Physics2D.Step(scene);
			Run(scene, "Update");
			foreach (var s in scheduled.ToArray()) {
				if (s.due <= Time.time + 0.0001f && scheduled.Remove(s)) {
					s.action();
				}
			}
			foreach (Object o in destroyed) {
				GameObject owner = o is Component c ? c.gameObject : (GameObject)o;
				scheduled.RemoveAll(s => s.owner.gameObject == owner && (s.owner == o || o == owner));
				if (o == owner) {
					objects.Remove(owner);
				} else {
					owner.components.Remove((Component)o);
				}
			}
			destroyed.Clear();
			if (levelToLoad != null) {
				objects.Clear();
				scheduled.Clear();
				Application.loadedLevelName = levelToLoad;
				levelToLoad = null;
				scenes[Application.loadedLevelName]();
			}
			Input.down.Clear();
			frame++;
			Time.time = frame * Time.deltaTime;
		}

		private static void Run(List<GameObject> scene, string method) {
			foreach (MonoBehaviour b in Behaviours(scene)) {
				if (b.started && b.gameObject.activeSelf) {
					Call(b, method);
				}
			}
		}

		private static List<MonoBehaviour> Behaviours(List<GameObject> scene) {
			List<MonoBehaviour> found = new List<MonoBehaviour>();
			foreach (GameObject o in scene) {
				foreach (Component c in o.components) {
					if (c is MonoBehaviour b) {
						found.Add(b);
					}
				}
			}
			return found;
		}

		internal static MethodInfo Method(Type type, string name) {
			if (!methods.TryGetValue((type, name), out MethodInfo m)) {
				m = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(type, name)] = m;
			}
			return m;
		}

		/// <summary>
		/// Calls the behaviour's method if it has one; as in Unity, an exception is logged and the
		/// frame goes on.
		/// </summary>
		internal static void Call(MonoBehaviour b, string name, params object[] args) {
			MethodInfo m = Method(b.GetType(), name);
			try {
				m?.Invoke(b, m.GetParameters().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		internal static void Schedule(MonoBehaviour owner, float delay, Action action) {
			scheduled.Add((owner, Time.time + delay, action));
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) {
				Schedule(owner, routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime, () => Resume(owner, routine));
			}
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// At the end of the frame every scene object goes and the named scene is built.
		/// </summary>
		public static void LoadLevel(string name) {
			Engine.levelToLoad = name;
		}
	}

	public static class Time {
		public static float deltaTime { get { return 0.02f; } }
		public static float time { get; internal set; }
	}

	/// <summary>
	/// The pads and the keyboard, as the host sets them for the current frame.
	/// </summary>
	public static class Input {
		internal static readonly HashSet<string> down = new HashSet<string>();
		public static int padCount;

		public static bool anyKeyDown { get { return down.Count > 0; } }

		public static string[] GetJoystickNames() {
			string[] names = new string[padCount];
			for (int i = 0; i < padCount; i++) {
				names[i] = "Pad" + (i + 1);
			}
			return names;
		}

		public static bool GetButtonDown(string buttonName) {
			return down.Contains(buttonName);
		}

		/// <summary>
		/// These buttons are down for the next frame.
		/// </summary>
		public static void Press(params string[] buttons) {
			down.UnionWith(buttons);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Random {
		private static System.Random generator = new System.Random();

		public static int seed { set { generator = new System.Random(value); } }

		/// <summary>
		/// From min up to, not including, max.
		/// </summary>
		public static int Range(int min, int max) {
			return max <= min ? min : generator.Next(min, max);
		}
	}
}
