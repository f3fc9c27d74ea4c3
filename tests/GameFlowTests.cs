/*
 * Each test drives the game from a new scene to one step of its flow with Play's helpers.
 * ToPlayerCreation, ToStartingHexes and ToAlicesBuildingPhase each build on the one before. The
 * test then sends more text commands through Play.Run and checks the scene through Play's lookups.
 * Time passes only through "wait" commands, so every timed step is pinned down by how long the
 * test waits.
 */
using System.Linq;
using PlayerCreation;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each step of the game's flow, played through the example's scene.
/// </summary>
public class GameFlowTests {

	[Fact]
	public void PickingAMapByKeysOpensPlayerCreationWithOneEntryPerStartingPosition() {
		Play.ToPlayerCreation();

		// The map list starts on Triangle, as ARestartStartsOver shows, so the single RightArrow
		// in ToPlayerCreation moves the choice to Hexagon.
		Assert.Equal("Hexagon", Play.gameFlow.mapSelectionInteraction.GetValue().name);
		Assert.True(Play.gameFlow.playerCreationInteraction.gameObject.activeSelf);
		GameObject panel = Play.gameFlow.playerCreationInteraction.dependencies.Single();
		// The Hexagon map has two starting positions, so the panel gets one PlayerCreationUI for
		// each of them.
		Assert.Equal(2, panel.transform.GetComponentsInChildren<PlayerCreationUI>().Length);
	}

	[Fact]
	public void DoneCreatesThePlayersInOrderWithThePanel() {
		Play.ToPlayerCreation();
		Play.Run("set NameInput#1 InputField text Alice",
			"set NameInput#2 InputField text Bob",
			"click PlayerCreationUI(Clone)#1 SetPlayerTypeHuman",
			"click PlayerCreationUI(Clone)#2 SetPlayerTypeAI",
			"click PlayerCreationUI(Clone)#2 SetPlayerColorFrom Green",
			"click PlayerCreation OnDone");

		Player[] players = Play.players;
		Assert.Equal(new[] { "Alice", "Bob" }, players.Select(p => p.name));
		Assert.IsType<HumanPlayer>(players[0]);
		Assert.IsType<AIPlayer>(players[1]);
		// Indexes follow the order of the entries, so Alice gets 0 and Bob gets 1.
		Assert.Equal(new[] { 0, 1 }, players.Select(p => p.index));
		Assert.Equal(Color.green, players[1].color);
		// Each PlayerUI in the panel is mapped back to the player that owns it, so this checks
		// that the panel lists the players in the same order.
		Assert.Equal(players, Play.gameFlow.playerPanel.GetComponentsInChildren<PlayerUI>().Select(ui => Play.players.Single(p => p.ui == ui)));
	}

	[Fact]
	public void TheLandPickedReachesEachStartingHex() {
		Play.ToStartingHexes();
		Player alice = Play.players[0], bob = Play.players[1];
		Assert.Equal("Townhouse", alice.startingHex.blueprintName);
		Assert.Equal(alice, alice.startingHex.owner);

		Play.Run("click StartingHexPanel SelectLandTypeSand");
		Assert.Equal(LandType.SAND_LAND, alice.startingHex.fillLandType);
		// Once Alice has picked, the starting-hex turn passes to Bob.
		Assert.Equal(bob, Play.gameFlow.startingHexInteraction.GetPlayer());

		// The short wait is needed before Bob's pick shows on his hex, and Alice's earlier choice
		// must stay Sand.
		Play.Run("click StartingHexPanel SelectLandTypeRock", "wait 0.1");
		Assert.Equal(LandType.ROCK_LAND, bob.startingHex.fillLandType);
		Assert.Equal(LandType.SAND_LAND, alice.startingHex.fillLandType);
	}

	[Fact]
	public void ASwapLastsItsDuration() {
		Play.ToStartingHexes();
		Play.Run("click StartingHexPanel SelectLandTypeGrass", "click StartingHexPanel SelectLandTypeSand", "wait 0.9");
		// After 0.9 s the swap is still running.
		Assert.True(Play.gameFlow.swapPlayerInteraction.gameObject.activeSelf);

		// At 1.1 s in all, the swap has ended and valuation has begun, so the swap lasts between
		// 0.9 s and 1.1 s.
		Play.Run("wait 0.2");
		Assert.False(Play.gameFlow.swapPlayerInteraction.gameObject.activeSelf);
		Assert.True(Play.gameFlow.valuationPhaseInteraction.gameObject.activeSelf);
	}

