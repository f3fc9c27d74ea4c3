using UnityEngine;

/// <summary>
/// Opens the new player's UI and closes the previous one's over the same duration.
/// </summary>
public class SwapPlayerInteraction : PlayerInteraction {

	private Player previousPlayer;
	private Timer timer;
	public float swapDuration = 1f;

	protected override void OnStart() {
		timer = new Timer(swapDuration);

		player.ui.Open(swapDuration);

		if (previousPlayer != null) {
			previousPlayer.ui.Close(swapDuration);
		}
		previousPlayer = player;
	}

	public override bool IsFinished() {
		// Timer tests true while it runs, so the swap finishes once swapDuration has elapsed.
		return !timer;
	}

}
