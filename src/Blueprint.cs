using UnityEngine;

/// <summary>
/// Base for anything placed on a hex; it reads its hex from the parent hierarchy.
/// </summary>
public abstract class Blueprint : MonoBehaviour {

	private Hex _hex;

	public Hex hex {
		get {
			if (_hex == null) {
				_hex = GetComponentInParent<Hex>();
			}
			return _hex;
		}
	}

	private BlueprintDescription description;

	/// <summary>
	/// Runs every frame, so the hex land type keeps following the description after any change.
	/// </summary>
	protected void LateUpdate() {
		// setting the land type after it has been rendered
		// so that neighbor hexes can hook into the land type to render relations
		if (description != null && description.landType != LandType.NONE) {
			hex.fillLandType = description.landType;
		}
	}

	public BlueprintDescription GetDescription() {
		return description;
	}

	/// <summary>
	/// The description is set by CreateBlueprint right after instantiation and is not set earlier.
	/// </summary>
	public void SetDescription(BlueprintDescription blueprintDescription) {
		description = blueprintDescription;
	}

}
