// Stand-in for the Unity engine's player loop, time, input, logging, random numbers, quitting and
// scene loading: a plain replacement driven by a host program, not Unity itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// The frame loop a host drives. Each frame: Awake for new behaviours on active objects, Start
	/// for those not started, Update on active ones, then coroutines; a scene load or a quit asked
	/// for during the frame takes effect at its end.
	/// </summary>
	public static class Engine {
		/// <summary>
		/// Simulated seconds a frame: a power of two, so waits end on exact frames.
		/// </summary>
		public const float step = 1f / 64;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static int frame;
		internal static string sceneToLoad;

		/// <summary>
		/// Builds the named scene; called by SceneManager.LoadScene at the end of the frame.
		/// </summary>
		public static Action<string> sceneBuilder;

		public static bool quitRequested { get; internal set; }

		public static IEnumerable<GameObject> rootObjects {
			get { return objects.Where(o => o.transform.parent == null).ToList(); }
		}

		/// <summary>
		/// Drops every object and coroutine and sets time back to zero.
		/// </summary>
		public static void Reset() {
			DestroyAll();
			Time.time = 0;
			frame = 0;
			sceneToLoad = null;
			quitRequested = false;
			Input.Clear();
			Random.generator = new System.Random(1);
			Microphone.Reset();
		}

		public static void PressKey(KeyCode key) {
			Input.Press(key);
		}

		public static void Frame() {
			frame++;
			Time.time += step;
			Input.BeginFrame();
			foreach (MonoBehaviour b in behaviours.ToList()) {
				if (!b.awoken && b.gameObject.activeInHierarchy) {
					b.awoken = true;
					b.SendMessageMethod("Awake");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToList()) {
				if (b.awoken && !b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					b.SendMessageMethod("Start");
				}
			}
			foreach (MonoBehaviour b in behaviours.ToList()) {
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) {
					b.SendMessageMethod("Update");
				}
			}
			foreach (Coroutine c in coroutines.ToList()) {
				if (!coroutines.Contains(c)) {
					continue;
				}
				// As in Unity, a destroyed or deactivated object's coroutines stop.
				if (!c.owner.gameObject.activeInHierarchy) {
					coroutines.Remove(c);
				}
				else if (c.frame < frame && Time.time >= c.resumeAt) {
					Step(c);
				}
			}
			Input.Clear();
			if (sceneToLoad != null) {
				string scene = sceneToLoad;
				DestroyAll();
				sceneToLoad = null;
				sceneBuilder(scene);
			}
		}

		private static void DestroyAll() {
			foreach (GameObject o in objects.ToList()) {
				o.MarkDestroyed();
			}
			coroutines.Clear();
		}

		private static void Step(Coroutine c) {
			if (!c.routine.MoveNext()) {
				coroutines.Remove(c);
				return;
			}
			c.frame = frame;
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait == null ? 0 : Time.time + wait.seconds;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine) {
			coroutines.RemoveAll(c => c.owner == owner && c.routine == routine);
		}
	}

	/// <summary>
	/// Simulated time: every clock advances by Engine.step a frame.
	/// </summary>
	public static class Time {
		public static float time { get; internal set; }

		public static float fixedTime { get { return time; } }

		public static float deltaTime { get { return Engine.step; } }

		public static float fixedDeltaTime { get { return Engine.step; } }

		public static float realtimeSinceStartup { get { return time; } }
	}

	public enum KeyCode { A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z }

	/// <summary>
	/// A key the host pressed reads as down during the next frame only.
	/// </summary>
	public static class Input {
		private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}

		internal static void Press(KeyCode key) {
			pressed.Add(key);
		}

		internal static void BeginFrame() {
			down.UnionWith(pressed);
			pressed.Clear();
		}

		internal static void Clear() {
			down.Clear();
			pressed.Clear();
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine("[log] " + message);
		}

		public static void LogError(object message) {
			Console.WriteLine("[error] " + message);
		}
	}

	/// <summary>
	/// Seeded anew by Engine.Reset, so runs repeat.
	/// </summary>
	public static class Random {
		internal static System.Random generator = new System.Random(1);

		public static float Range(float min, float max) {
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public static class Application {
		public static void Quit() {
			Engine.quitRequested = true;
		}
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Engine.sceneToLoad = sceneName;
		}
	}
}
