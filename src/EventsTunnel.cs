/*
 * On a reticle hit, hides the desactives objects, calls part.right_tunnel only when this object is
 * named exactly arrow_r and part.left_tunnel otherwise, sets success_tunnel and reports to part.
 */
using UnityEngine;

public class EventsTunnel : Events {
	public Part3s2 part;
	public GameObject[] desactives;

	public override void reticle(Vector3 intPos) {
		for (int x = 0; x < desactives.Length; x++) {
			desactives[x].SetActive(false);
		}

		if(gameObject.name == "arrow_r") {
			part.right_tunnel();
		}else {
			part.left_tunnel();
		}
		part.success_tunnel = true;

		
		part.successcar(transform);
		
		gameObject.SetActive(false);
		part.player.reticle.velocity_aux = 1;
	}
}
