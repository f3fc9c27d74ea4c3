using UnityEngine;

namespace MapSelection {

	public class MapUISpawner : MonoBehaviour {

		public GameObject mapUIPrefab;

		/// <summary>
		/// Awake runs on the first activation, so the list is built once from the tagged
		/// MapCollection.
		/// </summary>
		protected void Awake() {
			// Spawn a UI element on this very game object for every map
			MapCollection mapCollection = Hierarchy.GetComponentWithTag<MapCollection>();
			foreach (MapAsset asset in mapCollection.mapAssets) {
				Map map = asset.asset;
				GameObject mapUIGameObject = Instantiate(mapUIPrefab, transform, false);
				MapUI mapUI = mapUIGameObject.GetComponent<MapUI>();
				mapUI.SetFromMap(map);
			}
		}
	}

}
