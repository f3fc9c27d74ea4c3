/*
 * Builds the scene's objects in code: a camera looking straight down, tagged holders for assets,
 * the world, the selector and the game flow, the blueprint prefabs, two designed maps, and the UI
 * panels that the interactions use. Each prefab is parented under the inactive root kept in
 * prefabs, so Build creates that root before anything else. Some members are set by name and some
 * editor actions are run through Commands.Set and Commands.Menu, the same reflection the typed
 * commands use. The interactions become inactive children of GameFlow in the order listed, and
 * that order is what Commands.Phase searches.
 */
using System;
using MapSelection;
using PlayerCreation;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0, built in code as a Unity scene would hold it: the camera, the world and its maps, the
/// blueprints, the game flow with its interactions, and the UI. The art is plain placeholder
/// sprites. Prefabs stay under an inactive "Prefabs" object, so they never run.
/// </summary>
public static class Scene {

	/// <summary>
	/// Parent for every prefab; Describe, BuildWorld and the panel builders read it, so it must be
	/// set first in Build.
	/// </summary>
	private static Transform prefabs;

	public static void Build() {
		prefabs = new GameObject("Prefabs").transform;
		// With the root inactive, its children are never active in the hierarchy, so Commands.Find
		// and show skip them.
		prefabs.gameObject.SetActive(false);

		GameObject camera = Make("Main Camera", null, "MainCamera", typeof(Camera), typeof(CameraFocus));
		// Looks along -y with +z as the screen's up, matching AxialCoordinate's layout of hexes on
		// the x-z plane.
		camera.transform.rotation = Quaternion.LookRotation(Vector3.down, Vector3.forward);
		// The rect spans the left 60% of the viewport's width and its full height.
		camera.GetComponent<CameraFocus>().targetViewportRect = new Rect(0f, 0f, 0.6f, 1f);
		camera.GetComponent<CameraFocus>().zDistance = 10f;

		// One parent shared by the player panel and player creation, set on both below.
		Transform players = Make("Players", null, null).transform;
		BuildAssets();
		BuildBlueprints();
		BuildWorld();

		// Named "Canvas" because show prints its UI by looking for active objects of that name.
		Transform canvas = UI("Canvas", null);
		PlayerPanel playerPanel = UI("PlayerPanel", canvas, "PlayerPanel", typeof(PlayerPanel)).GetComponent<PlayerPanel>();
		playerPanel.playerParent = players;
		playerPanel.playerUIPrefab = PlayerUIPrefab();

		ResourcePopupSpawner popups = UI("ResourcePopups", canvas, "ResourcePopupSpawner", typeof(ResourcePopupSpawner)).GetComponent<ResourcePopupSpawner>();
		popups.resourcePopupPrefab = ResourcePopupPrefab();
		popups.offset = new Vector2(0f, 30f);

		// The pause menu is kept inactive in the scene and shown once play starts.
		GameObject pauseMenu = UI("PauseMenu", canvas, null, typeof(PauseMenuPanel)).gameObject;
		pauseMenu.SetActive(false);
		canvas.gameObject.AddComponent<ActivateOnAwake>().gameObjects = new[] { pauseMenu };

		Make("BuildInfo", null, "BuildInfo", typeof(BuildInfo));
		Make("HexInput", null, "HexInput", typeof(HexInput));
		BuildSelector();

		GameFlow gameFlow = Make("GameFlow", null, "GameFlow", typeof(GameFlow)).GetComponent<GameFlow>();
		// By the costs below, this set covers Lumbercamp (energy 1, food 1) and Mine (wood 2, food
		// 1), but not Archway, which needs stones and gemstones.
		gameFlow.startingResourceSet = new ResourceSet { energy = 2, wood = 2, food = 2 };
		// Only map selection and player creation get panels as dependencies; AddInteraction gives
		// the rest an empty array.
		AddInteraction(gameFlow, typeof(MapSelectionInteraction)).dependencies = new[] { MapSelectionPanel(canvas) };
		PlayerCreationInteraction playerCreation = (PlayerCreationInteraction)AddInteraction(gameFlow, typeof(PlayerCreationInteraction));
		playerCreation.playerParent = players;
		playerCreation.dependencies = new[] { PlayerCreationPanel(canvas) };
		((StartingHexInteraction)AddInteraction(gameFlow, typeof(StartingHexInteraction))).contentName = "StartingHexPanel";
		AddInteraction(gameFlow, typeof(SwapPlayerInteraction));
		AddInteraction(gameFlow, typeof(ValuationPhaseInteraction));
		// Set reaches the member by name even when it is non-public or declared on a base class;
		// the value matches the BuildPhasePanel object under the player UI's Content.
		Commands.Set(AddInteraction(gameFlow, typeof(BuildingPhaseInteraction)), "playerUIContentName", "BuildPhasePanel");
	}

