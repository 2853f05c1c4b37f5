using UnityEngine;

/// <summary>
/// Waits until the animator's current state is name_state and has reached n_time, then fires
/// end_state, reports endState(id_n) to part once and disables itself.
/// </summary>
public class EndState : MonoBehaviour {

	public Animator animator;
	public string name_state;
	public string end_state;
	public float n_time=1f;
	public ushort id_n=1;
	public Part part;

	// Update is called once per frame
	void Update () {
		AnimatorStateInfo stateInfo = animator.GetCurrentAnimatorStateInfo(0);
		if (stateInfo.IsName(name_state) && stateInfo.normalizedTime>=n_time) {
			if(end_state.Length>0){
				animator.SetTrigger(end_state);
			}
			end_state=string.Empty;
			if(part!=null){
				part.endState(id_n);
			}
			// Cleared like WalktoPoint's part, so a re-enable reports only once reassigned.
			part = null;
			this.enabled=false;
		}
	}
}
