/*
 * Builds the player setup rows and turns them into players. Awake runs on first activation and
 * spawns one row per player, using the count stored in the creation interaction, so that count
 * must be set beforehand.
 */
using UnityEngine;

namespace PlayerCreation {

	public class PlayerCreationUISpawner : MonoBehaviour {

		private GameFlow _gameFlow;
		public GameFlow gameFlow {
			get {
				if (_gameFlow == null) {
					_gameFlow = Hierarchy.GetComponentWithTag<GameFlow>();
				}
				return _gameFlow;
			}
		}

		public GameObject playerUIPrefab;

		protected void Awake() {
			// Spawn a UI element on this very game object for every player
			int numberOfPlayers = gameFlow.playerCreationInteraction.GetNumberOfPlayers();
			for (int i = 0; i < numberOfPlayers; i++) {
				GameObject playerUIGameObject = Instantiate(playerUIPrefab, transform, false);
				PlayerCreationUI playerUI = playerUIGameObject.GetComponent<PlayerCreationUI>();
				playerUI.SetPlayerIndex(i);
			}
		}

		private void CreatePlayers() {
			foreach (Transform child in transform) {
				child.GetComponent<PlayerCreationUI>().CreatePlayerAt(gameFlow.playerCreationInteraction.playerParent);
			}
		}

		/// <summary>
		/// Players are created under playerParent before the interaction is marked done, so its
		/// GetValue finds them.
		/// </summary>
		public void OnDone() {
			CreatePlayers();
			gameFlow.playerCreationInteraction.Select();
		}

	}

}
