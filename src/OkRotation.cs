/*
 * While its animator state is active, shows target and holds the left hand's IK rotation fully at
 * target's rotation. Leaving the state hides target again. OnStateIK only runs when IK Pass is
 * enabled on the layer.
 */
using UnityEngine;

public class OkRotation : StateMachineBehaviour {
	public Transform target;
	
	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		target.gameObject.SetActive(true);
	}
	
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		target.gameObject.SetActive(false);
	}
	
	override public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.SetIKRotationWeight (AvatarIKGoal.LeftHand, 1.0f);
		animator.SetIKRotation (AvatarIKGoal.LeftHand, target.rotation);
	}
}