	/// <summary>
	/// SetParent with false keeps the new object's local position, rotation and scale instead of
	/// its world ones.
	/// </summary>
	private static GameObject Make(string name, Transform parent, string tag, params Type[] components) {
		GameObject go = new GameObject(name, components);
		if (parent != null) {
			go.transform.SetParent(parent, false);
		}
		if (tag != null) {
			go.tag = tag;
		}
		return go;
	}

	private static Transform UI(string name, Transform parent, string tag = null, params Type[] components) {
		// RectTransform comes first so the object gets one instead of a plain Transform; the casts
		// to RectTransform further down rely on it.
		Type[] types = new Type[components.Length + 1];
		types[0] = typeof(RectTransform);
		components.CopyTo(types, 1);
		return Make(name, parent, tag, types).transform;
	}

	private static Text Label(string name, Transform parent, string text = "") {
		Text label = UI(name, parent, null, typeof(Text)).GetComponent<Text>();
		label.text = text;
		return label;
	}

	private static Image Picture(string name, Transform parent, Color color) {
		Image image = UI(name, parent, null, typeof(Image)).GetComponent<Image>();
		image.color = color;
		return image;
	}

	private static Sprite Art(string name) {
		// A sprite with only a name, which show prints in angle brackets.
		return new Sprite { name = name };
	}

	private static Interaction AddInteraction(GameFlow gameFlow, Type type) {
		// Named after its type and parented to GameFlow, which fixes its place in the order Phase
		// searches.
		GameObject go = Make(type.Name, gameFlow.transform, null, type);
		go.SetActive(false);
		Interaction interaction = (Interaction)go.GetComponent(type);
		// An empty array rather than null; the callers that need panels replace it.
		interaction.dependencies = new GameObject[0];
		return interaction;
	}

	private static void BuildAssets() {
		PlayerAssets playerAssets = Make("PlayerAssets", null, "PlayerAssets", typeof(PlayerAssets)).GetComponent<PlayerAssets>();
		playerAssets.userHumanSprite = Art("human");
		playerAssets.userAISprite = Art("ai");

		ResourceAssets resourceAssets = Make("ResourceAssets", null, "ResourceAssets", typeof(ResourceAssets)).GetComponent<ResourceAssets>();
		resourceAssets.energyResourceSprite = Art("energy");
		resourceAssets.woodResourceSprite = Art("wood");
		resourceAssets.stonesResourceSprite = Art("stones");
		resourceAssets.foodResourceSprite = Art("food");
		resourceAssets.gemstonesResourceSprite = Art("gemstones");
	}

	/// <summary>
	/// One expansion with a description, and a prefab, for each blueprint class.
	/// </summary>
	private static void BuildBlueprints() {
		GameObject collection = Make("BlueprintExpansionCollection", null, "BlueprintExpansionCollection", typeof(BlueprintExpansionCollection));
		BlueprintExpansion expansion = Make("Standard", collection.transform, null, typeof(BlueprintExpansion)).GetComponent<BlueprintExpansion>();
		// The collection holds this one expansion, whose descriptions follow.
		collection.GetComponent<BlueprintExpansionCollection>().expansions = new System.Collections.Generic.List<BlueprintExpansion> { expansion };

		// Each Describe call also builds that blueprint's prefab; costs and valuations here are
		// the only numbers the blueprints get.
		expansion.descriptionAssets = new[] {
			Describe(expansion, typeof(Empty), LandType.NONE, new ResourceSet(), new ResourceSet()),
			Describe(expansion, typeof(Townhouse), LandType.NONE, new ResourceSet(), new ResourceSet { energy = 1, food = 2 }),
			Describe(expansion, typeof(Lumbercamp), LandType.NONE, new ResourceSet { energy = 1, food = 1 }, new ResourceSet { wood = 2 }),
			Describe(expansion, typeof(Mine), LandType.ROCK_LAND, new ResourceSet { wood = 2, food = 1 }, new ResourceSet { stones = 2, gemstones = 1 }),
			Describe(expansion, typeof(Archway), LandType.NONE, new ResourceSet { stones = 3, gemstones = 2 }, new ResourceSet { energy = 3 }),
			Describe(expansion, typeof(Forest), LandType.GRASS_LAND, new ResourceSet(), new ResourceSet { wood = 1 }),
			Describe(expansion, typeof(Mountain), LandType.ROCK_LAND, new ResourceSet(), new ResourceSet { stones = 1 }),
		};
	}

