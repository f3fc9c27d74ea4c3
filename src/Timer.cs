using UnityEngine;

/// <summary>
/// Counts from the moment it is made; it tests true while running and false once the duration has
/// passed.
/// </summary>
public struct Timer {

	private float startTime;
	private float duration;

	public Timer(float duration) {
		startTime = Time.time;
		this.duration = duration;
	}

	/// <summary>
	/// Seconds since the timer started.
	/// </summary>
	public float time {
		get { return Time.time - startTime; }
	}

	/// <summary>
	/// Runs from 0 to 1 over the duration; a duration of 0 gives 1 at once.
	/// </summary>
	public float progress {
		get {
			if (duration <= 0f) {
				return 1f;
			}
			return Mathf.Clamp01(time / duration);
		}
	}

	public static implicit operator bool(Timer timer) {
		return timer.time < timer.duration;
	}
}
