/*
 * Calls part.end_drop2 when an object named CardboardMain enters this trigger, then clears
 * enabled.
 */
using UnityEngine;

public class EventsCollider3 : MonoBehaviour {

	public Part3s2 part;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.name == "CardboardMain")	{
			part.end_drop2();
			enabled = false;
		}
	}
}
