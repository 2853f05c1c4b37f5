/*
 * Turns the object to face target every frame once activated. Activation is immediate when
 * begin_state is empty; otherwise it waits until that animator state reaches normalTime.
 * activeBegin is never reset after Start, so the facing continues after the state ends.
 */
using UnityEngine;

public class LookAtPoint : MonoBehaviour {
	public Transform target;
	public bool activeBegin;
	
	public string begin_state=string.Empty;
	public float normalTime=0.8f;
	private AnimatorStateInfo stateInfo;
	public Animator a;
	public Part part;
	
	// Use this for initialization
	void Start () {
		activeBegin=false;
	}
	
	// Update is called once per frame
	void Update () {
		if(begin_state.Length>0){
			stateInfo = a.GetCurrentAnimatorStateInfo(0);
			if (stateInfo.IsName(begin_state)&& stateInfo.normalizedTime>=normalTime){
				activeBegin=true;
			}	
		}else{
				activeBegin=true;
		}
		if(activeBegin){
			transform.LookAt(target.position);
		}	
	}
}
