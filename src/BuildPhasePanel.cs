/*
 * Drives the build-phase UI for one selected hex. Select switches to the selection view and spawns
 * one entry for each description the current player can pay for. An entry's Build writes the
 * blueprint name and owner onto the hex, deducts the cost and calls Deselect. Deselect restores
 * the empty view, destroys the entries, and tells the build interaction to hide its world selector
 * and forget the hex.
 */
using UnityEngine;

public class BuildPhasePanel : MonoBehaviour {

	private GameFlow _gameFlow;
	public GameFlow gameFlow {
		get {
			if (_gameFlow == null) {
				_gameFlow = Hierarchy.GetComponentWithTag<GameFlow>();
			}
			return _gameFlow;
		}
	}

	public GameObject blueprintPanelPrefab;
	public RectTransform blueprintPanelParent;
	public GameObject blueprintPanelEmptyGameObject;

	public RectTransform noSelectionRoot;
	public RectTransform selectionRoot;

	private Hex selectedHex;
	public void Select(Hex hex) {
		selectedHex = hex;

		noSelectionRoot.gameObject.SetActive(false);
		selectionRoot.gameObject.SetActive(true);

		// Entries are added without removing old ones, so this relies on an earlier Deselect
		// having cleared the list.
		foreach (BlueprintDescription blueprintDescription in BlueprintExpansionCollection.GetAllDescriptions(BlueprintFilter)) {
			GameObject blueprintPanelGameObject = Instantiate(blueprintPanelPrefab, blueprintPanelParent, false);
			blueprintPanelGameObject.name = blueprintPanelPrefab.name;
			BuildPhaseBlueprintPanel blueprintPanel = blueprintPanelGameObject.GetComponent<BuildPhaseBlueprintPanel>();
			blueprintPanel.SetFrom(blueprintDescription);
		}

		blueprintPanelEmptyGameObject.SetActive(blueprintPanelParent.childCount == 0);
	}

	public bool BlueprintFilter(BlueprintDescription blueprintDescription) {
		Player player = gameFlow.buildPhaseInteraction.GetPlayer();
		bool playerHasResource = player.resources.ContainsAtLeast(blueprintDescription.cost);
		// Besides being affordable, a description must also pass IsStrongPositive on its cost.
		return blueprintDescription.cost.IsStrongPositive() && playerHasResource;
	}

	public void EndBuildPhase() {
		gameFlow.buildPhaseInteraction.EndBuildPhase();
	}

	public void Deselect() {
		noSelectionRoot.gameObject.SetActive(true);
		selectionRoot.gameObject.SetActive(false);

		foreach (Transform child in blueprintPanelParent) {
			Destroy(child.gameObject);
		}
		gameFlow.buildPhaseInteraction.DeselectInWorld();
	}

	/// <summary>
	/// Needs an earlier Select, since it writes to selectedHex.
	/// </summary>
	public void Build(BlueprintDescription blueprintDescription) {
		selectedHex.blueprintName = blueprintDescription.name;

		Player player = gameFlow.buildPhaseInteraction.GetPlayer();
		selectedHex.owner = player;

		player.resources -= blueprintDescription.cost;
		Deselect();
	}

}
