/*
 * While the animator plays name_state, keeps the footstep sound playing and watches the distance
 * to end. Within dist, it stops the sound, fires end_state once, reports endWalkToPoint(id_n) to
 * part and disables itself. It never moves the object itself.
 */
using UnityEngine;

public class WalktoPoint : MonoBehaviour {
	
	public Transform end;
	public Animator animator;
	public string name_state;
	public string end_state;
	public Part part;
	public AudioSource audioSource;
	
	public float dist=1;
	public ushort id_n=1;
	
	// Update is called once per frame
	void Update () {
		if (animator.GetCurrentAnimatorStateInfo(0).IsName(name_state)) {
			
			if (audioSource != null) {
				if (!audioSource.isPlaying) {
					audioSource.Play ();
				}
			}
			if(Vector3.Distance(transform.position,end.position)<=dist){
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
					part.endWalkToPoint(id_n);	
				}
				part = null;
				this.enabled=false;
			}
		}
	}
}
