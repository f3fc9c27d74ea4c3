/*
 * One entry in the build list. SetFrom shows a description's name, sprite and cost and keeps the
 * description. Build hands that description to the enclosing BuildPhasePanel, which is found once
 * through the parent hierarchy.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildPhaseBlueprintPanel : MonoBehaviour {

	private BuildPhasePanel _buildPhasePanel;
	public BuildPhasePanel buildPhasePanel {
		get {
			if (_buildPhasePanel == null) {
				_buildPhasePanel = GetComponentInParent<BuildPhasePanel>();
			}
			return _buildPhasePanel;
		}
	}

	public Text blueprintNameText;
	public Image blueprintImage;

	public ResourcePanel blueprintCostResourcePanel;

	private BlueprintDescription blueprintDescription;

	public void SetFrom(BlueprintDescription blueprintDescription) {
		this.blueprintDescription = blueprintDescription;
		blueprintNameText.text = blueprintDescription.name;
		blueprintImage.sprite = blueprintDescription.sprite;
		blueprintCostResourcePanel.SetFrom(blueprintDescription.cost);
	}

	public void Build() {
		buildPhasePanel.Build(blueprintDescription);
	}

}
