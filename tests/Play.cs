/*
 * Text commands drive one shared game scene, played the way a user would play it. NewGame sets the
 * screen and loads the scene, and Run sends command lines to Commands. The lookups below search
 * the scene again on every read, so they still work after a restart replaces objects. The scene
 * and Host are shared static state, which is why the assembly attribute stops the tests from
 * running in parallel.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's scene and commands, as a user would.
/// </summary>
public static class Play {

	/// <summary>
	/// Every command writes here. Nothing here clears it, so its text builds up across tests.
	/// </summary>
	public static readonly StringWriter output = new StringWriter();

	public static void NewGame() {
		// This 800×600 size sets the screen space that the tap coordinates in the tests refer to.
		Screen.SetResolution(800, 600, false);
		Host.RegisterScene(0, Scene.Build);
		SceneManager.LoadScene(0);
		Host.Step();
	}

	public static void Run(params string[] lines) {
		foreach (string line in lines) {
			Commands.Run(line, output);
		}
	}

	public static GameFlow gameFlow { get { return Hierarchy.GetComponentWithTag<GameFlow>(); } }
	public static World world { get { return Hierarchy.GetComponentWithTag<World>(); } }

	public static Player[] players {
		// Players are listed in child order under playerParent, which the tests' order checks
		// depend on.
		get { return gameFlow.playerCreationInteraction.playerParent.GetComponentsInChildren<Player>(); }
	}

	public static Hex HexAt(int q, int r) {
		return world.FindHexAt(new AxialCoordinate(q, r));
	}

	public static string Tap(Hex hex) {
		// The hex centre is projected to screen space, and the command takes whole pixels, so the
		// fractions are cut off.
		Vector3 screen = Camera.main.WorldToScreenPoint(hex.transform.position);
		return "tap " + (int)screen.x + " " + (int)screen.y;
	}

	/// <summary>
	/// The Hexagon map with Alice (human, Townhouse at (-2, 0)) and Bob (AI, at (2, 0)).
	/// </summary>
	public static void ToPlayerCreation() {
		NewGame();
		Run("key RightArrow", "wait 0.5", "key Return");
	}

	public static void ToStartingHexes() {
		ToPlayerCreation();
		Run("set NameInput#1 InputField text Alice",
			"set NameInput#2 InputField text Bob",
			"click PlayerCreationUI(Clone)#1 SetPlayerTypeHuman",
			"click PlayerCreationUI(Clone)#2 SetPlayerTypeAI",
			"click PlayerCreation OnDone",
			"wait 1.5");
	}

	public static void ToAlicesBuildingPhase() {
		ToStartingHexes();
		// Alice picks Grass and Bob picks Sand. The swap ends by 1.1 s, and the longer wait of 2.5
		// s brings the game to Alice's build phase.
		Run("click StartingHexPanel SelectLandTypeGrass", "click StartingHexPanel SelectLandTypeSand", "wait 2.5");
	}

	public static BuildPhasePanel buildPanel {
		// Single throws unless the current player's UI holds exactly one BuildPhasePanel.
		get { return gameFlow.buildPhaseInteraction.GetPlayer().ui.GetAllContent("BuildPhasePanel").Single().GetComponent<BuildPhasePanel>(); }
	}

	public static string[] buildList {
		get { return buildPanel.GetComponentsInChildren<BuildPhaseBlueprintPanel>().Select(p => p.blueprintNameText.text).ToArray(); }
	}

	public static bool selectorShown {
		get { return Hierarchy.GetComponentWithTag<Selector>().marker.activeSelf; }
	}
}
