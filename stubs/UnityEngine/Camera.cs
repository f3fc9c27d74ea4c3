// Stand-in for the Unity engine: an orthographic camera, the screen, input, and a raycast against
// box colliders.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Screen {
		public static int width { get; private set; } = 800;
		public static int height { get; private set; } = 600;

		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	/// <summary>
	/// Always orthographic; it looks along its transform's forward.
	/// </summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5f;

		/// <summary>
		/// The enabled camera tagged "MainCamera".
		/// </summary>
		public static Camera main {
			get {
				return GameObject.FindGameObjectsWithTag("MainCamera")
					.Select(go => go.GetComponent<Camera>())
					.FirstOrDefault(cam => cam != null && cam.enabled);
			}
		}

		public float aspect {
			get { return (float)Screen.width / Screen.height; }
		}

		public Vector3 ViewportToWorldPoint(Vector3 position) {
			Vector3 local = new Vector3(
				(position.x - 0.5f) * 2 * orthographicSize * aspect,
				(position.y - 0.5f) * 2 * orthographicSize,
				position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3(
				(local.x / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
				(local.y / (2 * orthographicSize) + 0.5f) * Screen.height,
				local.z);
		}

		public Ray ScreenPointToRay(Vector3 position) {
			Vector3 viewport = new Vector3(position.x / Screen.width, position.y / Screen.height, 0);
			// The ray starts on the camera's own plane, not on the near clip plane as in Unity.
			return new Ray(ViewportToWorldPoint(viewport), transform.forward);
		}
	}

	public static class RectTransformUtility {
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) {
			return cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
		}

		/// <summary>
		/// With no camera the screen is the canvas: a screen point is a point in world units.
		/// </summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
			// The camera is ignored and the result is always true; Unity projects through the
			// camera and can return false.
			localPoint = rect.InverseTransformPoint(screenPoint);
			return true;
		}
	}

	public struct Ray {
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit {
		public Vector3 point;
		public float distance;
	}

	/// <summary>
	/// An axis-aligned box around its object's position.
	/// </summary>
	public class BoxCollider : Component {
		/// <summary>
		/// The object's rotation and scale never apply; Unity's box turns and scales with its
		/// transform.
		/// </summary>
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
	}

	public static class LayerMask {
		private static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Table" };

		/// <summary>
		/// The layers the project's settings hold; -1 for any other name.
		/// </summary>
		public static int NameToLayer(string layerName) {
			return System.Array.IndexOf(names, layerName);
		}
	}

	public static class Physics {
		/// <summary>
		/// The nearest hit on the active box colliders of the mask's layers.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) {
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (GameObject go in Host.AllObjects().Where(go => go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)) {
				foreach (BoxCollider box in go.components.OfType<BoxCollider>()) {
					Vector3 min = go.transform.position + box.center - box.size / 2;
					Vector3 max = min + box.size;
					// A ray that starts inside a box hits it at distance 0; Unity does not report
					// colliders that the ray starts inside.
					float near = 0, far = maxDistance;
					for (int axis = 0; axis < 3; axis++) {
						float o = Axis(ray.origin, axis), d = Axis(ray.direction, axis);
						if (d == 0) {
							if (o < Axis(min, axis) || o > Axis(max, axis)) {
								far = -1;
							}
							continue;
						}
						float t1 = (Axis(min, axis) - o) / d, t2 = (Axis(max, axis) - o) / d;
						near = Mathf.Max(near, Mathf.Min(t1, t2));
						far = Mathf.Min(far, Mathf.Max(t1, t2));
					}
					if (near <= far && near < hitInfo.distance) {
						hitInfo = new RaycastHit { point = ray.origin + ray.direction * near, distance = near };
					}
				}
			}
			return hitInfo.distance < float.PositiveInfinity;
		}

		private static float Axis(Vector3 v, int axis) {
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}
	}

	public enum KeyCode {
		None, Return, UpArrow, DownArrow, RightArrow, LeftArrow, LeftShift, RightShift
	}

	/// <summary>
	/// This frame's input, as the host set it.
	/// </summary>
	public static class Input {
		private static HashSet<KeyCode> held = new HashSet<KeyCode>();
		private static HashSet<KeyCode> released = new HashSet<KeyCode>();
		private static bool mouseHeld;
		private static bool mouseReleased;

		public static Vector3 mousePosition { get; private set; }

		internal static void Set(HashSet<KeyCode> held, HashSet<KeyCode> released, Vector3 mousePosition, bool mouseHeld, bool mouseReleased) {
			Input.held = held;
			Input.released = released;
			Input.mousePosition = mousePosition;
			Input.mouseHeld = mouseHeld;
			Input.mouseReleased = mouseReleased;
		}

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}

		/// <summary>
		/// Released this frame.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) {
			return released.Contains(key);
		}

		/// <summary>
		/// -1, 0 or 1 from the arrow keys.
		/// </summary>
		public static float GetAxis(string axisName) {
			// Any name other than Horizontal reads the vertical arrows, unsmoothed; Unity smooths
			// keyboard axes and throws for unknown names.
			bool horizontal = axisName == "Horizontal";
			float positive = GetKey(horizontal ? KeyCode.RightArrow : KeyCode.UpArrow) ? 1 : 0;
			float negative = GetKey(horizontal ? KeyCode.LeftArrow : KeyCode.DownArrow) ? 1 : 0;
			return positive - negative;
		}

		public static bool GetMouseButton(int button) {
			return button == 0 && mouseHeld;
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && mouseReleased;
		}
	}
}
