/*
 * Turns this object, easing 15 percent per frame, toward a rotation whose forward axis points from
 * its current position back to its position on the previous frame.
 */
using UnityEngine;

public class RotateToMovement : MonoBehaviour {

    private Vector3 previousPosition;
    private Quaternion targetRotation;

    protected void Start() {
        previousPosition            = transform.position;      
    }

    protected void Update() {
        // Smaller movements keep the previous target, so a stationary object holds its last
        // heading.
        if ((previousPosition - transform.position).sqrMagnitude > 0.001 * Time.deltaTime) {
            targetRotation = Quaternion.LookRotation(previousPosition - transform.position, transform.up);
        }
        transform.rotation          = Quaternion.Lerp(transform.rotation, targetRotation, .15f);
        previousPosition            = transform.position;
    }
}
