using UnityEngine;

public class Rotatez : MonoBehaviour {
public float speed;
	
	// Update is called once per frame
	void Update () {
		// Spins around local z at speed degrees per second, independent of frame rate.
		transform.Rotate(Vector3.forward*(speed*Time.deltaTime));
	}
}
