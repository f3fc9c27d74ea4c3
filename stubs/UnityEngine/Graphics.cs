// Stand-in for the Unity engine: curves, gradients, renderers, sprites and meshes as plain data.
// Nothing is drawn.
namespace UnityEngine {

	/// <summary>
	/// Draws nothing.
	/// </summary>
	public static class Gizmos {
		public static Color color { get; set; }
		public static Matrix4x4 matrix { get; set; }

		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public class AnimationCurve {
		private float timeStart, valueStart, timeEnd, valueEnd;

		/// <summary>
		/// Eases from the start value to the end value; outside the times it holds the end values.
		/// </summary>
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) {
			return new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };
		}

		public float Evaluate(float time) {
			float u = Mathf.InverseLerp(timeStart, timeEnd, time);
			return Mathf.Lerp(valueStart, valueEnd, u * u * (3 - 2 * u));
		}
	}

	public struct GradientAlphaKey {
		public float alpha;
		public float time;

		public GradientAlphaKey(float alpha, float time) {
			this.alpha = alpha;
			this.time = time;
		}
	}

	public struct GradientColorKey {
		public Color color;
		public float time;

		public GradientColorKey(Color color, float time) {
			this.color = color;
			this.time = time;
		}
	}

	public class Gradient {
		/// <summary>
		/// There is no Evaluate here; the keys are only stored, unlike Unity's Gradient.
		/// </summary>
		public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0) };
		public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0) };

		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) {
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}
	}

	public class LineRenderer : Component {
		public Gradient colorGradient = new Gradient();
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Sprite : Object { }

	public class Mesh : Object {
		/// <summary>
		/// These are plain fields, so the arrays are shared; Unity's Mesh getters return copies and
		/// its setters copy in.
		/// </summary>
		public Vector3[] vertices;
		public Vector2[] uv;
		public int[] triangles;
	}
}