	private static BlueprintDescriptionAsset Describe(BlueprintExpansion expansion, Type type, LandType landType, ResourceSet cost, ResourceSet valuation) {
		// The prefab and its Gfx sprite both take the class name, the sprite in lower case.
		GameObject prefab = Make(type.Name, prefabs, null, type);
		Make("Gfx", prefab.transform, null, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Art(type.Name.ToLower());
		if (prefab.GetComponent<Forest>() != null || prefab.GetComponent<Mountain>() != null) {
			// Forest and Mountain each get three Density children, then density 1, both through
			// Set, which passes the array and the int unchanged.
			GameObject[] densities = new GameObject[3];
			for (int i = 0; i < densities.Length; i++) {
				densities[i] = Make("Density " + (i + 1), prefab.transform, null);
			}
			Commands.Set(prefab.GetComponent(type), "densityGameObjects", densities);
			Commands.Set(prefab.GetComponent(type), "density", 1);
		}

		// Also named after the class, as a child of the expansion.
		BlueprintDescriptionAsset asset = Make(type.Name, expansion.transform, null, typeof(BlueprintDescriptionAsset)).GetComponent<BlueprintDescriptionAsset>();
		asset.asset = new BlueprintDescription(type.Name) {
			prefab = prefab,
			sprite = Art(type.Name.ToLower()),
			landType = landType,
			cost = cost,
			valuation = valuation,
		};
		return asset;
	}

	/// <summary>
	/// The maps are made as a designer would: load a shape, set the starting towns and some
	/// nature, name the world, create the map and list it; then clear the world.
	/// </summary>
	private static void BuildWorld() {
		GameObject hexPrefab = Make("Hex", prefabs, null, typeof(Hex), typeof(SpriteLoadAnimation));
		GameObject gfx = Make("Gfx", hexPrefab.transform, null, typeof(SpriteGfx), typeof(SpriteRenderer));
		gfx.GetComponent<SpriteRenderer>().sprite = Art("hex");
		SpriteLoadAnimation load = hexPrefab.GetComponent<SpriteLoadAnimation>();
		load.gfxs = new[] { gfx.GetComponent<SpriteGfx>() };
		// One ease-in-out curve from 0 to 1 serves alpha, scale and position.
		load.alphaCurve = load.scaleCurve = load.positionCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		// Hexes start one unit above their place.
		load.positionFrom = new Vector3(0f, 1f, 0f);

		World world = Make("World", null, "World", typeof(World)).GetComponent<World>();
		world.hexPrefab = hexPrefab;
		MapCollection mapCollection = Make("MapCollection", null, "MapCollection", typeof(MapCollection)).GetComponent<MapCollection>();
		mapCollection.mapAssets = new System.Collections.Generic.List<MapAsset>();

		// Set before DesignMap runs the "Load Triangle" item.
		Commands.Set(world, "triangleSize", 3);
		// Coordinates are flat (q, r) pairs: towns at (0,0), (3,0) and (0,3), a forest at (1,1), a
		// mountain at (1,0).
		DesignMap(world, mapCollection, "Load Triangle", "Triangle", new[] { 0, 0, 3, 0, 0, 3 }, new[] { 1, 1 }, new[] { 1, 0 });
		// Towns at (-2,0) and (2,0), forests at (0,1) and (1,1), a mountain at (0,-1).
		DesignMap(world, mapCollection, "Load Hexagon", "Hexagon", new[] { -2, 0, 2, 0 }, new[] { 0, 1, 1, 1 }, new[] { 0, -1 });
		Commands.Menu(world, "Clear");
		// DesignMap renamed the world after each map, so its name is restored.
		world.name = "World";
	}

	private static void DesignMap(World world, MapCollection mapCollection, string shapeItem, string mapName, int[] towns, int[] forests, int[] mountains) {
		// The shape has to be loaded first, since SetBlueprints finds each hex through FindHexAt.
		Commands.Menu(world, shapeItem);
		SetBlueprints(world, towns, "Townhouse");
		SetBlueprints(world, forests, "Forest");
		SetBlueprints(world, mountains, "Mountain");
		// The world's name becomes the map's name before "Create Map" runs.
		world.name = mapName;
		Commands.Menu(world, "Create Map");
		// Create Map leaves a new root object named after the world: it is listed in the collection.
		foreach (GameObject root in UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects()) {
			MapAsset asset = root.GetComponent<MapAsset>();
			// The check lists each asset once, and moving it under MapCollection takes it out of
			// the roots.
			if (asset != null && !mapCollection.mapAssets.Contains(asset)) {
				root.transform.parent = mapCollection.transform;
				mapCollection.mapAssets.Add(asset);
			}
		}
	}

	private static void SetBlueprints(World world, int[] coordinates, string blueprintName) {
		// Reads two numbers per step, so {1, 1} sets the hex at (1, 1).
		for (int i = 0; i < coordinates.Length; i += 2) {
			world.FindHexAt(new AxialCoordinate(coordinates[i], coordinates[i + 1])).blueprintName = blueprintName;
		}
	}

	private static void BuildSelector() {
		Selector selector = Make("Selector", null, "Selector", typeof(Selector)).GetComponent<Selector>();
		GameObject marker = Make("Marker", selector.transform, null, typeof(LerpToTransform), typeof(RotateToMovement));
		Make("Bounce", marker.transform, null, typeof(LocalBouncing), typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().sprite = Art("selector");
		// Hidden at start; show reports the selector only while this marker is active.
		marker.SetActive(false);
		selector.marker = marker;
	}

	/// <summary>
	/// The map list: a scroll view whose entries stand side by side, so the arrow keys step
	/// between them and Return selects.
	/// </summary>
	private static GameObject MapSelectionPanel(Transform canvas) {
		Transform panel = UI("MapSelectionPanel", canvas);
		// Hidden until an interaction turns it on through its dependencies.
		panel.gameObject.SetActive(false);
		ScrollRectExtension scroll = UI("MapList", panel, null, typeof(ScrollRectExtension)).GetComponent<ScrollRectExtension>();
		scroll.viewport = (RectTransform)UI("Viewport", scroll.transform);
		scroll.content = (RectTransform)UI("Content", scroll.viewport, null, typeof(HorizontalLayoutGroup), typeof(MapUISpawner));
		// Entries sit in a row 20 units apart.
		scroll.content.GetComponent<HorizontalLayoutGroup>().spacing = 20f;

		// The entry prefab, 200 by 150, lives under the inactive root and is handed to
		// MapUISpawner.
		Transform prefab = UI("MapUI", prefabs, null, typeof(MapUI));
		((RectTransform)prefab).sizeDelta = new Vector2(200f, 150f);
		MapUI mapUI = prefab.GetComponent<MapUI>();
		mapUI.nameText = Label("Name", prefab);
		mapUI.numberOfPlayersText = Label("Players", prefab);
		mapUI.resourceAvailabilityText = Label("Resources", prefab);
		mapUI.mapImage = Picture("Preview", prefab, Color.white);
		scroll.content.GetComponent<MapUISpawner>().mapUIPrefab = prefab.gameObject;
		return panel.gameObject;
	}

	private static GameObject PlayerCreationPanel(Transform canvas) {
		Transform panel = UI("PlayerCreationPanel", canvas);
		panel.gameObject.SetActive(false);
		Transform list = UI("PlayerCreation", panel, null, typeof(PlayerCreationUISpawner));

		Transform prefab = UI("PlayerCreationUI", prefabs, null, typeof(PlayerCreationUI));
		PlayerCreationUI ui = prefab.GetComponent<PlayerCreationUI>();
		ui.playerIndexText = Label("Index", prefab);
		ui.nameInputField = UI("NameInput", prefab, null, typeof(InputField)).GetComponent<InputField>();
		ui.playerColorImage = Picture("Color", prefab, Color.white);
		ui.colorOptionsParent = UI("Colors", prefab);
		// The four colour choices sit under Colors; show folds them onto one line with their
		// #RRGGBB values.
		Picture("Red", ui.colorOptionsParent, Color.red);
		Picture("Blue", ui.colorOptionsParent, Color.blue);
		Picture("Green", ui.colorOptionsParent, Color.green);
		Picture("Yellow", ui.colorOptionsParent, Color.yellow);
		list.GetComponent<PlayerCreationUISpawner>().playerUIPrefab = prefab.gameObject;
		return panel.gameObject;
	}

	/// <summary>
	/// Closed and open views, and the content that the interactions open by name.
	/// </summary>
	private static GameObject PlayerUIPrefab() {
		// Serves as playerPanel.playerUIPrefab; both views hold a name, a type image and a colour
		// image.
		Transform prefab = UI("PlayerUI", prefabs, null, typeof(PlayerUI), typeof(LayoutElement));
		PlayerUI ui = prefab.GetComponent<PlayerUI>();
		ui.openingClosingCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		ui.closed = UI("Closed", prefab).gameObject;
		ui.open = UI("Open", prefab).gameObject;
		ui.playerNameText_Closed = Label("NameText", ui.closed.transform);
		ui.playerNameText_Open = Label("NameText", ui.open.transform);
		// Index 0 of each array is the closed view, index 1 the open one.
		ui.userTypeImages = new[] { Picture("Type", ui.closed.transform, Color.white), Picture("Type", ui.open.transform, Color.white) };
		ui.userColorImages = new[] { Picture("Color", ui.closed.transform, Color.white), Picture("Color", ui.open.transform, Color.white) };
		ui.resourcePanels = new[] { MakeResourcePanel("Resources", ui.open.transform, false) };
		ui.content = (RectTransform)UI("Content", prefab);

		// Inactive, and named as StartingHexInteraction's contentName.
		UI("StartingHexPanel", ui.content, null, typeof(StartingHexPanel)).gameObject.SetActive(false);

		Transform buildPanel = UI("BuildPhasePanel", ui.content, null, typeof(BuildPhasePanel));
		// Inactive, and named as BuildingPhaseInteraction's playerUIContentName.
		buildPanel.gameObject.SetActive(false);
		BuildPhasePanel build = buildPanel.GetComponent<BuildPhasePanel>();
		build.noSelectionRoot = (RectTransform)UI("NoSelection", buildPanel);
		Label("Hint", build.noSelectionRoot, "Tap a free hex next to one of yours");
		build.selectionRoot = (RectTransform)UI("Selection", buildPanel);
		// Starts hidden, with the no-selection hint shown instead.
		build.selectionRoot.gameObject.SetActive(false);
		build.blueprintPanelParent = (RectTransform)UI("Blueprints", build.selectionRoot);
		build.blueprintPanelEmptyGameObject = Label("NothingToBuild", build.selectionRoot, "Nothing you can afford").gameObject;

		Transform entry = UI("BuildPhaseBlueprintPanel", prefabs, null, typeof(BuildPhaseBlueprintPanel));
		BuildPhaseBlueprintPanel blueprintPanel = entry.GetComponent<BuildPhaseBlueprintPanel>();
		blueprintPanel.blueprintNameText = Label("NameText", entry);
		blueprintPanel.blueprintImage = Picture("Image", entry, Color.white);
		// The cost panel hides zero values; the player's own resource panel does not.
		blueprintPanel.blueprintCostResourcePanel = MakeResourcePanel("Cost", entry, true);
		build.blueprintPanelPrefab = entry.gameObject;
		return prefab.gameObject;
	}

	private static ResourcePanel MakeResourcePanel(string name, Transform parent, bool hideZeroValues) {
		ResourcePanel panel = UI(name, parent, null, typeof(ResourcePanel)).GetComponent<ResourcePanel>();
		panel.hideZeroValues = hideZeroValues;
		// Each name yields a container named with a capital first letter and three members set by
		// name; "energy" gives Energy, and fills energyContainer, energyImage and energyValueText.
		foreach (string resource in new[] { "energy", "wood", "stones", "food", "gemstones" }) {
			Transform container = UI(char.ToUpper(resource[0]) + resource.Substring(1), panel.transform);
			Commands.Set(panel, resource + "Container", container.gameObject);
			Commands.Set(panel, resource + "Image", Picture("Icon", container, Color.white));
			Commands.Set(panel, resource + "ValueText", Label("Value", container));
		}
		return panel;
	}

	private static GameObject ResourcePopupPrefab() {
		// Built under prefabs with RectTransforms, unlike the hex prefab's plain Transforms.
		Transform prefab = UI("ResourcePopup", prefabs, null, typeof(ResourcePopup), typeof(SpriteLoadAnimation));
		Transform gfx = UI("Gfx", prefab, null, typeof(SpriteGfx));
		ResourcePopup popup = prefab.GetComponent<ResourcePopup>();
		popup.resourceImage = Picture("Icon", gfx, Color.white);
		popup.amountText = Label("Amount", gfx);
		SpriteLoadAnimation load = prefab.GetComponent<SpriteLoadAnimation>();
		load.gfxs = new[] { gfx.GetComponent<SpriteGfx>() };
		// The same ease curves as the hex, but positionFrom is left as it is.
		load.alphaCurve = load.scaleCurve = load.positionCurve = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);
		return prefab.gameObject;
	}
}
