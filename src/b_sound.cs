/*
 * Plays Susan's footstep audio source each time its animator state is entered.
 */
using UnityEngine;

public class b_sound : StateMachineBehaviour {

	 override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.GetComponent<Susan>().audioFoot.Play();
	}
	
}
