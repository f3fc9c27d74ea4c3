using UnityEngine;

/// <summary>
/// Sprites for the player panels, found by tag.
/// </summary>
public class PlayerAssets : MonoBehaviour {
	public Sprite userHumanSprite;
	public Sprite userAISprite;
}
