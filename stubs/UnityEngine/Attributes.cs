// Stand-in for the Unity engine: the attributes the scripts carry. Only ContextMenu and
// SerializeField are read (by the host and by Instantiate's copy).
using System;

namespace UnityEngine {

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public abstract class PropertyAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute {
		public readonly string header;

		public HeaderAttribute(string header) {
			this.header = header;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class MultilineAttribute : PropertyAttribute { }

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute {
		public readonly string menuItem;

		/// <summary>
		/// Unity also offers overloads with a validate flag and a priority.
		/// </summary>
		public ContextMenu(string itemName) {
			menuItem = itemName;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public readonly Type m_Type0;

		/// <summary>
		/// Takes only one required type; Unity's RequireComponent also takes two or three.
		/// </summary>
		public RequireComponent(Type requiredComponent) {
			m_Type0 = requiredComponent;
		}
	}
}
