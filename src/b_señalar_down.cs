/*
 * Fades the left hand's IK position from full to none over the first pass of its state. The target
 * is the Camera_player's pointing point plus offset, both read on entry. Leaving the state calls
 * notsenal.
 */
using UnityEngine;

public class b_señalar_down : StateMachineBehaviour {
	public Vector3 target;
	public Vector3 offset;
	
	public Camera_player player;

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		player = animator.gameObject.GetComponent<Camera_player>();
		target=player.pointSeñal;
		offset=player.offset;
    }
	
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		player.notsenal();
	}
	
	override public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// At normalizedTime 0.25 the weight is 0.75; from 1 onward, no IK is set at all.
		if(stateInfo.normalizedTime<1){
		animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, 1-stateInfo.normalizedTime);
		animator.SetIKPosition(AvatarIKGoal.LeftHand, target+offset);
		}
	}
}
