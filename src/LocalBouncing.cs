/*
 * Bobs this object along its local up axis in a sine wave, speed cycles per second, between offset
 * and offset plus magnitude; Reset puts it back at the midpoint.
 */
using UnityEngine;

public class LocalBouncing : MonoBehaviour {
    public float offset             = 0f;

    public float speed              = 1.0f;
    public float magnitude          = 1.0f;

    private float progress;

    protected void Update() {
        progress += speed * Mathf.PI * 2 * Time.deltaTime;
        UpdatePosition();
    }

    protected void UpdatePosition() {
        float value         = offset + ((Mathf.Sin(progress) + 1) * magnitude / 2);
        transform.localPosition = Vector3.up * value;
    }

    public void Reset() {
        progress        = 0;
        UpdatePosition();
    }
}
