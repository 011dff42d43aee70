// Stand-in for the Unity engine's player loop (not Unity API): the host's handle that runs frames.
// Awake when a component is added, Start (also as a coroutine) before its first update, then per
// frame FixedUpdate at the fixed step, Update on enabled behaviours of active objects, Invoke
// timers, coroutines, delayed Destroy and a pending scene load. No physics, rendering or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public Object target;
			public double due;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour> ();
		static readonly List<Timer> invokes = new List<Timer> ();
		static readonly List<Timer> coroutines = new List<Timer> ();
		static readonly List<Timer> destroys = new List<Timer> ();
		static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo> ();
		static double time, levelTime;
		static int frameCount;
		static string pendingScene;

		// constructor de la escena que SceneManager.LoadScene vuelve a ejecutar
		public static Action<string> sceneBuilder;

		// vacía el mundo y reinicia el tiempo
		public static void Reset ()
		{
			foreach (GameObject g in objects.ToList ()) {
				DestroyNow (g);
			}
			invokes.Clear ();
			coroutines.Clear ();
			destroys.Clear ();
			time = levelTime = 0;
			pendingScene = null;
			Time.timeScale = 1f;
			SetTime (0f);
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / Time.fixedDeltaTime); i > 0; i--) {
				Frame ();
			}
		}

		public static void Frame ()
		{
			RunStarts ();
			frameCount++;
			// Update here gets the fixed step times timeScale as its deltaTime, and FixedUpdate
			// runs exactly once per frame (never while timeScale is zero). In Unity, Update gets
			// the real frame time, and FixedUpdate may run zero or several times in a frame.
			float dt = Time.fixedDeltaTime * Time.timeScale;
			time += dt;
			levelTime += dt;
			SetTime (dt);
			if (dt > 0f) {
				Each ("FixedUpdate");
			}
			Each ("Update");
			object result;
			foreach (Timer t in Due (invokes)) {
				invokes.Remove (t);
				Call (t.owner, t.method, null, out result);
			}
			foreach (Timer t in Due (coroutines)) {
				Step (t);
			}
			foreach (Timer t in destroys.Where (t => t.due <= time).ToList ()) {
				destroys.Remove (t);
				DestroyNow (t.target);
			}
			if (pendingScene != null) {
				LoadNow ();
			}
		}

		static void SetTime (float dt)
		{
			Time.deltaTime = dt;
			Time.time = (float)time;
			Time.timeSinceLevelLoad = (float)levelTime;
		}

		static void RunStarts ()
		{
			List<MonoBehaviour> pending;
			while ((pending = behaviours.Where (b => !b.started && Runs (b)).ToList ()).Count > 0) {
				foreach (MonoBehaviour b in pending) {
					b.started = true;
					object result;
					if (Call (b, "Start", null, out result) && result is IEnumerator routine) {
						StartCoroutine (b, routine, null);
					}
				}
			}
		}

		static bool Runs (MonoBehaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

		static void Each (string message)
		{
			object result;
			foreach (MonoBehaviour b in behaviours.ToList ()) {
				if (b.started && Runs (b)) {
					Call (b, message, null, out result);
				}
			}
		}

		static List<Timer> Due (List<Timer> timers)
		{
			// A coroutine whose object is inactive only waits here and resumes once the object is
			// active again. Unity instead stops every coroutine of a GameObject that is
			// deactivated.
			return timers.Where (t => t.due <= time + 1e-6 && t.frame < frameCount && !t.owner.destroyed && t.owner.gameObject.activeInHierarchy).ToList ();
		}

		internal static void Added (MonoBehaviour b)
		{
			b.started = false;
			behaviours.Add (b);
			object result;
			Call (b, "Awake", null, out result);
		}

		internal static void Schedule (MonoBehaviour owner, string method, float delay)
		{
			invokes.Add (new Timer { owner = owner, method = method, due = time + delay });
		}

		internal static void CancelInvokes (MonoBehaviour owner)
		{
			invokes.RemoveAll (t => t.owner == owner);
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine, string name)
		{
			Timer t = new Timer { owner = owner, routine = routine, method = name };
			coroutines.Add (t);
			Step (t);
		}

		internal static void StopCoroutine (MonoBehaviour owner, string name)
		{
			coroutines.RemoveAll (t => t.owner == owner && t.method == name);
		}

		static void Step (Timer t)
		{
			if (!coroutines.Contains (t)) {
				return;
			}
			if (!t.routine.MoveNext ()) {
				coroutines.Remove (t);
				return;
			}
			// Only WaitForSeconds delays by time here. Any other yielded value, a Coroutine or a
			// nested IEnumerator included, waits just one frame, whereas Unity waits for that
			// routine to finish.
			WaitForSeconds wait = t.routine.Current as WaitForSeconds;
			t.due = time + (wait != null ? wait.seconds : 0f);
			t.frame = frameCount;
		}

		internal static void Destroy (Object target, float delay)
		{
			destroys.Add (new Timer { target = target, due = time + delay });
		}

		internal static void DestroyNow (Object target)
		{
			if (target == null) {
				return;
			}
			GameObject go = target as GameObject;
			if (go != null) {
				foreach (Transform child in go.transform.children.ToList ()) {
					DestroyNow (child.gameObject);
				}
				foreach (Component c in go.components.ToList ()) {
					DestroyNow (c);
				}
				go.transform.SetParent (null);
				objects.Remove (go);
			} else if (target is Component c) {
				c.gameObject.components.Remove (c);
				behaviours.Remove (c as MonoBehaviour);
			}
			target.destroyed = true;
		}

		internal static void LoadScene (string name) { pendingScene = name; }

		// recarga: se destruye todo salvo lo marcado con DontDestroyOnLoad
		static void LoadNow ()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject g in objects.Where (g => g.transform.parent == null && !g.keepOnLoad).ToList ()) {
				DestroyNow (g);
			}
			levelTime = 0;
			SetTime (Time.deltaTime);
			sceneBuilder?.Invoke (name);
		}

		// llama un método por nombre, privado o heredado, con el argumento si lo acepta
		internal static bool Call (MonoBehaviour target, string name, object value, out object result)
		{
			result = null;
			var key = (target.GetType (), name, value?.GetType ());
			MethodInfo m;
			if (!methods.TryGetValue (key, out m)) {
				m = methods[key] = Find (target.GetType (), name, value);
			}
			if (m == null) {
				return false;
			}
			ParameterInfo[] ps = m.GetParameters ();
			object[] args = ps.Select ((p, i) => i == 0 && value != null ? Convert (value, p.ParameterType) : p.DefaultValue).ToArray ();
			try {
				result = m.Invoke (target, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
			return true;
		}

		static MethodInfo Find (Type type, string name, object value)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods (BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					ParameterInfo[] ps = m.GetParameters ();
					if (m.Name == name && ps.Skip (value == null ? 0 : 1).All (p => p.IsOptional)
						&& (value == null || ps.Length > 0 && Convert (value, ps[0].ParameterType) != null)) {
						return m;
					}
				}
			}
			return null;
		}

		static object Convert (object value, Type type)
		{
			if (type.IsInstanceOfType (value)) {
				return value;
			}
			try {
				return value is IConvertible ? System.Convert.ChangeType (value, type, CultureInfo.InvariantCulture) : null;
			} catch (Exception) {
				return null;
			}
		}
	}
}
