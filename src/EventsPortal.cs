/*
 * Trigger relay: a collider tagged sussan calls part.bye_susan and clears enabled, and one named
 * GvrMain calls part.begin_black.
 */
using UnityEngine;

public class EventsPortal : MonoBehaviour {
	public Part3s2 part;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		
		if(other.tag == "sussan") {
			part.bye_susan();
			enabled = false;
		}
		if(other.name == "GvrMain") {
			part.begin_black();
		}
	}
}
