/*
 * Spawns a temporary popup under this UI element at the screen point of a world position, showing
 * a resource icon and amount. It plays the popup's load animation over the given duration and
 * destroys the popup when that time is up.
 */
using UnityEngine;

public class ResourcePopupSpawner : MonoBehaviour {

    private ResourceAssets _resourceAssets;
    public ResourceAssets resourceAssets { get {
        if(_resourceAssets == null) {
            _resourceAssets = Hierarchy.GetComponentWithTag<ResourceAssets>();
        }
        return _resourceAssets;
    }}
    public GameObject   resourcePopupPrefab;

    public Vector2 offset;

	public void ShowPopupAt(float duration, Vector3 worldPosition, ResourceType resourceType, int amount = 1) {
        GameObject clone = Instantiate(resourcePopupPrefab, transform, false);
        clone.name = resourcePopupPrefab.name;
        ResourcePopup popup = clone.GetComponent<ResourcePopup>();
        popup.resourceImage.sprite  = resourceAssets.GetResourceSprite(resourceType);
        popup.amountText.text       = amount.ToString();
        // Projects the world point with the main camera, then converts it into this
        // RectTransform's local space; the null camera there suits a screen-space overlay canvas,
        // and offset is added in local units.
        Vector2 result      = RectTransformUtility.WorldToScreenPoint(Camera.main, worldPosition);
        Vector2 localResult;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(GetComponent<RectTransform>(), result, null, out localResult);
        RectTransform rectTrns      = popup.GetComponent<RectTransform>();
        rectTrns.localPosition      = localResult + offset;
        SpriteLoadAnimation load    = clone.GetComponent<SpriteLoadAnimation>();
        load.Load(duration);
        Destroy(clone, duration);
	}
}
