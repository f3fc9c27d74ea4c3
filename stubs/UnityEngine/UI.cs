// Stand-in for the Unity engine's UI: plain components that hold what the scripts set. Nothing is
// drawn; the horizontal layout only places the children side by side.
namespace UnityEngine.EventSystems {

	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI {

	public class Graphic : EventSystems.UIBehaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Text : Graphic {
		public string text = string.Empty;
	}

	public class InputField : EventSystems.UIBehaviour {
		public string text = string.Empty;
	}

	public class LayoutElement : EventSystems.UIBehaviour {
		public float minHeight;
	}

	public class ScrollRect : EventSystems.UIBehaviour {
		public RectTransform content;
		public RectTransform viewport;

		/// <summary>
		/// Nothing scrolls by itself here, so there is no motion to stop.
		/// </summary>
		public void StopMovement() { }
	}

	/// <summary>
	/// Places the children left to right by their widths, each frame.
	/// </summary>
	public class HorizontalLayoutGroup : EventSystems.UIBehaviour {
		public float spacing;

		protected void LateUpdate() {
			float x = 0;
			foreach (RectTransform child in transform) {
				float width = child.sizeDelta.x;
				child.localPosition = new Vector3(x + width / 2, 0, 0);
				x += width + spacing;
			}
		}
	}
}
