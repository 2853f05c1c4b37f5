/*
 * On entering its state, asks the GameScene1 behind the Player's gameScene to load part 3.
 */
using UnityEngine;

public class LoadPart3 : StateMachineBehaviour {
	
	 override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		animator.transform.parent.gameObject.GetComponent<Player>().gameScene.GetComponent<GameScene1>().LoadPart(3);
	}
}
