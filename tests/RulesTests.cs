/*
 * These tests check the rules underneath the flow, one at a time. World tests load the Hexagon map
 * through a menu command and then inspect hexes directly. ResourceSet and MeshBuilder tests create
 * their objects with no scene at all. The drag test builds its own table and draggable object and
 * feeds pointer input to Host frame by frame.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the game rests on: the world's layout, taps, blueprints and costs; a quad's UVs and a drag.
/// </summary>
public class RulesTests {

	[Fact]
	public void WorldLinksEachNeighbourInTheSlotOfItsDirection() {
		Play.NewGame();
		Play.Run("menu World World Load Hexagon");
		Hex center = Play.HexAt(0, 0);

		// Signs of the step in x and z, in HexDirection's order.
		int[,] expected = { { -1, 1 }, { 0, 1 }, { 1, 1 }, { 1, -1 }, { 0, -1 }, { -1, -1 } };
		for (int i = 0; i < 6; i++) {
			Hex neighbor = center.neighbors[i];
			Vector3 step = neighbor.transform.position - center.transform.position;
			Assert.Equal(expected[i, 0], Math.Sign(Math.Round(step.x, 3)));
			Assert.Equal(expected[i, 1], Math.Sign(Math.Round(step.z, 3)));
			// The opposite direction is three slots on, wrapping at 6. For example, slot 1 (step
			// +z) pairs with slot 4 (step −z).
			Assert.Same(center, neighbor.neighbors[(i + 3) % 6]);
		}
		// (2, 0) lies on the rim of the Hexagon map, so only three of its six slots are filled.
		Assert.Equal(3, Play.HexAt(2, 0).neighbors.Count(n => n != null));
	}

	[Fact]
	public void ATapAnywhereInsideAHexFindsThatHexAndNoneOffTheMap() {
		Play.NewGame();
		Play.Run("menu World World Load Hexagon");
		HexInput input = Hierarchy.GetComponentWithTag<HexInput>();

		foreach (Hex hex in Play.world.hexes) {
			// The test samples twelve points 30° apart, each 0.45 units from the hex centre.
			for (int step = 0; step < 12; step++) {
				float angle = step * Mathf.PI / 6;
				Vector3 point = hex.transform.position + new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * 0.45f;
				Assert.Same(hex, input.GetHexAt(Camera.main.WorldToScreenPoint(point)));
			}
		}
		// (799, 599) is the top-right pixel of the 800×600 screen set by NewGame, and no hex lies
		// there.
		Assert.Null(input.GetHexAt(new Vector3(799, 599, 0)));
	}

	[Fact]
	public void AHexKeepsItsBlueprintInStepWithItsName() {
		Play.NewGame();
		Play.Run("menu World World Load Hexagon");
		Hex hex = Play.HexAt(0, 0);

		hex.blueprintName = "Forest";
		Play.Run("wait 0.1");
		// Forest fills the hex with GRASS_LAND and Mine fills it with ROCK_LAND. An unknown name
		// leaves the hex with no blueprint.
		Assert.IsType<Forest>(hex.GetComponentsInChildren<Blueprint>().Single());
		Assert.Equal(LandType.GRASS_LAND, hex.fillLandType);

		hex.blueprintName = "Mine";
		Play.Run("wait 0.1");
		Assert.IsType<Mine>(hex.GetComponentsInChildren<Blueprint>().Single());
		Assert.Equal(LandType.ROCK_LAND, hex.fillLandType);

		hex.blueprintName = "No such blueprint";
		Play.Run("wait 0.1");
		Assert.Empty(hex.GetComponentsInChildren<Blueprint>());
	}

	[Fact]
	public void TheBuildListShowsWhatThePlayerHasEnoughOfEveryResourceFor() {
		Play.ToAlicesBuildingPhase();
		// The Mine needs 2 wood, the Archway exactly 3 stones and 2 gemstones.
		Play.players[0].resources = new ResourceSet { energy = 9, wood = 1, stones = 3, food = 9, gemstones = 2 };

		Play.Run(Play.Tap(Play.HexAt(-2, 1)));
		// With only 1 wood the Mine is left out. The Archway stays in because an exact match of
		// stones and gemstones counts as enough.
		Assert.Equal(new[] { "Lumbercamp", "Archway" }, Play.buildList);
	}

	[Fact]
	public void OnlyACostWithNothingBelowZeroAndSomethingAboveIsStrongPositive() {
		// ZERO has nothing above zero, and wood 2 with food −1 has a negative part, so only the
		// gemstones-only set passes.
		Assert.False(ResourceSet.ZERO.IsStrongPositive());
		Assert.False(new ResourceSet { wood = 2, food = -1 }.IsStrongPositive());
		Assert.True(new ResourceSet { gemstones = 1 }.IsStrongPositive());
	}

	[Fact]
	public void AQuadMapsItsCornersToTheTexturesCornersInOrder() {
		MeshBuilder builder = new MeshBuilder();
		builder.AddQuad(Vector3.zero, new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0));
		// The UVs follow the corners in the order given: (0,0), (1,0), (1,1), (0,1).
		Assert.Equal(new[] { Vector2.zero, new Vector2(1, 0), Vector2.one, new Vector2(0, 1) }, builder.GenerateMesh().uv);
	}

	[Fact]
	public void ADragMovesAgainstThePointerOnTheTableAndNotAtAllOffIt() {
		Play.NewGame();
		GameObject table = new GameObject("Table");
		table.layer = LayerMask.NameToLayer("Table");
		table.AddComponent<BoxCollider>().size = new Vector3(4, 0.1f, 4);
		Transform dragged = new GameObject("Dragged").AddComponent<MouseDraggable>().transform;

		Drag(Vector3.zero, false);
		Drag(new Vector3(1, 0, 0), true);
		// The pointer moved +1 in x on the table, and the object moved −1.
		Assert.Equal(-1f, dragged.position.x, 3);
		// The pointer leaves the table.
		Drag(new Vector3(9, 0, 0), true);
		Assert.Equal(-1f, dragged.position.x, 3);
	}

	private static void Drag(Vector3 pointerAt, bool held) {
		// The pointer's world point becomes a screen position with no keys pressed, held tells
		// whether the button is down, and one Host.Step applies it.
		Host.SetInput(new KeyCode[0], new KeyCode[0], Camera.main.WorldToScreenPoint(pointerAt), held, false);
		Host.Step();
	}
}
