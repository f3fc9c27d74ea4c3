/*
 * Lets the current player pick a hex to build on. OnStart takes the BuildPhasePanel from the
 * player's UI content, which base.OnStart resolves first, and subscribes to hex taps; OnEnd
 * deselects and unsubscribes. Deselection goes through the panel, which calls back DeselectInWorld
 * to hide the selector and clear selectedHex. The phase is finished only once EndBuildPhase is
 * called.
 */
using System.Linq;
using UnityEngine;

public class BuildingPhaseInteraction : PlayerInteraction {

	private Selector _selector;
	public Selector selector {
		get {
			if (_selector == null) {
				_selector = Hierarchy.GetComponentWithTag<Selector>();
			}
			return _selector;
		}
	}

	private HexInput _hexInput;
	public HexInput hexInput {
		get {
			if (_hexInput == null) {
				_hexInput = Hierarchy.GetComponentWithTag<HexInput>();
			}
			return _hexInput;
		}
	}

	private bool finished;

	private BuildPhasePanel buildPhasePanel;

	protected override void OnStart() {
		base.OnStart();

		finished = false;

		buildPhasePanel = playerUIContent
			.GetComponent<BuildPhasePanel>();

		hexInput.OnTap += SelectHex;
	}

	private Hex selectedHex;
	private void SelectHex(Hex hex) {
		// A null tap, or a second tap on the hex already selected, only deselects.
		if (hex == null || hex == selectedHex) {
			DeselectHex();
		} else {
			if (selectedHex != null) {
				DeselectHex();
			}
			// Ownership
			bool hasOwner = (hex.owner != null);
			// Adjacency
			bool isAdjacentToOwn = hex.neighbors.Any((Hex neighbor) => {
				return neighbor != null && neighbor.owner == player;
			});

			// Only an unowned hex next to one of the player's hexes is selected; any other tap
			// leaves nothing selected.
			if (!hasOwner && isAdjacentToOwn) {
				// hex has no owner and is adjacent to player's hexes
				selector.ShowAt(hex.coordinate);
				buildPhasePanel.Select(hex);
				selectedHex = hex;
			}
		}
	}

	private void DeselectHex() {
		buildPhasePanel.Deselect();
	}

	public void DeselectInWorld() {
		// Deselect
		selector.Hide();
		selectedHex = null;
	}

	public void EndBuildPhase() {
		DeselectHex();
		finished = true;
	}

	protected override void OnEnd() {
		base.OnEnd();

		DeselectHex();

		hexInput.OnTap -= SelectHex;
	}

	public override bool IsFinished() {
		return finished;
	}

}
