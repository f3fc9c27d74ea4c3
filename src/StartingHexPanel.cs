/*
 * Button handlers that report one of five land types to the StartingHexInteraction held in
 * interaction.
 */
using UnityEngine;

public class StartingHexPanel : MonoBehaviour {

	/// <summary>
	/// Assigned by StartingHexInteraction whenever it activates this panel.
	/// </summary>
	[HideInInspector]
	public StartingHexInteraction interaction;

	public void SelectLandTypeGrass() {
		interaction.Select(LandType.GRASS_LAND);
	}

	public void SelectLandTypeDirt() {
		interaction.Select(LandType.DIRT_LAND);
	}

	public void SelectLandTypeFutile() {
		interaction.Select(LandType.FUTILE_LAND);
	}

	public void SelectLandTypeSand() {
		interaction.Select(LandType.SAND_LAND);
	}

	public void SelectLandTypeRock() {
		interaction.Select(LandType.ROCK_LAND);
	}

}
