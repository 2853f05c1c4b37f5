/*
 * Any trigger entry ends scene two through part and enables l.
 */
using UnityEngine;

public class DesactiveCollider : MonoBehaviour {
	public Part3s2 part;
    public Lightchange l;

    void OnTriggerEnter(Collider other){
        part.end_scene2();
        l.enabled=true;
    }
}
