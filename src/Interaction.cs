/*
 * Base for one game step. StartInteraction restarts the timer, activates this object and its
 * dependencies, then calls OnStart. EndInteraction deactivates them, then calls OnEnd. Callers
 * poll IsFinished.
 */
using UnityEngine;

public abstract class Interaction : MonoBehaviour {

	private Timer timer;

	public GameObject[] dependencies;

	public void StartInteraction() {
		timer = new Timer(0f);

		gameObject.SetActive(true);

		foreach (GameObject go in dependencies) {
			go.SetActive(true);
		}

		OnStart();
	}

	protected virtual void OnStart() {
	}

	public void EndInteraction() {
		gameObject.SetActive(false);

		foreach (GameObject go in dependencies) {
			go.SetActive(false);
		}

		OnEnd();
	}

	protected virtual void OnEnd() {
	}

	public float GetActiveTime() {
		return timer.time;
	}

	public abstract bool IsFinished();
}
