using UnityEngine;
using CrazyMinnow.SALSA;

/// <summary>
/// Dan, the player's own body, a child of the Player beside Susan.
/// </summary>
public class Camera_player : MonoBehaviour {

	public Animator a;
	public AudioSource audioSource;
	public AudioSource audioFoot;
	public JointForward jointforward;
	public WalkGiroTo walkGiroTo;
	public EndState endState;
	// Runs while he stands idle.
	public Behaviour idle;
	public GameObject stairs;
	public GameObject cube_camera;
	public GameObject mesh;
	public bool activeMesh = true;
	public Rigidbody rigi;

	// The point his left hand reaches for when pointing, and the offset added to it.
	public Vector3 pointSeñal;
	public Vector3 offset;

	public Salsa3D salsa;
	public RandomEyes3D ly;
	public RandomEyes3D ry;
	public CM_AutodeskSync auto;

	public void ActiveSalsa(){
		salsa.enabled=true;
		ly.enabled=true;
		ry.enabled=true;
		auto.enabled=true;
	}

	public void DesactiveSalsa(){
		salsa.enabled=false;
		ly.enabled=false;
		ry.enabled=false;
		auto.enabled=false;
	}

	/// <summary>
	/// The AudioSource and SALSA both get the clip so the lip sync matches the audio played.
	/// </summary>
	public void PlaySalsa(AudioClip clip){
		audioSource.clip = clip;
		salsa.audioClip = clip;
		salsa.Play();
	}

	public void ActiveRigi(){
		rigi.isKinematic=false;
	}

	public void DesactiveRigi(){
		rigi.isKinematic=true;
	}

	public void ActiveMesh(){
		mesh.SetActive(true);
	}

	public void changeAnimator(RuntimeAnimatorController controller){
		a.runtimeAnimatorController=controller;
	}

	public void Ok(){
		a.SetTrigger("ok");
	}

	/// <summary>
	/// Ends the pointing: the left hand's IK position weight goes back to 0.
	/// </summary>
	public void notsenal(){
		a.SetIKPositionWeight(AvatarIKGoal.LeftHand, 0);
	}
}
