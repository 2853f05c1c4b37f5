/*
 * Each frame, copies the chosen bone's local rotation and world position onto this object, but
 * keeps the forward direction stored when the bone was picked. JointToHand and JointToHead choose
 * the bone. The Parent methods set state 3, which Update skips, so the object simply follows its
 * new parent.
 */
using UnityEngine;

public class JointRotation : MonoBehaviour {
	
	private Transform t;
	public Transform head;
	public Transform handR;
	public Vector3 forward;
	public short state=0;
	public Transform player;
	
	public void JointToHand(){
			state=1;
			t=handR;
		forward=transform.forward;
	}	
	
	public void JointToHead(){
		forward=transform.forward;
			state=0;
			t=head;
		
	}	
	
	public void ParentToHead(){
		transform.parent=head;
		state=3;
	}
	
	public void ParentToPlayer(){
		transform.parent=player;
		state=3;
	}
	
	// Update is called once per frame
	void Update () {
		switch(state){
			
		case 0:
			transform.localRotation=t.localRotation;
            // Forward is set after the rotation copy, so the stored facing overrides the bone's
            // facing.
            transform.forward=forward;
			transform.position=t.position;
			break;
		case 1:
			transform.localRotation=t.localRotation;
            transform.forward=forward;
			transform.position=t.position;
			break;
		}
	}
}
