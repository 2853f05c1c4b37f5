/*
 * Controller for the Susan character that holds her helper components and switches them on and
 * off. It handles lip sync and eye movement through SALSA and RandomEyes, FinalIK body solving,
 * and a head look-at. After ActiveHead the look-at weight ramps from 0 to 1 at 2 per second. After
 * NotHead it ramps back down, and the look-at stops once the weight reaches zero.
 */
using UnityEngine;
using CrazyMinnow.SALSA;
using RootMotion.FinalIK;

public class Susan : MonoBehaviour {
	
	public Player player;
	public Transform headAim;
	public float weight;
	public Animator a;
	public Part part;
	public AudioSource audioSource;
    public AudioSource audioFoot;
    public GameObject eventSusan;
	public GameObject micro;
	
	
	public float inc_weight=2.0f;
	public bool ikActive = false;
	public Transform t;
	
	public Salsa3D salsa;
	public GiroWalk giroWalk;
	public WalktoPoint walkToPoint;
	public WalkGiroTo walkGiroTo;
	public EndState endState;
	public LookAtPoint lookAt;
	public Walktopath walkTopath;
	
	public Rigidbody rigi;
	public BoxCollider box;
	
	public RandomEyes3D ly;
	public RandomEyes3D ry;
	public CM_AutodeskSync auto;
	
	public PointToPoint pointTo;
	public FullBodyBipedIK fullBody;
	public GrounderFBBIK grounder;
	
	public FloatBoat fb;
	
	// Use this for initialization
	void Start () {
		// These lookups replace any Animator or AudioSource assigned in the inspector with the
		// components on this object.
		a=GetComponent<Animator>();
		audioSource=GetComponent<AudioSource>();
	}
	
	public void ActiveHead(Transform point){
		weight=0;
		t=point;
		// The weight restarts at 0 even if a look-at is already running, so switching targets
		// drops the head weight at once and ramps it back up.
		inc_weight=2;
		ikActive=true;
	}
	
	public void ActiveHead(){
		weight=0;
		t=headAim;
		inc_weight=2;
		ikActive=true;
	}
	
	public void NotHead(){
		// Only the ramp direction changes here; ikActive stays on until OnAnimatorIK drives the
		// weight to zero, which takes half a second from 1.
		inc_weight=-2.0f;
	}
	
	public void reticle() {
        part.reticle();
    }
	
	public void ActiveSalsa(){
		salsa.enabled=true;
		ly.enabled=true;
		ry.enabled=true;
		auto.enabled=true;
	}

    public void PlaySalsa(AudioClip clip)
    {
        audioSource.clip = clip;
        // The audio source and salsa are given the same clip before salsa plays it.
        salsa.audioClip = clip;
        salsa.Play();
    }
	
	public void DesactiveSalsa(){
		salsa.enabled=false;
		ly.enabled=false;
		ry.enabled=false;
		auto.enabled=false;
	}
	
	public void ActiveFinalik(){
		grounder.enabled=true;
		fullBody.enabled=true;
	}
	
	public void DesacFinalik(){
		grounder.enabled=false;
		fullBody.enabled=false;
	}
	
	/// <summary>
	/// Unity calls this during the IK pass, which only runs when IK Pass is enabled on the animator
	/// layer.
	/// </summary>
	void OnAnimatorIK( int layerIndex )
  		{
    		if(ikActive )
    		{
				// At 60 fps each frame adds about 0.033, so the weight reaches 1 in about 30
				// frames.
				weight+= Time.deltaTime*inc_weight;
				if( weight >1){
					weight=1;
				}
				// On the last frame the weight may be slightly below zero; it is still applied
				// once before the look-at stops.
				if( weight <=0){
					ikActive=false;
				}
				a.SetLookAtPosition (t.position);
                a.SetLookAtWeight (weight);      
    		}       
  		}
}
