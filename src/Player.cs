using UnityEngine;

/// <summary>
/// A player of the game; its name is its object's name.
/// </summary>
public class Player : MonoBehaviour {

	public static readonly string[] defaultNames = { "Ada", "Bram", "Cleo", "Dario", "Elin", "Finn", "Greta", "Hugo" };

	public Color color;
	public int index;
	public ResourceSet resources;
	public Hex startingHex;

	[HideInInspector]
	public PlayerUI ui;
}
