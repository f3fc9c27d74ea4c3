/*
 * Removes this panel's existing children, using Destroy in play mode and DestroyImmediate in the
 * editor. It then builds one collapsed PlayerUI entry for each Player among playerParent's direct
 * children.
 */
using UnityEngine;

public class PlayerPanel : MonoBehaviour {
    public Transform 	playerParent;
    public GameObject 	playerUIPrefab;

    public void Load() {
        // Walks backwards so indices stay valid while destroying.
        for (int i = transform.childCount - 1; i >= 0; i--) {
            Transform child = transform.GetChild(i);
            if (Application.isPlaying) {
                Destroy(child.gameObject);
            }
            else {
                DestroyImmediate(child.gameObject);
            }
        }

        foreach (Transform trnsPlayer in playerParent) {
            Player player = trnsPlayer.GetComponent<Player>();
            if (player == null) {
                // Children without a Player component get no entry.
                continue;
            }
            // Passing false as worldPositionStays keeps the prefab's local layout under this
            // panel.
            GameObject go_PlayerUI 	= Instantiate(playerUIPrefab, transform, false);
            PlayerUI ui				= go_PlayerUI.GetComponent<PlayerUI>();
            ui.SetFrom(player);
            ui.Close();
        }
    }
}
