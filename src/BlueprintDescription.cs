/*
 * Holds one blueprint's editable data: prefab, sprite, land type, name, expansion name, resource
 * valuation and cost, and summary text. The copy constructor copies every field, so a lookup can
 * hand out a separate description, but prefab and sprite still refer to the same Unity assets.
 * CreateBlueprint instantiates the prefab and gives the new Blueprint this same instance rather
 * than a copy.
 */
using System;
using UnityEngine;

[Serializable]
public class BlueprintDescription {

	public string parentName;
	[Header("Visuals")]
	public GameObject prefab;
	public Sprite sprite;
	public LandType landType;

	[Header("Name")]
	public string name = "Name";
	public string expansionName = "Standard";

	[Header("Resources")]
	public ResourceSet valuation = ResourceSet.ZERO;
	public ResourceSet cost = ResourceSet.ZERO;

	[Header("Summary")]
	[Multiline]
	public string summary = string.Empty;

	public BlueprintDescription() { }
	public BlueprintDescription(string name) {
		this.name = name;
	}
	public BlueprintDescription(BlueprintDescription other) {
		this.name = other.name;
		this.expansionName = other.expansionName;
		this.parentName = other.parentName;
		this.valuation = other.valuation;
		this.cost = other.cost;
		this.summary = other.summary;
		this.prefab = other.prefab;
		this.sprite = other.sprite;
		this.landType = other.landType;
	}

	public Blueprint CreateBlueprint() {
		// The component is checked on the prefab before instantiating, so nothing is spawned when
		// the prefab lacks a Blueprint.
		Blueprint p = prefab.GetComponent<Blueprint>();
		if (p == null) {
			Debug.LogWarning("Cannot create Blueprint instance for '" + name + "' from prefab '" + prefab.name + "'. Please make sure that the prefab '" + prefab.name + "' has one component of Blueprint");
			return null;
		}

		GameObject go = GameObject.Instantiate(prefab);
		go.name = ToString();
		Blueprint bp = go.GetComponent<Blueprint>();
		bp.SetDescription(this);
		return bp;
	}

	public override string ToString() {
		// With the default field values this yields "Name (Standard)".
		return name + " (" + expansionName + ")";
	}

}
