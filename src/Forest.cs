/*
 * Each frame, also in edit mode, activates only densityGameObjects[density]. A negative density
 * shows index 0, and a density at or past the array length shows none.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Forest : Blueprint {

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
