/*
 * Carries the player count to the setup UI and finishes once Select is called. GetValue returns
 * the Player components found under playerParent.
 */
using UnityEngine;

public class PlayerCreationInteraction : Interaction {

	public Transform playerParent;

	private bool hasSelected;
	private int numberOfPlayers;

	protected override void OnStart() {
		hasSelected = false;
	}

	public void SetNumberOfPlayers(int numberOfPlayers) {
		this.numberOfPlayers = numberOfPlayers;
	}

	public int GetNumberOfPlayers() {
		return numberOfPlayers;
	}

	public void Select() {
		hasSelected = true;
	}

	public Player[] GetValue() {
		return playerParent.GetComponentsInChildren<Player>();
	}

	public override bool IsFinished() {
		return hasSelected;
	}
}
