/*
 * Shows five resource amounts, each with an icon, a value text and a container object. Start
 * assigns the icons from a tagged ResourceAssets, looked up once and then cached. SetFrom copies a
 * ResourceSet's values into the texts and hides a resource's container when hideZeroValues is on
 * and its amount is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourcePanel : MonoBehaviour {

    private ResourceAssets _resourceAssets;

    [Header("Settings")]
    public bool hideZeroValues = false;

    [Header("References")]
    public Image    energyImage;
    public Image 	woodImage;
    public Image 	stonesImage;
    public Image 	foodImage;
    public Image 	gemstonesImage;

    public Text 	energyValueText;
    public Text 	woodValueText;
    public Text 	stonesValueText;
    public Text 	foodValueText;
    public Text 	gemstonesValueText;

    public GameObject	energyContainer;
    public GameObject	woodContainer;
    public GameObject	stonesContainer;
    public GameObject	foodContainer;
    public GameObject	gemstonesContainer;

    public ResourceAssets resourceAssets { get {
        if(_resourceAssets == null) {
            _resourceAssets = Hierarchy.GetComponentWithTag<ResourceAssets>();
        }
        return _resourceAssets;
    }}

    /// <summary>
    /// Runs once at Unity's Start, so icons are assigned only after the panel is first enabled;
    /// SetFrom touches only texts and containers and does not depend on this.
    /// </summary>
    public void Start() {
        energyImage.sprite      = resourceAssets.energyResourceSprite;
        woodImage.sprite 		= resourceAssets.woodResourceSprite;
        stonesImage.sprite 		= resourceAssets.stonesResourceSprite;
        foodImage.sprite 		= resourceAssets.foodResourceSprite;
        gemstonesImage.sprite 	= resourceAssets.gemstonesResourceSprite;		
    }

    public void SetFrom(ResourceSet resourceSet) {
        energyContainer.SetActive(           !hideZeroValues || resourceSet.energy != 0);
        // The "0" format prints no decimal places, rounding any fractional amount to the nearest
        // whole number.
        energyValueText.text        = resourceSet.energy.ToString("0");
        woodContainer.SetActive(            !hideZeroValues || resourceSet.wood != 0);
        woodValueText.text          = resourceSet.wood.ToString("0");
        stonesContainer.SetActive(          !hideZeroValues || resourceSet.stones != 0);
        stonesValueText.text        = resourceSet.stones.ToString("0");
        foodContainer.SetActive(            !hideZeroValues || resourceSet.food != 0);
        foodValueText.text          = resourceSet.food.ToString("0");
        gemstonesContainer.SetActive(       !hideZeroValues || resourceSet.gemstones != 0);
        gemstonesValueText.text     = resourceSet.gemstones.ToString("0");
    }
}
