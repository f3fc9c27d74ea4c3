// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour). Nothing is drawn; the lifecycle is driven by Host.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		internal bool destroyed;

		public virtual string name { get; set; }

		public static T Instantiate<T>(T original) where T : Object {
			return Instantiate(original, null, false);
		}

		/// <summary>
		/// Copies the object with its children and components; see Host.Copy.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			GameObject copy = Host.Copy(source, parent, worldPositionStays);
			if (original is GameObject) {
				return copy as T;
			}
			return copy.GetComponent(original.GetType()) as T;
		}

		public static void Destroy(Object obj, float t = 0f) {
			Host.Destroy(obj, t);
		}

		public static void DestroyImmediate(Object obj) {
			Host.DestroyNow(obj);
		}

		/// <summary>
		/// A destroyed object equals null.
		/// </summary>
		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) {
			return !(a == b);
		}

		public override bool Equals(object other) {
			return other is Object o && this == o;
		}

		public override int GetHashCode() {
			return base.GetHashCode();
		}

		public override string ToString() {
			// Gives the bare name in this stub, unlike Unity, which appends the type in
			// parentheses.
			return name;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		private bool _activeSelf = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject(string name) : this(name, new Type[0]) { }

		/// <summary>
		/// A RectTransform among the types takes the place of the plain Transform.
		/// </summary>
		public GameObject(string name, params Type[] types) : this(name, types.Contains(typeof(RectTransform))) {
			Host.roots.Add(transform);
			foreach (Type type in types.Where(t => t != typeof(RectTransform))) {
				AddComponent(type);
			}
		}

		internal GameObject(string name, bool rect) {
			this.name = name;
			Add(rect ? new RectTransform() : new Transform());
		}

		public Transform transform {
			get { return (Transform)components[0]; }
		}

		public bool activeSelf {
			get { return _activeSelf; }
		}

		public bool activeInHierarchy {
			get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			_activeSelf = value;
			if (value) {
				Host.AwakeTree(this);
			}
		}

		internal Component Add(Component component) {
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type) {
			Component component = Add((Component)Activator.CreateInstance(type));
			if (activeInHierarchy) {
				Host.Awake(component);
			}
			return component;
		}

		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		/// <summary>
		/// Active objects only.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			return Host.AllObjects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) {
			return Host.Descendants(gameObject, includeInactive).SelectMany(go => go.components.OfType<T>()).FirstOrDefault();
		}

		/// <summary>
		/// Active objects only, this one included.
		/// </summary>
		public T[] GetComponentsInChildren<T>() {
			return Host.Descendants(gameObject, false).SelectMany(go => go.components.OfType<T>()).ToArray();
		}

		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T component = t.gameObject.GetComponent<T>();
				if (component != null) {
					return component;
				}
			}
			return default(T);
		}
	}

	public class Behaviour : Component {
		[SerializeField]
		private bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		internal bool isActiveAndEnabled {
			get { return !destroyed && m_Enabled && gameObject.activeInHierarchy; }
		}
	}

	/// <summary>
	/// Awake, Start, Update and LateUpdate are found by name; see Host.
	/// </summary>
	public class MonoBehaviour : Behaviour {
		internal bool awoken;
		internal bool started;
	}

	public class Transform : Component, System.Collections.IEnumerable {
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// Setting it keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			(_parent == null ? Host.roots : _parent.children).Remove(this);
			_parent = newParent;
			(_parent == null ? Host.roots : _parent.children).Add(this);
			if (worldPositionStays) {
				position = worldPosition;
				rotation = worldRotation;
			}
			Host.AwakeTree(gameObject);
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 up {
			get { return rotation * Vector3.up; }
		}

		public Vector3 forward {
			get { return rotation * Vector3.forward; }
		}

		public int childCount {
			get { return children.Count; }
		}

		public Transform GetChild(int index) {
			return children[index];
		}

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
			return _parent == null ? inParent : _parent.TransformPoint(inParent);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 inParent = _parent == null ? point : _parent.InverseTransformPoint(point);
			Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(Divide(v.x, localScale.x), Divide(v.y, localScale.y), Divide(v.z, localScale.z));
		}

		private static float Divide(float a, float b) {
			return b == 0 ? 0 : a / b;
		}

		public Matrix4x4 localToWorldMatrix {
			// Gives a new default matrix in this stub, whatever the position, rotation and scale,
			// unlike Unity, which builds it from the transform and its parents.
			get { return new Matrix4x4(); }
		}

		/// <summary>
		/// Enumerates a copy of the children, so destroying one on the way is safe.
		/// </summary>
		public System.Collections.IEnumerator GetEnumerator() {
			return children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2(100, 100);

		/// <summary>
		/// The size around the object's own position, in its local space.
		/// </summary>
		public Rect rect {
			get { return new Rect(sizeDelta * -0.5f, sizeDelta); }
		}
	}
}
