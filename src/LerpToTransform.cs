/*
 * Makes this object trail a target transform, which defaults to its parent. In play mode each
 * LateUpdate closes 15 percent of the remaining gap; in edit mode the object matches the target
 * exactly. Snap jumps straight to the target.
 */
using UnityEngine;

[ExecuteInEditMode]
public class LerpToTransform : MonoBehaviour {

    private const float kLerpValue = 0.15f;

    public Transform _toTransform;
    public Transform toTransform { get {
        if(_toTransform == null) {
            _toTransform = transform.parent;
        }
        return _toTransform;
    }}

    private Vector3 previousPosition;
    private Quaternion previousRotation;

    /// <summary>
    /// Seeding from the current pose makes the first played frame ease from where the object
    /// already is, not from the origin or a zero rotation.
    /// </summary>
    protected void Awake() {
        previousPosition = transform.position;
        previousRotation = transform.rotation;
    }

    public Vector3 GetPositionNextFrame() {
        return Application.isPlaying ? Vector3.Lerp(previousPosition, toTransform.position, kLerpValue) : toTransform.position;
    }

    public Quaternion GetRotationNextFrame() {
        return Application.isPlaying ? Quaternion.Lerp(previousRotation, toTransform.rotation, kLerpValue) : toTransform.rotation;
    }

    protected void LateUpdate() {
        transform.position = previousPosition = GetPositionNextFrame();
        transform.rotation = previousRotation = GetRotationNextFrame();
    }

    public void Snap() {
        previousPosition = toTransform.position;
        previousRotation = toTransform.rotation;
        transform.position = toTransform.position;
        transform.rotation = toTransform.rotation;
    }
}
