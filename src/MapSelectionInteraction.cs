/// <summary>
/// Finishes once Select stores a map. OnStart clears the flag, so each run waits for a new choice.
/// </summary>
public class MapSelectionInteraction : Interaction {

	private bool hasSelectedMap;
	private Map selectedMap;

	protected override void OnStart() {
		hasSelectedMap = false;
	}

	public void Select(Map map) {
		hasSelectedMap = true;
		selectedMap = map;
	}

	public Map GetValue() {
		return selectedMap;
	}

	public override bool IsFinished() {
		return hasSelectedMap;
	}
}
