/*
 * Turns a character toward target (or away from it when right is set) while the base animator
 * layer plays name_state. It finishes once: it fires the optional new_state trigger, reports id_n
 * to part and disables itself. Resetting rotEnd to identity on finish lets a re-enabled component
 * capture a fresh goal.
 */
using UnityEngine;

public class GiroWalk : MonoBehaviour {
	
	public Animator animator;
	public string name_state;
	public string new_state;
	public Transform target;
	public Part part;
	
	public float turnRate = 2f;
	Quaternion rotEnd=Quaternion.identity;
	public bool right=true;
	
	public ushort id_n=1;
	
	// Use this for initialization
	void Start () {
		// This replaces any Animator assigned in the inspector with the one on this object.
		animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		// The goal follows target while name_state plays; right means facing away from target.
		if (rotEnd == Quaternion.identity || stateInfo.IsName(name_state)) {
			if (right) {
				rotEnd = Quaternion.LookRotation (transform.position - target.position);
			}else {
				rotEnd = Quaternion.LookRotation (target.position - transform.position);
			}
		}
		if (stateInfo.IsName(name_state)) {
			if (right) {
				// RotateTowards turns at most turnRate degrees per second; at the default of 2, a
				// 90 degree turn takes 45 seconds.
				transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (transform.position - target.position), Time.deltaTime * turnRate);
			} else {
				transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (target.position - transform.position), Time.deltaTime * turnRate);
			}
			// Rotations are compared as formatted strings, so ones that match to the printed
			// precision count as finished.
			if (transform.rotation.ToString () == rotEnd.ToString ()) {
				rotEnd = Quaternion.identity;
				if(new_state.Length>0){
					animator.SetTrigger (new_state);
				}
				// Clearing new_state stops a later run from firing the trigger again unless
				// new_state is set anew.
				new_state=string.Empty;
				if(part!=null){
					part.endGiroWalk(id_n);	
				}
				// Clearing part means each assignment of part gets exactly one report.
				part = null;
				this.enabled = false;
			}
		}
	}
}
