/*
 * Holds the object at its starting world rotation by reapplying it after each frame's Update
 * calls.
 */
using UnityEngine;

public class FixRotation : MonoBehaviour {
	private Quaternion rotation;
	void Awake() {
		rotation = transform.rotation;
	}
	
	void LateUpdate() {
		transform.rotation = rotation;
	}
}
