/*
 * Walks a character through points in order while the animator plays name_state. For each point it
 * turns toward it (or away when right is set), reporting endGiroWalk once aligned, and it reports
 * endWalkPath on reaching the point before advancing index. At the last point it stops the
 * footstep audio, fires end_state, reports a final endWalkPath and disables itself. index, isPoint
 * and activeGiro carry over between frames.
 */
using UnityEngine;

public class Walktopath : MonoBehaviour {
	public Transform[] points;
	public Transform end;
	public Animator animator;
	public string name_state;
	public string end_state;
	public Part part;
	public int index;
	public bool isPoint;
	public AudioSource audioSource;
	
	public float dist=1f;
	public ushort id_n=1;
	
	public Quaternion rotEnd=Quaternion.identity;
	public bool right=true;
	public float turnRate = 100f;
	
	public bool activeGiro=true;
	
	// Update is called once per frame
	void Update () {
		if (animator.GetCurrentAnimatorStateInfo(0).IsName(name_state)&& this.enabled) {
			// end follows index; if index is past the array, the previously assigned end is kept.
			if(index<=points.Length-1){
				end=points[index];
			}
			if (activeGiro) {
				if (rotEnd == Quaternion.identity) {
					if (right) {
						rotEnd = Quaternion.LookRotation (transform.position - end.position);
					}else {
						rotEnd = Quaternion.LookRotation (end.position - transform.position);
					}
				}
				// When aligned, reports once and clears rotEnd; the turn starts again at the next
				// point.
				if (transform.rotation.ToString () != rotEnd.ToString ()) {
					if (right) {
						transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (transform.position - end.position), Time.deltaTime * turnRate);
					} else {
						transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.LookRotation (end.position - transform.position), Time.deltaTime * turnRate);
					}	
				}else {
					if(part!=null){
						part.endGiroWalk(id_n,index,end);	
					}
					rotEnd=Quaternion.identity;
					activeGiro=false;
				}
			}
			if (audioSource != null) {
				if (!audioSource.isPlaying) {
					audioSource.Play ();
				}
			}
			// Distance is measured to the current point; with a dist of 1, a point counts as
			// reached within one unit.
			if(Vector3.Distance(transform.position,end.position)<=dist && this.enabled){
				
				// An index at or past the last slot ends the path; with three points that is index
				// 2.
				if(index>=points.Length-1){
					if (audioSource != null) {
						if (audioSource.isPlaying) {
							audioSource.Stop ();
						}
					}
					if(end_state.Length>0){
						animator.SetTrigger(end_state);
					}
					end_state=string.Empty;
					
					if(part!=null){
						part.endWalkPath(id_n,index,end);	
					}
					part = null;
					
					// Turn state is reset so that enabling the component again starts with a fresh
					// turn.
					rotEnd=Quaternion.identity;
					activeGiro=true;
					this.enabled=false;
				}else{
					// isPoint allows one advance per arrival; the next advance waits until the
					// object has been out of range of the new point for at least one frame.
					if(!isPoint && this.enabled){
						if(part!=null){
							part.endWalkPath(id_n,index,end);	
						}
						// Re-arming activeGiro starts a turn toward the next point.
						activeGiro=true;
						index++;
						isPoint=true;
					}
					
				}
				
				
			}else{
				isPoint=false;
			}
		}
	}
}
