/*
 * Starts the portal sequence when GvrMain enters while susan is active, then disables this
 * component.
 */
using UnityEngine;

public class EventsCollider2 : MonoBehaviour {

	public Part3s2 part;

	void Start () {
		
	}
	
	void OnTriggerEnter(Collider other){

		if(other.name=="GvrMain" && part.susan.gameObject.activeSelf){

			part.begin_portal();
			this.enabled=false;
		}

	}
 
}
