/*
 * Groups description assets into one expansion. GetAllDescriptions lazily yields the stored
 * descriptions themselves. GetDescription returns a copy of the first description, in array order,
 * whose name matches, or null when none does.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BlueprintExpansion : MonoBehaviour {

	public BlueprintDescriptionAsset[] descriptionAssets;

	public IEnumerable<BlueprintDescription> GetAllDescriptions() {
		return descriptionAssets.Select((BlueprintDescriptionAsset blueprintAsset) => blueprintAsset.asset);
	}

	public IEnumerable<BlueprintDescriptionAsset> GetAllDescriptionAssets() {
		return descriptionAssets;
	}

	public BlueprintDescription GetDescription(string name) {
		var descriptionAsset = descriptionAssets.Where(asset => asset.asset.name == name).FirstOrDefault();
		if (descriptionAsset == null) { return null; }
		return new BlueprintDescription(descriptionAsset.asset);
	}

}
