/*
 * An interaction bound to one player. StartInteraction(player) stores the player before the base
 * start so that OnStart can use it. OnStart shows the first of that player's UI content named
 * playerUIContentName, and OnEnd hides it again.
 */
using System.Linq;
using UnityEngine;

public abstract class PlayerInteraction : Interaction {

	protected Player player;

	protected RectTransform playerUIContent;
	[SerializeField]
	private string playerUIContentName = string.Empty;

	public Player GetPlayer() {
		return player;
	}

	public void StartInteraction(Player player) {
		this.player = player;
		StartInteraction();
	}

	protected override void OnStart() {
		base.OnStart();

		if (!string.IsNullOrEmpty(playerUIContentName)) {
			playerUIContent = player.ui.GetAllContent(playerUIContentName).FirstOrDefault();
			if (playerUIContent != null) {
				playerUIContent.gameObject.SetActive(true);
			}
		}
	}

	protected override void OnEnd() {
		base.OnEnd();

		if (!string.IsNullOrEmpty(playerUIContentName) && playerUIContent != null) {
			playerUIContent.gameObject.SetActive(false);
		}
	}
}
