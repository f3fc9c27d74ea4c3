// Stand-in for the Unity engine: the player loop that a host program drives. It keeps the scene's
// objects, runs the MonoBehaviour lifecycle and coroutines, copies objects for Instantiate, and
// loads scenes from the builders the host registered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {

	public static class Host {
		internal static readonly List<Transform> roots = new List<Transform>();
		private static readonly Dictionary<int, Action> sceneBuilders = new Dictionary<int, Action>();
		internal static int activeSceneIndex;
		private static int? pendingSceneIndex;
		private static bool loading;

		private static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
		private static readonly List<Coroutine> coroutines = new List<Coroutine>();
		private static readonly Dictionary<string, MethodInfo> lifecycleMethods = new Dictionary<string, MethodInfo>();

		private static int frameCount;
		private static HashSet<KeyCode> nextHeld = new HashSet<KeyCode>();
		private static HashSet<KeyCode> nextReleased = new HashSet<KeyCode>();
		private static bool nextMouseHeld;
		private static bool nextMouseReleased;
		private static Vector3 nextMousePosition;

		/// <summary>
		/// The fixed time step of one frame.
		/// </summary>
		public static float deltaTime = 1f / 30f;

		/// <summary>
		/// Set once Application.Quit was called.
		/// </summary>
		public static bool quitRequested { get; internal set; }

		/// <summary>
		/// The builder creates the scene's objects; Awake runs after it, as after a scene load.
		/// </summary>
		public static void RegisterScene(int buildIndex, Action builder) {
			sceneBuilders[buildIndex] = builder;
		}

		/// <summary>
		/// What is held, released this frame and where the pointer is, for the next frame only.
		/// </summary>
		public static void SetInput(IEnumerable<KeyCode> held, IEnumerable<KeyCode> released, Vector3 mousePosition, bool mouseHeld, bool mouseReleased) {
			nextHeld = new HashSet<KeyCode>(held);
			nextReleased = new HashSet<KeyCode>(released);
			nextMousePosition = mousePosition;
			nextMouseHeld = mouseHeld;
			nextMouseReleased = mouseReleased;
		}

		/// <summary>
		/// Runs one frame: a requested scene load, Start, Update, coroutines, LateUpdate, then the
		/// destroys that are due.
		/// </summary>
		public static void Step() {
			if (pendingSceneIndex.HasValue) {
				LoadNow(pendingSceneIndex.Value);
			}
			frameCount++;
			Time.deltaTime = deltaTime;
			// Time advances only by whole fixed steps, so frame n stands at n times deltaTime;
			// Unity's clock follows real elapsed time.
			Time.time = frameCount * deltaTime;
			Input.Set(nextHeld, nextReleased, nextMousePosition, nextMouseHeld, nextMouseReleased);
			SetInput(new KeyCode[0], new KeyCode[0], nextMousePosition, false, false);

			MonoBehaviour[] behaviours = AllObjects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour behaviour in behaviours) {
				if (!behaviour.started && behaviour.isActiveAndEnabled) {
					behaviour.started = true;
					if (Call(behaviour, "Start") is IEnumerator routine) {
						StartCoroutine(behaviour, routine);
					}
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.started && behaviour.isActiveAndEnabled) {
					Call(behaviour, "Update");
				}
			}
			foreach (Coroutine coroutine in coroutines.ToArray()) {
				if (coroutine.owner.destroyed || !coroutine.owner.gameObject.activeInHierarchy) {
					coroutines.Remove(coroutine);
				}
				else if (coroutine.startFrame < frameCount && Time.time >= coroutine.resumeTime) {
					Advance(coroutine);
				}
			}
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.started && behaviour.isActiveAndEnabled) {
					Call(behaviour, "LateUpdate");
				}
			}
			foreach (var pending in pendingDestroys.ToArray()) {
				if (pending.Value <= Time.time) {
					pendingDestroys.Remove(pending);
					DestroyNow(pending.Key);
				}
			}
		}

		internal static void LoadScene(int buildIndex) {
			pendingSceneIndex = buildIndex;
		}

		private static void LoadNow(int buildIndex) {
			pendingSceneIndex = null;
			foreach (Transform root in roots.ToArray()) {
				DestroyNow(root.gameObject);
			}
			pendingDestroys.Clear();
			coroutines.Clear();
			activeSceneIndex = buildIndex;
			loading = true;
			try {
				// An index that was never registered throws KeyNotFoundException here, after the
				// old roots are already gone; Unity only logs an error.
				sceneBuilders[buildIndex]();
			}
			finally {
				loading = false;
			}
			foreach (Transform root in roots.ToArray()) {
				AwakeTree(root.gameObject);
			}
		}

		internal static IEnumerable<GameObject> AllObjects() {
			return roots.ToArray().SelectMany(root => Descendants(root.gameObject, true));
		}

		/// <summary>
		/// The object and everything below it, depth first; inactive branches only when asked.
		/// </summary>
		internal static IEnumerable<GameObject> Descendants(GameObject go, bool includeInactive) {
			if (!includeInactive && !go.activeInHierarchy) {
				yield break;
			}
			yield return go;
			foreach (Transform child in go.transform.children.ToArray()) {
				foreach (GameObject descendant in Descendants(child.gameObject, includeInactive)) {
					yield return descendant;
				}
			}
		}

		internal static void Awake(Component component) {
			if (loading || !(component is MonoBehaviour behaviour) || behaviour.awoken || behaviour.destroyed) {
				return;
			}
			behaviour.awoken = true;
			Call(behaviour, "Awake");
		}

		/// <summary>
		/// Awakes what has become active in the hierarchy and was not awake yet.
		/// </summary>
		internal static void AwakeTree(GameObject go) {
			if (loading || go.destroyed || !go.activeInHierarchy) {
				return;
			}
			foreach (Component component in go.components.ToArray()) {
				if (go.activeInHierarchy) {
					Awake(component);
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				AwakeTree(child.gameObject);
			}
		}

		/// <summary>
		/// The most derived method of that name, whatever its access.
		/// </summary>
		private static object Call(MonoBehaviour behaviour, string methodName) {
			// Only Awake, Start, Update and LateUpdate are sent through here; Unity also sends
			// OnEnable, OnDisable, OnDestroy and other messages, which never run in this stub.
			Type type = behaviour.GetType();
			string key = type.FullName + "." + methodName;
			if (!lifecycleMethods.TryGetValue(key, out MethodInfo method)) {
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType) {
					method = t.GetMethod(methodName, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
				}
				lifecycleMethods[key] = method;
			}
			try {
				return method?.Invoke(behaviour, null);
			}
			catch (TargetInvocationException e) {
				Console.WriteLine("Exception in " + type.Name + "." + methodName + ": " + e.InnerException);
				return null;
			}
		}

		private class Coroutine {
			public MonoBehaviour owner;
			public IEnumerator routine;
			public int startFrame;
			public float resumeTime;
		}

		/// <summary>
		/// Runs the routine to its first yield at once, as Unity does.
		/// </summary>
		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine, startFrame = frameCount };
			coroutines.Add(coroutine);
			Advance(coroutine);
		}

		private static void Advance(Coroutine coroutine) {
			bool running;
			try {
				running = coroutine.routine.MoveNext();
			}
			catch (Exception e) {
				Console.WriteLine("Exception in a coroutine of " + coroutine.owner.GetType().Name + ": " + e);
				running = false;
			}
			if (!running) {
				coroutines.Remove(coroutine);
			}
			else if (coroutine.routine.Current is WaitForSeconds wait) {
				coroutine.resumeTime = Time.time + wait.seconds;
			}
		}

		internal static void Destroy(Object obj, float t) {
			pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		internal static void DestroyNow(Object obj) {
			if (obj == null) {
				return;
			}
			if (obj is GameObject go) {
				Transform parent = go.transform.parent;
				(parent == null ? roots : parent.children).Remove(go.transform);
				MarkDestroyed(go);
			}
			else if (obj is Component component) {
				// A Transform is removed here like any other component; Unity refuses to destroy a
				// Transform and logs an error.
				component.gameObject.components.Remove(component);
				component.destroyed = true;
			}
			else {
				obj.destroyed = true;
			}
		}

		private static void MarkDestroyed(GameObject go) {
			go.destroyed = true;
			foreach (Component component in go.components) {
				component.destroyed = true;
			}
			foreach (Transform child in go.transform.children) {
				MarkDestroyed(child.gameObject);
			}
		}

		/// <summary>
		/// Instantiate's copy: the objects, their components and serialized fields. A reference to
		/// something inside the copied hierarchy points into the copy, also inside arrays and lists.
		/// </summary>
		internal static GameObject Copy(GameObject source, Transform parent, bool worldPositionStays) {
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasLoading = loading;
			// Nothing awakes before the fields are copied and the copy stands under its parent.
			loading = true;
			GameObject copy = CopyTree(source, map);
			foreach (var pair in map.ToArray()) {
				if (pair.Key is Component sourceComponent && !(sourceComponent is Transform)) {
					CopyFields(sourceComponent, pair.Value, sourceComponent.GetType(), map);
				}
			}
			copy.name = source.name + "(Clone)";
			roots.Add(copy.transform);
			copy.transform.SetParent(parent, false);
			if (parent == null || worldPositionStays) {
				copy.transform.position = source.transform.position;
				copy.transform.rotation = source.transform.rotation;
			}
			loading = wasLoading;
			AwakeTree(copy);
			return copy;
		}

		private static GameObject CopyTree(GameObject source, Dictionary<object, object> map) {
			GameObject copy = new GameObject(source.name, source.transform is RectTransform);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.SetActive(source.activeSelf);
			map[source] = copy;
			Transform from = source.transform, to = copy.transform;
			map[from] = to;
			to.localPosition = from.localPosition;
			to.localRotation = from.localRotation;
			to.localScale = from.localScale;
			if (from is RectTransform rectFrom) {
				((RectTransform)to).sizeDelta = rectFrom.sizeDelta;
			}
			foreach (Component component in source.components.Skip(1)) {
				map[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
			}
			foreach (Transform child in from.children) {
				GameObject childCopy = CopyTree(child.gameObject, map);
				childCopy.transform.SetParent(to, false);
			}
			return copy;
		}

		/// <summary>
		/// Public and [SerializeField] fields, of the type and its bases, as Unity serializes them.
		/// </summary>
		private static void CopyFields(object source, object target, Type type, Dictionary<object, object> map) {
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				foreach (FieldInfo field in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), false);
					if (serialized && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false)) {
						field.SetValue(target, CopyValue(field.GetValue(source), map));
					}
				}
			}
		}

		private static object CopyValue(object value, Dictionary<object, object> map) {
			// A null stays null; Unity's serializer fills a null field of a [Serializable] class
			// with a new instance.
			if (value == null) {
				return null;
			}
			if (value is Object obj) {
				return map.TryGetValue(obj, out object mapped) ? mapped : obj;
			}
			Type type = value.GetType();
			if (value is Array array) {
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					copy.SetValue(CopyValue(array.GetValue(i), map), i);
				}
				return copy;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) {
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) {
					copy.Add(CopyValue(item, map));
				}
				return copy;
			}
			if (type.IsClass && type.IsDefined(typeof(SerializableAttribute), false) && type != typeof(string)) {
				object copy = RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(value, copy, type, map);
				return copy;
			}
			// Anything else, such as a dictionary or a class without [Serializable], is shared by
			// reference; Unity does not serialize such values, so its copy keeps the field
			// initializer's value instead.
			return value;
		}
	}

	public sealed class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Application {
		public static bool isPlaying {
			get { return true; }
		}

		public static void Quit() {
			// This only sets the flag, and nothing stops until the host reads it; Unity's player
			// shuts down.
			Host.quitRequested = true;
		}
	}

	public static class Debug {
		public static void LogWarning(object message) {
			Console.WriteLine("Warning: " + message);
		}
	}
}

namespace UnityEngine.SceneManagement {
	using System.Linq;

	public struct Scene {
		public int buildIndex { get; internal set; }

		public GameObject[] GetRootGameObjects() {
			return Host.roots.Select(root => root.gameObject).ToArray();
		}
	}

	public static class SceneManager {
		/// <summary>
		/// Takes effect at the start of the next frame: every scene object is destroyed and the
		/// scene is built again.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex) {
			Host.LoadScene(sceneBuildIndex);
		}

		public static Scene GetActiveScene() {
			return new Scene { buildIndex = Host.activeSceneIndex };
		}
	}
}
