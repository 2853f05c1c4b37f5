/*
 * On a reticle hit, hides every desactives object, passes this transform to part.successcar, then
 * deactivates its own GameObject.
 */
using UnityEngine;

public class EventsHear5 : Events {
	public Part3s2 part;
	public GameObject[] desactives;
	
	public override void reticle(Vector3 intPos) {
		for (int x = 0; x < desactives.Length; x++) {
			desactives[x].SetActive(false);
		}
		part.successcar(transform);
		gameObject.SetActive(false);
	}
}
