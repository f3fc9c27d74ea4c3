/***
*
*   Official docs:
*   https://docs.unity3d.com/ScriptReference/PropertyAttribute.html
*
*   Reference:
*   https://answers.unity.com/questions/489942/how-to-make-a-readonly-property-in-inspector.html
*
*/
using UnityEngine;

/// <summary>
/// A PropertyAttribute with no members, used only as a marker on serialized fields.
/// </summary>
public class ReadOnlyAttribute : PropertyAttribute { }
