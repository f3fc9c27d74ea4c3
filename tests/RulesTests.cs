using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: the world's layout, taps, blueprints and costs.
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
			Assert.Same(center, neighbor.neighbors[(i + 3) % 6]);
		}
		Assert.Equal(3, Play.HexAt(2, 0).neighbors.Count(n => n != null));
	}

	[Fact]
	public void ATapAnywhereInsideAHexFindsThatHexAndNoneOffTheMap() {
		Play.NewGame();
		Play.Run("menu World World Load Hexagon");
		HexInput input = Hierarchy.GetComponentWithTag<HexInput>();

		foreach (Hex hex in Play.world.hexes) {
			for (int step = 0; step < 12; step++) {
				float angle = step * Mathf.PI / 6;
				Vector3 point = hex.transform.position + new Vector3(Mathf.Cos(angle), 0, Mathf.Sin(angle)) * 0.45f;
				Assert.Same(hex, input.GetHexAt(Camera.main.WorldToScreenPoint(point)));
			}
		}
		Assert.Null(input.GetHexAt(new Vector3(799, 599, 0)));
	}

	[Fact]
	public void AHexKeepsItsBlueprintInStepWithItsName() {
		Play.NewGame();
		Play.Run("menu World World Load Hexagon");
		Hex hex = Play.HexAt(0, 0);

		hex.blueprintName = "Forest";
		Play.Run("wait 0.1");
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
		Assert.Equal(new[] { "Lumbercamp", "Archway" }, Play.buildList);
	}

	[Fact]
	public void OnlyACostWithNothingBelowZeroAndSomethingAboveIsStrongPositive() {
		Assert.False(ResourceSet.ZERO.IsStrongPositive());
		Assert.False(new ResourceSet { wood = 2, food = -1 }.IsStrongPositive());
		Assert.True(new ResourceSet { gemstones = 1 }.IsStrongPositive());
	}
}
