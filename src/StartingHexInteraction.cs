/*
 * Asks a player to choose their starting hex's land type. OnStart shows the selector on that hex
 * and activates the player's content named contentName, pointing each StartingHexPanel at this
 * interaction. A panel then calls Select, which stores the type and finishes the step.
 */
using UnityEngine;

public class StartingHexInteraction : PlayerInteraction {

	private Selector _selector;
	public Selector selector {
		get {
			if (_selector == null) {
				_selector = Hierarchy.GetComponentWithTag<Selector>();
			}
			return _selector;
		}
	}

	public string contentName;

	private bool hasSelected;
	private LandType selectedLandType;

	public LandType GetValue() {
		return selectedLandType;
	}

	public override bool IsFinished() {
		return hasSelected;
	}

	protected override void OnStart() {
		selector.ShowAt(player.startingHex);
		ActivateContent(true);
	}

	protected override void OnEnd() {
		selector.Hide();
		ActivateContent(false);
	}

	private void ActivateContent(bool active) {
		// The flag is reset on both start and end, so a finished choice never carries over to the
		// next player.
		hasSelected = false;

		var rectTransforms = player.ui.GetAllContent(contentName);
		foreach (RectTransform rectTransform in rectTransforms) {
			rectTransform.gameObject.SetActive(active);
			rectTransform.GetComponent<StartingHexPanel>().interaction = this;
		}
	}

	public void Select(LandType landType) {
		selectedLandType = landType;
		hasSelected = true;
	}
}
