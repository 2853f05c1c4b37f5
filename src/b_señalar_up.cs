/*
 * On entry, reads the Camera_player's pointing point and offset. Then it raises the left hand's IK
 * weight along with normalizedTime, for example 0.4 at 40% through the state. It stops setting IK
 * once the state passes its first full cycle.
 */
using UnityEngine;

public class b_señalar_up : StateMachineBehaviour {
	public Vector3 target;
	public Vector3 offset;
	
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		Camera_player player = animator.gameObject.GetComponent<Camera_player>();
		target=player.pointSeñal;
		offset=player.offset;
	}
	
	override public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
        if (stateInfo.normalizedTime < 1)
        {
            animator.SetIKPositionWeight(AvatarIKGoal.LeftHand, stateInfo.normalizedTime);
            animator.SetIKPosition(AvatarIKGoal.LeftHand, target + offset);
        }
	}
}
