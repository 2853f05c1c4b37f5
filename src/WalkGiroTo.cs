/*
 * While the animator plays name_state, turns the character toward end (or away from it when right
 * is set) and waits until it comes within dist of end. Turning and arrival are checked in the same
 * frame. A finished turn reports endGiroWalk once. Arrival stops the footstep audio, fires
 * end_state, reports endWalkToPoint, resets the turn state and disables the component.
 */
using UnityEngine;

public class WalkGiroTo : MonoBehaviour {

	public Transform end;
	public Animator animator;
	public AudioSource audioSource;
	public string name_state;
	public string end_state;
	public Part part;
	
	public float dist=1f;
	public ushort id_n=1;
	
	public Quaternion rotEnd=Quaternion.identity;
	public bool right=true;
	public float turnRate = 100f;
	
	private bool activeGiro=true;

	// Update is called once per frame
	void Update () {
		if (animator.GetCurrentAnimatorStateInfo(0).IsName(name_state)) {
			
			// Identity means no goal has been set yet, so the goal is captured once per run from
			// the starting position.
			if (rotEnd == Quaternion.identity) {
				activeGiro=true;
				if (right) {
					rotEnd = Quaternion.LookRotation (transform.position - end.position);
				}else {
					rotEnd = Quaternion.LookRotation (end.position - transform.position);
				}
			}
			if (activeGiro) {
				// Rotations are compared as formatted strings, so ones that match to the printed
				// precision count as aligned.
				if (transform.rotation.ToString () != rotEnd.ToString ()) {
					if (right) {
						// At the default turnRate of 100, a 180 degree turn takes 1.8 seconds.
						transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (transform.position - end.position), Time.deltaTime * turnRate);
					} else {
						transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (end.position - transform.position), Time.deltaTime * turnRate);
					}	
				}else {
					if(part!=null){
						part.endGiroWalk(id_n);	
					}
					activeGiro=false;
				}
			}
			if (audioSource != null) {
				if (!audioSource.isPlaying) {
					audioSource.Play ();
				}
			}
			// Distance is checked even mid-turn, so arriving before the turn is aligned ends the
			// run without an endGiroWalk report.
			if(Vector3.Distance(transform.position,end.position)<=dist){
				if (audioSource != null) {
					if (audioSource.isPlaying) {
						audioSource.Stop ();
					}
				}
				if(end_state.Length>0){
					animator.SetTrigger(end_state);
				}
				// Clearing end_state stops a re-enabled run from firing the trigger again unless
				// end_state is set anew.
				end_state=string.Empty;
				
				if(part!=null){
					part.endWalkToPoint(id_n);	
				}
				// Clearing part means each assignment of part gets one endWalkToPoint report.
				part = null;

				rotEnd=Quaternion.identity;
				activeGiro=true;
				this.enabled=false;
			}
		}
	}
}
