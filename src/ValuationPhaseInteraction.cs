/*
 * OnStart walks every hex of the world, skips any whose owner is not this player or whose
 * blueprint name yields no description, and adds that description's valuation to the player's
 * resources. The world and popup spawner are found by tag on first use and then cached. IsFinished
 * compares GetActiveTime with the same valuationDuration that is passed to each popup.
 */
using UnityEngine;

/// <summary>
/// Pays the player what its hexes yield: each owned hex adds its blueprint's valuation, shown as
/// popups over the hex. Finishes after valuationDuration.
/// </summary>
public class ValuationPhaseInteraction : PlayerInteraction {

	private World _world;
	public World world {
		get {
			if (_world == null) {
				_world = Hierarchy.GetComponentWithTag<World>();
			}
			return _world;
		}
	}

	private ResourcePopupSpawner _resourcePopupSpawner;
	public ResourcePopupSpawner resourcePopupSpawner {
		get {
			if (_resourcePopupSpawner == null) {
				_resourcePopupSpawner = Hierarchy.GetComponentWithTag<ResourcePopupSpawner>();
			}
			return _resourcePopupSpawner;
		}
	}

	public float valuationDuration = 1f;

	protected override void OnStart() {
		base.OnStart();

		foreach (Hex hex in world.hexes) {
			if (hex.owner != player) {
				continue;
			}
			BlueprintDescription description = BlueprintExpansionCollection.GetDescription(hex.blueprintName);
			if (description == null) {
				continue;
			}
			ResourceSet valuation = description.valuation;
			player.resources += valuation;

			// In ResourceType's order.
			int[] amounts = { valuation.energy, valuation.wood, valuation.stones, valuation.food, valuation.gemstones };
			for (int i = 0; i < amounts.Length; i++) {
				// A zero or negative amount still changes the resources but shows no popup: a
				// valuation of 2 wood and -1 food pops up wood only.
				if (amounts[i] > 0) {
					resourcePopupSpawner.ShowPopupAt(valuationDuration, hex.transform.position, (ResourceType)i, amounts[i]);
				}
			}
		}
	}

	public override bool IsFinished() {
		return GetActiveTime() >= valuationDuration;
	}
}
