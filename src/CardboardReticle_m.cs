using UnityEngine;

/// <summary>
/// The headset's gaze reticle with timed selection: while a target is gazed at, the fill grows by
/// velocity * velocity_aux per second, and when it reaches 1 the target's Events.reticle is called
/// and the fill starts again.
/// </summary>
public class CardboardReticle_m : MonoBehaviour {

	public float velocity=1f;
	// Set by the parts: 2 for the cart choice, 4 in the tunnel, 1 otherwise.
	public float velocity_aux=1f;
	public float fill;

	GameObject target;
	Vector3 point;

	public void OnGazeStart(Camera camera, GameObject targetObject, Vector3 intersectionPosition){
		target=targetObject;
		point=intersectionPosition;
		fill=0;
	}

	public void OnGazeExit(Camera camera, GameObject targetObject){
		if(target==targetObject){
			target=null;
			fill=0;
		}
	}

	// Update is called once per frame
	void Update () {
		// A target that was hidden or destroyed is no longer under the gaze.
		if(target==null || !target.activeInHierarchy){
			target=null;
			return;
		}
		fill+=Time.deltaTime*velocity*velocity_aux;
		if(fill>=1){
			fill=0;
			Events e=target.GetComponent<Events>();
			if(e!=null){
				e.reticle(point);
			}
		}
	}
}
