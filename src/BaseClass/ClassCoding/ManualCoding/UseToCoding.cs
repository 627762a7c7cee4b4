/*
 * Spins the object about the vertical axis at speed degrees per second.
 */
using UnityEngine;

public class RotationSelf : MonoBehaviour {
    public float speed = 50;

	void Update () {
        transform.RotateAround(transform.position, Vector3.up, speed * Time.deltaTime);
    }
}
