/*
 * Calls part.go_tunnel for any collider entering this trigger, with no filtering.
 */
using UnityEngine;

public class TunnelCollider : MonoBehaviour {

	public Part3s2 part;
	
	void OnTriggerEnter(Collider other){
		part.go_tunnel();
		
	}
}
