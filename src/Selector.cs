using UnityEngine;

/// <summary>
/// Moves to a hex and shows its marker there. The tagged object stays active so that it can be
/// found; only the marker is hidden.
/// </summary>
public class Selector : MonoBehaviour {

	public GameObject marker;

	public void ShowAt(Hex hex) {
		ShowAt(hex.coordinate);
	}

	public void ShowAt(AxialCoordinate coordinate) {
		transform.position = coordinate.ToWorldPosition();
		marker.SetActive(true);
	}

	public void Hide() {
		marker.SetActive(false);
	}
}
