/*
 * Holds the icon and amount text that ResourcePopupSpawner fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourcePopup : MonoBehaviour {
    public Image    resourceImage;
    public Text     amountText;
}
