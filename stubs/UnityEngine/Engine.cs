// A plain stand-in for the Unity engine (not the real engine): the frame loop that the example and the
// tests drive. Engine is not a Unity API.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<(double due, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)>();
		private static readonly List<(double due, Object target)> destroys = new List<(double, Object)>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Seconds of frames stepped since the last Reset.</summary>
		public static double time { get; private set; }

		/// <summary>Clears the scene, the pending Invokes and Destroys, and the static input, screen and time.</summary>
		public static void Reset() {
			objects.Clear();
			invokes.Clear();
			destroys.Clear();
			time = 0;
			Time.timeScale = 1;
			Time.deltaTime = Time.smoothDeltaTime = 0;
			Input.acceleration = Vector3.zero;
			Input.touches = new Touch[0];
			Input.axes.Clear();
			Screen.width = 800;
			Screen.height = 480;
			Application.platform = RuntimePlatform.LinuxPlayer;
			Application.isMobilePlatform = false;
			Application.loadedLevel = 0;
			Application.requestedLevel = -1;
			GUI.drawn.Clear();
			AudioSource.playedAtPoint.Clear();
			Random.generator = new System.Random(0);
		}

		/// <summary>
		/// One frame: Start for scripts that have not started, Update, due Invokes and Destroys, animation
		/// time, NavMeshAgent movement, then OnGUI. Only enabled scripts on active objects take part.
		/// </summary>
		public static void Step(float deltaTime) {
			time += deltaTime;
			Time.deltaTime = Time.smoothDeltaTime = deltaTime * Time.timeScale;
			List<MonoBehaviour> scripts = Scripts();
			foreach(MonoBehaviour b in scripts) {
				if(!b.started && Runs(b)) {
					b.started = true;
					Call(b, "Start", null);
				}
			}
			foreach(MonoBehaviour b in scripts) {
				if(Runs(b))
					Call(b, "Update", null);
			}
			foreach(var i in invokes.ToArray()) {
				if(i.due <= time + 1e-6) {
					invokes.Remove(i);
					if(i.target)
						Call(i.target, i.method, null);
				}
			}
			foreach(var d in destroys.ToArray()) {
				if(d.due <= time + 1e-6) {
					destroys.Remove(d);
					Kill(d.target);
				}
			}
			foreach(GameObject g in objects.ToArray()) {
				if(!g.activeInHierarchy)
					continue;
				foreach(Animation a in g.GetComponents<Animation>()) {
					if(a.enabled)
						a.Advance(Time.deltaTime);
				}
				foreach(NavMeshAgent n in g.GetComponents<NavMeshAgent>())
					n.Move(Time.deltaTime);
			}
			GUI.drawn.Clear();
			GUI.color = Color.white;
			foreach(MonoBehaviour b in Scripts()) {
				if(Runs(b))
					Call(b, "OnGUI", null);
			}
		}

		internal static void Awake(Component c) {
			if(c is MonoBehaviour b && !b.awoken) {
				b.awoken = true;
				Call(b, "Awake", null);
			}
		}

		internal static void InvokeLater(MonoBehaviour target, string method, float delay) {
			invokes.Add((time + delay, target, method));
		}

		internal static void DestroyLater(Object target, float delay) {
			destroys.Add((time + delay, target));
		}

		/// <summary>Calls a script's method by name, with or without the argument, if the script has it.</summary>
		internal static void Call(MonoBehaviour b, string name, object argument) {
			(Type, string) key = (b.GetType(), name);
			if(!methods.TryGetValue(key, out MethodInfo m))
				methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null)
				return;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
			} catch(TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		private static List<MonoBehaviour> Scripts() {
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach(GameObject g in objects)
				scripts.AddRange(g.GetComponents<MonoBehaviour>());
			return scripts;
		}

		private static bool Runs(MonoBehaviour b) {
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		/// <summary>Destroys a component, or an object with its children.</summary>
		private static void Kill(Object target) {
			if(target is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			GameObject dead = (GameObject)target;
			foreach(GameObject g in objects.ToArray()) {
				if(g.transform.IsChildOf(dead.transform)) {
					g.destroyed = true;
					g.components.ForEach(x => x.destroyed = true);
					objects.Remove(g);
				}
			}
		}
	}
}
