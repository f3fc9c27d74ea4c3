/*
 * Holds one sprite per resource; GetResourceSprite maps ENERGY, WOOD, STONES and FOOD to their
 * fields, and any other value gets the gemstones sprite.
 */
using UnityEngine;

/// <summary>
/// One sprite per resource, found by tag.
/// </summary>
public class ResourceAssets : MonoBehaviour {
	public Sprite energyResourceSprite;
	public Sprite woodResourceSprite;
	public Sprite stonesResourceSprite;
	public Sprite foodResourceSprite;
	public Sprite gemstonesResourceSprite;

	public Sprite GetResourceSprite(ResourceType resourceType) {
		switch (resourceType) {
			case ResourceType.ENERGY:		return energyResourceSprite;
			case ResourceType.WOOD:			return woodResourceSprite;
			case ResourceType.STONES:		return stonesResourceSprite;
			case ResourceType.FOOD:			return foodResourceSprite;
			default:						return gemstonesResourceSprite;
		}
	}
}