	[Fact]
	public void AValuationPaysTheCurrentPlayerForTheHexesItOwnsOnly() {
		Play.ToStartingHexes();
		Play.Run("click StartingHexPanel SelectLandTypeGrass", "click StartingHexPanel SelectLandTypeSand", "wait 1.1");
		Player alice = Play.players[0], bob = Play.players[1];

		Assert.True(Play.gameFlow.valuationPhaseInteraction.gameObject.activeSelf);
		Assert.Equal(new ResourceSet { energy = 3, wood = 2, food = 4 }, alice.resources);
		Assert.Equal(new ResourceSet { energy = 2, wood = 2, food = 2 }, bob.resources);
		ResourcePopup[] popups = Hierarchy.GetComponentWithTag<ResourcePopupSpawner>().GetComponentsInChildren<ResourcePopup>();
		// The popups are read in child order under the spawner.
		Assert.Equal(new[] { "1", "2" }, popups.Select(p => p.amountText.text));
	}

	[Fact]
	public void ABuildPaysItsCostAndTheListHidesWhatIsUnaffordable() {
		Play.ToAlicesBuildingPhase();
		Player alice = Play.players[0];
		Hex hex = Play.HexAt(-2, 1);

		Play.Run(Play.Tap(hex));
		Assert.Equal(new[] { "Lumbercamp", "Mine" }, Play.buildList);

		Play.Run("click BuildPhaseBlueprintPanel#1 Build");
		Assert.Equal("Lumbercamp", hex.blueprintName);
		Assert.Equal(alice, hex.owner);
		Assert.Equal(new ResourceSet { energy = 2, wood = 2, food = 3 }, alice.resources);
		Assert.IsType<Lumbercamp>(hex.GetComponentInChildren<Blueprint>());
		Assert.False(Play.selectorShown);
	}

	[Fact]
	public void ATapSelectsOnlyAFreeHexNextToTheCurrentPlayers() {
		Play.ToAlicesBuildingPhase();

		// (-2, 0) holds Alice's own Townhouse, so it is not free.
		Play.Run(Play.Tap(Play.HexAt(-2, 0)));
		Assert.False(Play.selectorShown);
		// (1, 0) is next to Bob's hex at (2, 0) but three steps from Alice's, so it can't be
		// selected either.
		Play.Run(Play.Tap(Play.HexAt(1, 0)));
		Assert.False(Play.selectorShown);

		Play.Run(Play.Tap(Play.HexAt(-1, 0)));
		Assert.True(Play.selectorShown);
		Assert.True(Play.buildPanel.selectionRoot.gameObject.activeSelf);

		// Tapping the selected hex again clears the selection.
		Play.Run(Play.Tap(Play.HexAt(-1, 0)));
		Assert.False(Play.selectorShown);

		// A tap somewhere else also clears it, and hides the build list as well.
		Play.Run(Play.Tap(Play.HexAt(-1, 0)), "tap 700 500");
		Assert.False(Play.selectorShown);
		Assert.False(Play.buildPanel.selectionRoot.gameObject.activeSelf);
		Assert.Empty(Play.buildList);
	}

	[Fact]
	public void EndingTheBuildPhaseGivesTheNextPlayerATurn() {
		Play.ToAlicesBuildingPhase();

		// The 2.1 s wait covers the handover before Bob's build phase opens.
		Play.Run("click BuildPhasePanel EndBuildPhase", "wait 2.1");
		Assert.Equal(Play.players[1], Play.gameFlow.buildPhaseInteraction.GetPlayer());
		Assert.True(Play.gameFlow.buildPhaseInteraction.gameObject.activeSelf);
	}

	[Fact]
	public void ARestartStartsOver() {
		Play.ToAlicesBuildingPhase();

		Play.Run("click PauseMenu Restart");
		Assert.Empty(Play.players);
		Assert.Empty(Play.world.hexes);
		Assert.True(Play.gameFlow.mapSelectionInteraction.gameObject.activeSelf);
		// Return with no arrow key picks Triangle again, so the Hexagon choice from before the
		// restart is gone.
		Play.Run("key Return");
		Assert.Equal("Triangle", Play.gameFlow.mapSelectionInteraction.GetValue().name);
	}
}
