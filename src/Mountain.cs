/*
 * Each frame, even in edit mode, enables only the object at index density. Negative values show
 * index 0, and values at or beyond the array length show nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Mountain : Blueprint {

	public int density;
	public GameObject[] densityGameObjects;

	protected void Update() {
		int activeDensity = Mathf.Clamp(density, 0, densityGameObjects.Length);
		for (int i = 0; i < densityGameObjects.Length; i++) {
			GameObject densityGo = densityGameObjects[i];
			densityGo.SetActive(i == activeDensity);
		}
	}
}
