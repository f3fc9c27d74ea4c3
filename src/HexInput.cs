using System;
using UnityEngine;

/// <summary>
/// Turns each click into a tap on the hex under the pointer, or on null over empty space.
/// </summary>
public class HexInput : MonoBehaviour {

	private World _world;
	public World world {
		get {
			if (_world == null) {
				_world = Hierarchy.GetComponentWithTag<World>();
			}
			return _world;
		}
	}

	public event Action<Hex> OnTap;

	protected void Update() {
		if (Input.GetMouseButtonUp(0) && OnTap != null) {
			OnTap(GetHexAt(Input.mousePosition));
		}
	}

	/// <summary>
	/// Follows the camera's ray down to the plane the map lies on.
	/// </summary>
	public Hex GetHexAt(Vector3 screenPosition) {
		Ray ray = Camera.main.ScreenPointToRay(screenPosition);
		float height = world.transform.position.y;
		// A ray that runs along the plane, or away from it, meets no hex.
		if (Mathf.Approximately(ray.direction.y, 0f) || (height - ray.origin.y) / ray.direction.y < 0) {
			return null;
		}
		Vector3 point = ray.origin + ray.direction * ((height - ray.origin.y) / ray.direction.y);
		return world.FindHexAt(AxialCoordinate.FromWorldPosition(point));
	}
}
