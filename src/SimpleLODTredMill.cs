/*
 * Sends this object back to its start position once it is more than 10 units behind the main
 * camera on z.
 */
using UnityEngine;


public class SimpleLODTredMill : MonoBehaviour {

	// initial position.
    private Vector3 startPosition;

	void Start () {
        startPosition = transform.position;
	}
	
	void Update () {
        if (transform.position.z < Camera.main.transform.position.z - 10)
            transform.position = startPosition;
	}

}
