using UnityEngine;

public enum LandType
{
    NONE = 0, ROCK_LAND, SAND_LAND, FUTILE_LAND, DIRT_LAND, GRASS_LAND
}

public enum ResourceType
{
    ENERGY = 0, WOOD, STONES, FOOD, GEMSTONES
}

/// <summary>
/// The six directions take 0 to 5; NONE is -1, outside that range.
/// </summary>
public enum HexDirection
{
    NONE = -1, LEFTUP = 0, UP, RIGHTUP, RIGHTDOWN, DOWN, LEFTDOWN
}

/// <summary>
/// One tile of the world. It stands at its coordinate's world position and keeps the blueprint
/// named by blueprintName as its child.
/// </summary>
public class Hex : MonoBehaviour {

	[SerializeField]
	private AxialCoordinate _coordinate;
	public AxialCoordinate coordinate {
		get {
			return _coordinate;
		}
		set {
			_coordinate = value;
			transform.position = value.ToWorldPosition();
		}
	}

	public LandType fillLandType;
	public LandType edgeLandType;

	[SerializeField]
	private string _blueprintName;
	[SerializeField]
	private Blueprint blueprint;
	/// <summary>
	/// A new name replaces the blueprint child with one made from the description of that name; no
	/// name, or no description of that name, leaves none.
	/// </summary>
	public string blueprintName {
		get {
			return _blueprintName;
		}
		set {
			if (value == _blueprintName) {
				return;
			}
			_blueprintName = value;
			if (blueprint != null) {
				Destroy(blueprint.gameObject);
				blueprint = null;
			}
			if (string.IsNullOrEmpty(value)) {
				return;
			}
			BlueprintDescription description = BlueprintExpansionCollection.GetDescription(value);
			// CreateBlueprint warns and gives null when the prefab holds no Blueprint.
			blueprint = description == null ? null : description.CreateBlueprint();
			if (blueprint != null) {
				blueprint.transform.parent = transform;
				blueprint.transform.localPosition = Vector3.zero;
			}
		}
	}

	public Player owner;

	/// <summary>
	/// Slot i holds the neighbour in HexDirection i, or null; filled by World.ConnectAll.
	/// </summary>
	public Hex[] neighbors = new Hex[6];
}
