/*
 * Runs the whole game as one Start coroutine that steps through interactions in a fixed order: map
 * selection, player creation, world loading, starting hex assignment and the starting land choice.
 * After that come repeating rounds of swap, valuation and build for each player. Each step follows
 * the same pattern: start the interaction, yield until IsFinished, read its value, then end it.
 * Interactions are found lazily among this object's children, and the world and player panel are
 * found through Hierarchy.
 */
using System.Collections;
using UnityEngine;

public class GameFlow : MonoBehaviour {

	private World _world;
	public World world {
		get {
			if (_world == null) {
				_world = Hierarchy.GetComponentWithTag<World>();
			}
			return _world;
		}
	}

	private MapSelectionInteraction _mapSelectionInteraction;
	public MapSelectionInteraction mapSelectionInteraction {
		get {
			if (_mapSelectionInteraction == null) {
				// Passing true includes inactive children, which matters because EndInteraction
				// deactivates each interaction's GameObject.
				_mapSelectionInteraction = GetComponentInChildren<MapSelectionInteraction>(true);
			}
			return _mapSelectionInteraction;
		}
	}

	private PlayerCreationInteraction _playerCreationInteraction;
	public PlayerCreationInteraction playerCreationInteraction {
		get {
			if (_playerCreationInteraction == null) {
				_playerCreationInteraction = GetComponentInChildren<PlayerCreationInteraction>(true);
			}
			return _playerCreationInteraction;
		}
	}

	private StartingHexInteraction _startingHexInteraction;
	public StartingHexInteraction startingHexInteraction {
		get {
			if (_startingHexInteraction == null) {
				_startingHexInteraction = GetComponentInChildren<StartingHexInteraction>(true);
			}
			return _startingHexInteraction;
		}
	}

	private SwapPlayerInteraction _swapPlayerInteraction;
	public SwapPlayerInteraction swapPlayerInteraction {
		get {
			if (_swapPlayerInteraction == null) {
				_swapPlayerInteraction = GetComponentInChildren<SwapPlayerInteraction>(true);
			}
			return _swapPlayerInteraction;
		}
	}

	private ValuationPhaseInteraction _valuationPhaseInteraction;
	public ValuationPhaseInteraction valuationPhaseInteraction {
		get {
			if (_valuationPhaseInteraction == null) {
				_valuationPhaseInteraction = GetComponentInChildren<ValuationPhaseInteraction>(true);
			}
			return _valuationPhaseInteraction;
		}
	}

	private BuildingPhaseInteraction _buildPhaseInteraction;
	public BuildingPhaseInteraction buildPhaseInteraction {
		get {
			if (_buildPhaseInteraction == null) {
				_buildPhaseInteraction = GetComponentInChildren<BuildingPhaseInteraction>(true);
			}
			return _buildPhaseInteraction;
		}
	}

	private PlayerPanel _playerPanel;
	public PlayerPanel playerPanel {
		get {
			if (_playerPanel == null) {
				_playerPanel = Hierarchy.GetComponentWithTag<PlayerPanel>();
			}
			return _playerPanel;
		}
	}

	public ResourceSet startingResourceSet;

	public float worldLoadTime = 1f;

	/// <summary>
	/// Unity runs a Start that returns IEnumerator as a coroutine, so the whole game flow lives in
	/// this one method.
	/// </summary>
	public IEnumerator Start() {
		// Map Selection
		mapSelectionInteraction.StartInteraction();

		// yield return null resumes on the next frame, so each wait checks IsFinished once per
		// frame.
		while (!mapSelectionInteraction.IsFinished()) {
			yield return null;
		}

		Map map = mapSelectionInteraction.GetValue();
		mapSelectionInteraction.EndInteraction();

		// Player Creation
		playerCreationInteraction.SetNumberOfPlayers(map.numberOfPlayers);
		playerCreationInteraction.StartInteraction();

		while (!playerCreationInteraction.IsFinished()) {
			yield return null;
		}

		Player[] players = playerCreationInteraction.GetValue();
		playerCreationInteraction.EndInteraction();

		playerPanel.Load();

		// initially give every player the starting resources
		foreach (Player player in players) {
			player.resources = startingResourceSet;
		}

		// Every hex plays its load animation over worldLoadTime, and the coroutine waits that long
		// before assigning hexes.
		world.LoadMap(map);
		foreach (Hex hex in world.hexes) {
			SpriteLoadAnimation sa = hex.GetComponent<SpriteLoadAnimation>();
			sa.Load(worldLoadTime);
		}
		yield return new WaitForSeconds(worldLoadTime);

		// Assignment of starting hexes
		Hex[] startingPositions = world.GetStartingPositions();
		// Position i goes to players[i], so there must be at least as many players as starting
		// positions. Each such hex gets the blueprint named Townhouse and that player as owner.
		for (int i = 0; i < startingPositions.Length; i++) {
			Player player = players[i];
			player.startingHex = startingPositions[i];

			player.startingHex.blueprintName = "Townhouse";
			player.startingHex.owner = player;
		}

		// Land type of each starting hex
		foreach (Player player in players) {
			startingHexInteraction.StartInteraction(player);

			// StartingHexInteraction works on the player passed to StartInteraction and places its
			// selector on that player's starting hex.
			while (!startingHexInteraction.IsFinished()) {
				yield return null;
			}

			player.startingHex.fillLandType = startingHexInteraction.GetValue();
			startingHexInteraction.EndInteraction();
		}

		bool playerWon = false;
		while (!playerWon) {
			// foreach player:
			//		swap player (show dialog 'it is $players turn')
			//		valuation (roll dice)
			//		building (build or skip)
			foreach (Player player in players) {
				// Swapping
				swapPlayerInteraction.StartInteraction(player);

				while (!swapPlayerInteraction.IsFinished()) {
					yield return null;
				}

				swapPlayerInteraction.EndInteraction();

				// Valuation
				valuationPhaseInteraction.StartInteraction(player);

				while (!valuationPhaseInteraction.IsFinished()) {
					yield return null;
				}

				valuationPhaseInteraction.EndInteraction();

				// Main Phase
				buildPhaseInteraction.StartInteraction(player);

				// BuildingPhaseInteraction finishes only through EndBuildPhase, which is reached
				// via BuildPhasePanel.EndBuildPhase.
				while (!buildPhaseInteraction.IsFinished()) {
					yield return null;
				}

				buildPhaseInteraction.EndInteraction();

			}
		}
	}

}
