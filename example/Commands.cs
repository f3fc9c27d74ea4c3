/*
 * Turns typed command lines into the user's clicks, keys and taps and the editor's inspector and
 * menu actions, and prints what the screen holds. Run splits a line into words and switches on the
 * first one. Find locates objects by name and ComponentOn locates components by class or
 * base-class name. Methods, fields and context-menu items are then reached through reflection,
 * with string arguments turned into the needed type by Convert. Keys and taps go through
 * Host.SetInput over two frames, press then release. Any exception is printed as its message, and
 * after each line the active interaction is printed whenever it differs from lastPhase.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Typed commands standing for the user's clicks, keys and taps, and for the editor's menu and
/// inspector. Each command runs at least one frame.
/// </summary>
public static class Commands {

	/// <summary>
	/// Printed by Run for an unknown word or a wrong word count, and by Program once at start.
	/// </summary>
	public const string Usage =
		"commands: click <object>[#n] <method> [argument] | set <object>[#n] <Component> <member> <value>\n" +
		"          menu <object>[#n] <Component> <item> | key <KeyCode> | tap <x> <y> | wait <seconds> | show | quit";

	/// <summary>
	/// Starts null, and Phase never returns null, so the first Run always prints the phase.
	/// </summary>
	private static string lastPhase;

	/// <summary>
	/// Runs one command line; false once the game has quit.
	/// </summary>
	public static bool Run(string line, TextWriter output) {
		// Empty entries are dropped, so runs of spaces collapse; a blank line runs no frame and
		// returns true.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return true;
		}
		// Rejoins the trailing words with single spaces, so "click Panel Rename New Name" passes
		// "New Name" as one argument.
		string rest(int from) => string.Join(" ", words.Skip(from));
		try {
			switch (words[0]) {
				// The when-guards send lines with too few words to default, which prints Usage.
				case "click" when words.Length >= 3:
					Click(Find(words[1]), words[2], rest(3));
					Host.Step();
					break;
				case "set" when words.Length >= 5:
					Set(ComponentOn(Find(words[1]), words[2]), words[3], rest(4));
					Host.Step();
					break;
				case "menu" when words.Length >= 4:
					Menu(ComponentOn(Find(words[1]), words[2]), rest(3));
					Host.Step();
					break;
				case "key" when words.Length == 2:
					// Parsing ignores case, so "key return" gives KeyCode.Return; the key is held
					// for one frame and released in the next, and the pointer stays where it was.
					KeyCode key = Enum.Parse<KeyCode>(words[1], true);
					Frame(new[] { key }, new KeyCode[0], Input.mousePosition, false, false);
					Frame(new KeyCode[0], new[] { key }, Input.mousePosition, false, false);
					break;
				case "tap" when words.Length == 3:
					// The point is in screen pixels, as show lists them for each hex.
					Vector3 point = new Vector3(Number(words[1]), Number(words[2]), 0f);
					Frame(new KeyCode[0], new KeyCode[0], point, true, false);
					// The release comes on the second frame, which is when HexInput's
					// GetMouseButtonUp check fires OnTap.
					Frame(new KeyCode[0], new KeyCode[0], point, false, true);
					break;
				case "wait" when words.Length == 2:
					// Seconds become frames of Host.deltaTime, rounded up and at least one: with a
					// deltaTime of 0.02, "wait 0.1" gives about 5 - 0.001, ceiling 5; the
					// subtraction stops float error just above an exact multiple from adding a
					// sixth frame.
					int frames = Math.Max(1, (int)Math.Ceiling(Number(words[1]) / Host.deltaTime - 0.001f));
					for (int i = 0; i < frames; i++) {
						Host.Step();
					}
					break;
				case "show":
					// Steps first so the listing shows the state after that frame.
					Host.Step();
					Show(output);
					break;
				case "quit":
					// No frame is stepped here; the loop's end depends on Host.quitRequested, read
					// at the end of Run.
					Application.Quit();
					break;
				default:
					output.WriteLine(Usage);
					Host.Step();
					break;
			}
		}
		catch (Exception e) {
			// Parse, lookup and invocation failures all land here as one printed message, and a
			// frame still runs.
			output.WriteLine(e.Message);
			Host.Step();
		}
		string phase = Phase();
		if (phase != lastPhase) {
			lastPhase = phase;
			output.WriteLine("phase: " + phase);
		}
		// Program stops reading input once this is false.
		return !Host.quitRequested;
	}

	private static void Frame(KeyCode[] held, KeyCode[] released, Vector3 mousePosition, bool mouseHeld, bool mouseReleased) {
		Host.SetInput(held, released, mousePosition, mouseHeld, mouseReleased);
		Host.Step();
	}

	private static float Number(string text) {
		// The invariant culture reads "0.5" the same in any locale; a failure throws
		// ArgumentException, which Run prints.
		if (!float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out float number)) {
			throw new ArgumentException("not a number: " + text);
		}
		return number;
	}

	private static IEnumerable<GameObject> ActiveObjects() {
		// Keeps only objects active in the hierarchy, which drops everything under Scene's
		// inactive "Prefabs" root.
		return SceneManager.GetActiveScene().GetRootGameObjects().SelectMany(Tree).Where(go => go.activeInHierarchy);
	}

	private static IEnumerable<GameObject> Tree(GameObject go) {
		// Depth-first pre-order: each object comes before its children, in transform order,
		// inactive ones included.
		return new[] { go }.Concat(go.transform.Cast<Transform>().SelectMany(child => Tree(child.gameObject)));
	}

	/// <summary>
	/// "Name" or "Name#n": the n-th active object of that name, counting from 1.
	/// </summary>
	public static GameObject Find(string spec) {
		string[] parts = spec.Split('#');
		// A missing or non-numeric index means 1; 0 or less also yields the first match, since
		// Skip of a non-positive count skips nothing.
		int n = parts.Length > 1 && int.TryParse(parts[1], out int number) ? number : 1;
		// "Hex#3" skips two matches and takes the third.
		GameObject found = ActiveObjects().Where(go => go.name == parts[0]).Skip(n - 1).FirstOrDefault();
		if (found == null) {
			throw new ArgumentException("no active object " + spec);
		}
		return found;
	}

	private static Component ComponentOn(GameObject go, string typeName) {
		// Matches the class or any base class by name, so "MonoBehaviour" picks the first script;
		// the first match in GetComponents order wins.
		Component found = go.GetComponents<Component>().FirstOrDefault(c => TypeNames(c.GetType()).Contains(typeName));
		if (found == null) {
			throw new ArgumentException("no component " + typeName + " on " + go.name);
		}
		return found;
	}

	private static IEnumerable<string> TypeNames(Type type) {
		for (; type != null; type = type.BaseType) {
			yield return type.Name;
		}
	}

	/// <summary>
	/// A UI button: a public method of a component on the object. An argument that names an
	/// object passes its component of the parameter's type.
	/// </summary>
	private static void Click(GameObject go, string methodName, string argument) {
		// A non-empty argument means a one-parameter method; the first component with a public
		// instance method of that name and count wins.
		int parameters = argument.Length == 0 ? 0 : 1;
		foreach (Component component in go.GetComponents<Component>()) {
			MethodInfo method = component.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
				.FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == parameters);
			if (method != null) {
				// The argument is converted to the parameter's type, so an object name can stand
				// for a GameObject or one of its components.
				object[] arguments = parameters == 0 ? null : new[] { Convert(argument, method.GetParameters()[0].ParameterType) };
				Invoke(method, component, arguments);
				return;
			}
		}
		throw new ArgumentException("no method " + methodName + " on " + go.name);
	}

	/// <summary>
	/// The inspector: sets a field or property, public or serialized, by name.
	/// </summary>
	public static void Set(object target, string memberName, object value) {
		// DeclaredOnly on each type from the runtime type down its bases reaches private members
		// of base classes too.
		for (Type type = target.GetType(); type != null; type = type.BaseType) {
			const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			FieldInfo field = type.GetField(memberName, flags);
			PropertyInfo property = type.GetProperty(memberName, flags);
			if (field != null) {
				// A field beats a property of the same name at one level; a property without a
				// setter is passed over for the base types.
				field.SetValue(target, Convert(value, field.FieldType));
				return;
			}
			if (property != null && property.CanWrite) {
				property.SetValue(target, Convert(value, property.PropertyType));
				return;
			}
		}
		throw new ArgumentException("no member " + memberName + " on " + target.GetType().Name);
	}

	/// <summary>
	/// Runs the component's [ContextMenu] item of that name.
	/// </summary>
	public static void Menu(Component component, string item) {
		for (Type type = component.GetType(); type != null; type = type.BaseType) {
			// The item must equal menuItem exactly; the most derived type with a match wins.
			MethodInfo method = type.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(m => m.GetCustomAttributes<ContextMenu>().Any(menu => menu.menuItem == item));
			if (method != null) {
				Invoke(method, component, null);
				return;
			}
		}
		throw new ArgumentException("no menu item " + item + " on " + component.GetType().Name);
	}

	private static void Invoke(MethodInfo method, object target, object[] arguments) {
		try {
			method.Invoke(target, arguments);
		}
		catch (TargetInvocationException e) {
			// Unwraps the invoked method's own error so Run prints it, prefixed by the method
			// name.
			throw new ArgumentException(method.Name + " failed: " + e.InnerException.Message);
		}
	}

	private static object Convert(object value, Type type) {
		// Only strings are converted; other values, such as the arrays and components Scene
		// passes, go through unchanged.
		if (!(value is string text) || type == typeof(string) || type == typeof(object)) {
			return value;
		}
		if (type.IsEnum) {
			return Enum.Parse(type, text, true);
		}
		if (type == typeof(GameObject)) {
			return Find(text);
		}
		if (typeof(Component).IsAssignableFrom(type)) {
			// The component is looked up on the named object by the parameter type's name.
			return ComponentOn(Find(text), type.Name);
		}
		try {
			// Covers numbers and booleans, e.g. "1.5" to float or "true" to bool; a format or cast
			// failure becomes ArgumentException, and other errors such as overflow reach Run's
			// catch as they are.
			return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
		catch (Exception e) when (e is FormatException || e is InvalidCastException) {
			throw new ArgumentException("cannot set " + type.Name + " from " + text);
		}
	}

	/// <summary>
	/// The active interaction under GameFlow, with its player.
	/// </summary>
	private static string Phase() {
		// Uses the first object tagged GameFlow, then the first active object under it, itself
		// included, that has an Interaction.
		GameObject gameFlow = GameObject.FindGameObjectsWithTag("GameFlow").FirstOrDefault();
		Interaction interaction = gameFlow == null ? null : Tree(gameFlow).Where(go => go.activeInHierarchy)
			.Select(go => go.GetComponent<Interaction>()).FirstOrDefault(i => i != null);
		if (interaction == null) {
			return "none";
		}
		PlayerInteraction playerInteraction = interaction as PlayerInteraction;
		// For example "BuildingPhaseInteraction (Ada)" for a player interaction.
		return interaction.GetType().Name + (playerInteraction == null ? "" : " (" + playerInteraction.GetPlayer().name + ")");
	}

	/// <summary>
	/// The screen: the phase, the active UI with its texts, each hex, and the selector when shown.
	/// </summary>
	public static void Show(TextWriter output) {
		output.WriteLine("time " + Time.time.ToString("0.0", CultureInfo.InvariantCulture) + "s, phase: " + Phase());
		foreach (GameObject canvas in ActiveObjects().Where(go => go.name == "Canvas")) {
			ShowTree(canvas, 0, output);
		}
		World world = Hierarchy.GetComponentWithTag<World>();
		Camera camera = Camera.main;
		foreach (Hex hex in world.hexes) {
			Vector3 screen = camera.WorldToScreenPoint(hex.transform.position);
			// The rounded screen coordinates are what "tap" takes to hit that hex.
			output.WriteLine("hex " + hex.coordinate + " at screen " + Math.Round(screen.x) + " " + Math.Round(screen.y)
				+ ": land " + hex.fillLandType + ", blueprint " + (hex.blueprintName ?? "-")
				+ ", owner " + (hex.owner == null ? "-" : hex.owner.name));
		}
		Selector selector = Hierarchy.GetComponentWithTag<Selector>();
		// The marker's own active flag, which Scene sets off at start.
		if (selector.marker.activeSelf) {
			output.WriteLine("selector at hex " + AxialCoordinate.FromWorldPosition(selector.transform.position));
		}
	}

	private static string Hex(float channel) {
		// Maps a 0..1 channel to two uppercase hex digits: 1 gives FF, and 0.5 gives 127.5, which
		// Math.Round takes to the even 128, printed 80.
		return ((int)Math.Round(channel * 255)).ToString("X2");
	}

	private static void ShowTree(GameObject go, int depth, TextWriter output) {
		Text text = go.GetComponent<Text>();
		InputField input = go.GetComponent<InputField>();
		Image image = go.GetComponent<Image>();
		// Text wins over InputField and InputField over Image; an image shows its sprite's name,
		// or, with no sprite, its colour as #RRGGBB.
		string value = text != null ? " \"" + text.text + "\""
			: input != null ? " [" + input.text + "]"
			: image == null ? ""
			: image.sprite != null ? " <" + image.sprite.name + ">"
			: " #" + Hex(image.color.r) + Hex(image.color.g) + Hex(image.color.b);
		// Only self-active children are listed, so a hidden child hides its whole subtree.
		Transform[] children = go.transform.Cast<Transform>().Where(child => child.gameObject.activeSelf).ToArray();
		// Children that hold nothing further stand on their parent's line.
		if (children.Length > 0 && children.All(child => child.childCount == 0)) {
			StringWriter line = new StringWriter();
			foreach (Transform child in children) {
				ShowTree(child.gameObject, 0, line);
			}
			// The leaves are printed at depth 0 into a buffer and joined with ", ": a "Colors"
			// object with red and blue images prints "Colors: Red #FF0000, Blue #0000FF".
			value += ": " + line.ToString().TrimEnd().Replace(Environment.NewLine, ", ");
			// Cleared so the folded children are not printed again below.
			children = new Transform[0];
		}
		output.WriteLine(new string(' ', depth * 2) + go.name + value);
		foreach (Transform child in children) {
			ShowTree(child.gameObject, depth + 1, output);
		}
	}
}
