/*
 * Runs one scripted scene section. On start it sets up Susan's animator, wires the "EventsPart2"
 * children and the Druck object to this part, and removes the previous section's events. Progress
 * then comes from walker callbacks (endWalkToPoint, endWalkPath) and from Invoke chains. In each
 * chain, a step takes a clip from lm, plays it on one speaker's audio source, and schedules the
 * next step after that clip's length. The success path leads to Susan's fall and a dialogue chain
 * that ends by loading part 3. The gameOver path shows a broken-glass filter and the game-over UI,
 * and restart_game replays the conversation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Part2s2 : Part {

    RuntimeAnimatorController susan_part2;
    public Druck d;
    public RuntimeAnimatorController susan_sc2_part1;
    public Transform events;
    public Player player;
    public Susan susan;
    public Camera_player cameraPlayer;

    public Vector3 posPlayer, posCard, rotCard, posSusan, rotSusan, posDan, rotDan;
    public Transform phone, rotPhone;
    public AudioClip visor;
    public bool isSuccess;
    public LensFlare lensFlare;
    public GameOver game_object;
	public CameraFilterPack_TV_BrokenGlass brokenL;
    public AudioSource newSusan;
    public AudioReverbZone effectAudio;
	
	// Use this for initialization
	void Start () {
		susan.a.applyRootMotion = true;
		susan.a.runtimeAnimatorController = susan_sc2_part1;
		susan.a.SetTrigger("phone");
		// The load flag is inherited; when it is set, the characters are placed at the
		// inspector-set poses before anything else runs.
		if (load) {LoadScene2 (); }

		events = GameObject.Find ("EventsPart2").transform;
		// The player's main source is put into these ChangeSounds slots before the container is
		// activated, so children 5 and 11 use it once they are enabled.
		events.transform.GetChild(5).GetComponent<ChangeSounds>().audios[0] = player.main;
		events.transform.GetChild(11).GetComponent<ChangeSounds>().audios[1] = player.main;
		events.gameObject.SetActive (true);

		GameObject part1 = GameObject.Find ("EventsPart1");
		// The previous section's event container is deactivated and destroyed if it still exists;
		// a missing object is skipped.
		if(part1 != null) { part1.SetActive(false); Destroy(part1);}
		d = GameObject.Find ("drunck").transform.GetChild(0).GetComponent<Druck> ();
		lensFlare = GameObject.Find ("_Directional light").GetComponent<LensFlare> ();
		d.part = this;
		d.a.volume = 1;
		// The head of the player's joint is handed to the Druck object as its target before Begin
		// is called.
		d.t = player.joint.head;
		d.Begin();
		d.walkGiroTo.part = this;
		// Moves the phone to the local pose held by rotPhone.
		phone.localPosition = rotPhone.localPosition;
		phone.localRotation = rotPhone.localRotation;
		player.main.clip = visor;
		player.main.Play ();
		susan.DesactiveSalsa ();
	}
		
	/// <summary>
	/// Callback from a WalkGiroTo, where n is the id_n it was given: endHear assigns 2 and endHear2
	/// assigns 3.
	/// </summary>
	public override void endWalkToPoint(ushort n){
        switch(n){
            case 1:
			GameObject eventEnd = events.GetChild (0).gameObject;
			EventsHear3 events3 = eventEnd.GetComponent<EventsHear3> ();
			events3.part = this;
            eventEnd.SetActive(true);
            events.GetChild(2).gameObject.SetActive(true);
			d.ActiveSalsa ();
			AudioClip new_clip = lm.next();
			d.a.clip = new_clip;
			d.salsa.audioClip = new_clip;
			d.salsa.Play ();
			LookAtPoint l = d.lookAtPoint;
			l.enabled = true;
			l.target = cameraPlayer.transform;
			l.activeBegin = true;
			// Repeat replays the current clip every 8 seconds until CancelInvoke in endHear or
			// endHear2 stops it.
			Invoke ("Repeat", 8);
			break;
		case 2:
			cameraPlayer.jointforward.enabled = true;
			player.joint.enabled = false;
			cameraPlayer.DesactiveRigi ();
			cameraPlayer.stairs.SetActive (false);
			cameraPlayer.a.applyRootMotion = false;
			events.GetChild (2).gameObject.SetActive (false);
			AudioClip clip_ = lm.next ();
			cameraPlayer.audioSource.clip = clip_;
			cameraPlayer.audioSource.Play ();
			// Starts the endtalkdrunck chain once the player's line ends; the speakers alternate
			// between the Druck source and the camera player's source.
			Invoke ("endtalkdrunck1", clip_.length);
			d.lookAtPoint.enabled = false;
			break;
		case 3:
			endfall1 ();
			cameraPlayer.jointforward.enabled = true;
			player.joint.enabled = false;
			cameraPlayer.DesactiveRigi ();
			cameraPlayer.stairs.SetActive (false);
			cameraPlayer.a.applyRootMotion = false;
			ChangeSounds events_2 = events.GetChild (11).GetComponent<ChangeSounds> ();
			events_2.gameObject.SetActive(true);
			break;
		}
	}
	
	/// <summary>
	/// Reschedules itself, so it keeps looping until its invoke is cancelled.
	/// </summary>
	public void Repeat(){
		d.a.clip = d.salsa.audioClip;
		d.salsa.Play ();
		Invoke ("Repeat", 8);
	}

	public void endHear(){
		cameraPlayer.jointforward.enabled = false;
		cameraPlayer.a.applyRootMotion = true;
		cameraPlayer.ActiveRigi ();
		player.joint.JointToHead();
		player.joint.enabled = true;
		cameraPlayer.a.SetTrigger ("walk");
		cameraPlayer.stairs.SetActive (true);
		// CancelInvoke with no arguments drops every pending invoke on this component, including
		// the Repeat loop.
		CancelInvoke ();
		WalkGiroTo g = player.cameraPlayer.walkGiroTo;
		g.end = events.transform.GetChild (1);
		// The camera player is turned toward child 1 before the walker is enabled, then walks
		// until within 0.6 units and switches to idle1; id 2 routes the arrival to case 2.
		player.cameraPlayer.transform.LookAt (g.end.position);
		g.name_state = "Walk";
		g.turnRate = 100;
		g.dist = 0.6f;
		g.end_state = "idle1";
		g.enabled = true;
		g.part = this;
		g.id_n = 2;
	}
	
	public void endtalkdrunck1(){
		// Fixing the index here means restart_game, which calls this method again, replays the
		// conversation from the same point.
		lm.index = 30;
		AudioClip clip_ = lm.next();
		d.salsa.audioClip = clip_;
		d.a.clip = clip_;
		d.salsa.Play ();
		Invoke ("endtalkdrunck2", clip_.length);
	}

	public void endtalkdrunck2(){
		d.animator.SetTrigger ("drinking");
		AudioClip clip_ = lm.next();
		cameraPlayer.audioSource.clip = clip_;
		cameraPlayer.audioSource.Play ();
		Invoke ("endtalkdrunck3", clip_.length);
	}

	public void endtalkdrunck3(){
		AudioClip clip_ = lm.next();
		d.salsa.audioClip = clip_;
		d.a.clip = clip_;
		d.salsa.Play ();
		Invoke ("endtalkdrunck4", clip_.length);
	}
	
	public void endtalkdrunck4(){
		AudioClip clip_ = lm.next();
		cameraPlayer.audioSource.clip = clip_;
		cameraPlayer.audioSource.Play ();
		Invoke ("endtalkdrunck5", clip_.length);
	}
	
	public void endtalkdrunck5(){
		AudioClip clip_ = lm.next();
		d.salsa.audioClip = clip_;
		d.a.clip = clip_;
		d.salsa.Play ();
		// IK is turned off before the throw trigger so the animation is not overridden.
		d.ikActive = false;
		d.animator.SetTrigger ("throw");
		Invoke ("endtalkdrunck6", clip_.length);
	}
	
	public void endtalkdrunck6(){
		AudioClip clip_ = lm.next();
		cameraPlayer.audioSource.clip = clip_;
		cameraPlayer.audioSource.Play ();
		Invoke ("endtalkdrunck7", clip_.length);
	}

	/// <summary>
	/// The chain ends here; nothing further is scheduled.
	/// </summary>
	public void endtalkdrunck7(){

	}

	public void begin_throw(){
		events.transform.GetChild (5).gameObject.SetActive (true);
	}

	public void throw_cam(){
		// Susan faces child 4 and gets mass 100 during the throw; endThrow sets the mass back to 1
		// and disables the head collider again.
		susan.transform.LookAt (events.transform.GetChild (4).transform.position);
		susan.rigi.mass = 100;
		player.joint.head.GetComponent<SphereCollider> ().enabled = true;
	}
	
	public void success(){
		isSuccess = true;
		// Slows the PointToPoint on the Druck object's b to 0.5.
		d.b.GetComponent<PointToPoint> ().percentsPerSecond = 0.5f;
		AudioClip clip_ = lm.next();
		cameraPlayer.audioSource.clip = clip_;
		cameraPlayer.audioSource.Play ();
		cameraPlayer.a.applyRootMotion = true;
		player.joint.JointToHead();
		player.joint.enabled = true;
		cameraPlayer.a.SetTrigger ("throw");
	}
	
	public void gameOver (){
		ChangeSounds s = events.GetChild (5).GetComponent<ChangeSounds> ();
		// Inverts the ChangeSounds on child 5; restart_game inverts it a second time, restoring
		// the original state.
		s.invert ();
		d.animator.SetTrigger ("dan");
        brokenL.enabled = true;
		AudioClip clip_ = lm.GetDialogsSecun(3);
		cameraPlayer.audioSource.clip = clip_;
		cameraPlayer.audioSource.Play();
        // The UI appears only after the game-over line has finished playing.
        Invoke("gameover_ui",clip_.length);
	}
		
    public void gameover_ui()
    {
		brokenL.enabled = false;
		lensFlare.enabled = false;
		game_object.Load ();
	}
	
	/// <summary>
	/// Deactivates and re-inverts child 5, resets the Druck animation, and restarts the dialogue at
	/// the index-30 step.
	/// </summary>
	public override void restart_game(){
		ChangeSounds s = events.GetChild(5).GetComponent<ChangeSounds> ();
		s.gameObject.SetActive (false);
		s.invert ();
		d.bottle ();
		d.endDriking ();
		d.animator.SetTrigger ("repeat");
		endtalkdrunck1 ();
		lensFlare.enabled = true;
	}
	
	public void endThrow(){
		d.animator.SetTrigger ("sussan");
		Walktopath walkp = d.GetComponent<Walktopath> ();
		walkp.part = this;
		walkp.enabled = true;
		ChangeSounds s = events.GetChild (5).GetComponent<ChangeSounds> ();
		s.invert ();
		player.joint.head.GetComponent<SphereCollider> ().enabled = false;
		cameraPlayer.a.SetTrigger ("idle1");
		susan.rigi.mass = 1;

		AudioClip clip_ = lm.GetEffect(1);
        susan.audioSource.clip = clip_;
        susan.audioSource.Play();
        // sos is scheduled by the effect clip's length, but fall is scheduled separately at 2.3
        // seconds, so the two timers run independently.
        Invoke("sos", clip_.length);

		susan.a.SetTrigger ("fall");
        Invoke("fall", 2.3f);
	}
	
	public override void endWalkPath(ushort n, int index, Transform p){
		switch(n){
		case 1:
			// On walker id 1, reaching path index 2 destroys the whole parent object of the Druck
			// character.
			if(index == 2){
				Destroy(d.transform.parent.gameObject);
			}
			break;
		}
	}

    public void sos()
    {
    }
    
    public void fall()
    {
		GameObject fall = events.GetChild (7).gameObject;
		ColliderFall c = fall.GetComponent<ColliderFall> ();
		c.s = susan;
		newSusan = fall.transform.GetChild(0).GetComponent<AudioSource>();
		effectAudio = fall.transform.GetChild(0).GetComponent<AudioReverbZone>();
		// endfall is timed to the clip already assigned to the fall object's first child, which is
		// read before the object is activated.
		Invoke ("endfall", newSusan.clip.length);
		fall.SetActive (true);
		PointToPoint p = susan.pointTo;
		Transform path = events.GetChild (6);
		// Rebuilds the waypoints from the children of child 6. For example, with 4 children, the
		// array holds 4 transforms, and the first child's transform is moved to Susan so the path
		// starts where she stands.
		p.waypointArray = new Transform [path.childCount];
		for(int i=0; i < path.childCount; i++){
			p.waypointArray[i] = path.GetChild(i);
		}
		p.waypointArray [0].position = susan.transform.position;
		// Physics is neutralised (kinematic, Y frozen, no gravity) so PointToPoint alone moves her
		// along the path.
		susan.rigi.isKinematic = true;
		p.enabled = true;
		susan.rigi.constraints = RigidbodyConstraints.FreezePositionY;
		susan.rigi.useGravity = false;
		susan.DesacFinalik ();
		susan.box.isTrigger = true;
		susan.a.SetTrigger ("falldown");
    }

    public void endfall()
    {
		GameObject speak = events.GetChild (10).gameObject;
		EventsHear4 events4 = speak.GetComponent<EventsHear4> ();
		events4.part = this;
		speak.SetActive (true);
		effectAudio.enabled = false;
		AudioClip clip_ = lm.next();
        cameraPlayer.audioSource.clip = clip_;
        cameraPlayer.audioSource.Play();
        events.GetChild(5).gameObject.SetActive(false);
    }

    public void endfall1()
    {
		AudioClip clip_ = lm.next();
		cameraPlayer.audioSource.clip = clip_;
		cameraPlayer.audioSource.Play();
        Invoke("endfall2", clip_.length);
		StartCoroutine(loadscene3());
    }

	IEnumerator loadscene3(){
		ResourceRequest rr = Resources.LoadAsync<GameObject> ("prefabs/scene_03");
		// Yielding the request waits until the asynchronous load completes; the loaded prefab is
		// then instantiated into the scene.
		yield return rr;
		Instantiate (rr.asset);
	}
    
    public void endfall2()
    {
		AudioClip clip_ = lm.next();
		// The reverb zone is enabled for each line played on newSusan and disabled for each line
		// on the camera player's source, and this pattern holds through endfall9.
		effectAudio.enabled = true;
		newSusan.clip = clip_;
		newSusan.Play();
        Invoke("endfall3", clip_.length);
    }

    public void endfall3()
    {
		AudioClip clip_ = lm.next();
		effectAudio.enabled = false;
		cameraPlayer.audioSource.clip = clip_;
		cameraPlayer.audioSource.Play();
        Invoke("endfall4", clip_.length);
    }

    public void endfall4()
    {
		AudioClip clip_ = lm.next();
		effectAudio.enabled = true;
		newSusan.clip = clip_;
		newSusan.Play();
        Invoke("endfall5", clip_.length);
    }

    public void endfall5()
    {
		AudioClip clip_ = lm.next();
		effectAudio.enabled = true;
		newSusan.clip = clip_;
		newSusan.Play();
        Invoke("endfall6", clip_.length);
    }
    
	public void endfall6()
    {
		AudioClip clip_ = lm.next();
		effectAudio.enabled = false;
		cameraPlayer.audioSource.clip = clip_;
		cameraPlayer.audioSource.Play();
        Invoke("endfall7", clip_.length);
    }
	
	public void endfall7()
    {
		AudioClip clip_ = lm.next();
		effectAudio.enabled = true;
		newSusan.clip = clip_;
		newSusan.Play();
        Invoke("endfall8", clip_.length);
    }
	
	public void endfall8()
    {
		AudioClip clip_ = lm.next();
		cameraPlayer.audioSource.clip = clip_;
		cameraPlayer.audioSource.Play();
		effectAudio.enabled = false;
        Invoke("endfall9", clip_.length);
    }
	
	public void endfall9()
    {
		AudioClip clip_ = lm.next();
		effectAudio.enabled = true;
		newSusan.clip = clip_;
		newSusan.Play();
        Invoke("endfall10", clip_.length);
    }
    
    public void endfall10() {
		// After the last line, the event container is hidden and part 3 is loaded through
		// gameScene2.
		events.gameObject.SetActive (false);
		player.gameScene2.LoadPart_notpos (3);
    }
    
    /// <summary>
    /// Same sequence as endHear, but the walk targets child 9 and id 3 routes the arrival to case
    /// 3.
    /// </summary>
    public void endHear2(){
		cameraPlayer.jointforward.enabled = false;
		cameraPlayer.a.applyRootMotion = true;
		cameraPlayer.ActiveRigi ();
		player.joint.JointToHead();
		player.joint.enabled = true;
		cameraPlayer.a.SetTrigger ("walk");
		cameraPlayer.stairs.SetActive (true);
		CancelInvoke ();
		WalkGiroTo g = player.cameraPlayer.walkGiroTo;
		g.end = events.transform.GetChild (9);
		player.cameraPlayer.transform.LookAt (g.end.position);
		g.name_state = "Walk";
		g.turnRate = 100;
		g.dist = 0.6f;
		g.end_state = "idle1";
		g.enabled = true;
		g.part = this;
		g.id_n = 3;
	}
    
    /// <summary>
    /// Applies the inspector positions and Euler rotations to the cardboard rig, Susan and the
    /// camera player in local space.
    /// </summary>
    public void LoadScene2(){
        player.cardboardMain.localPosition = posCard;
        player.cardboardMain.localRotation = Quaternion.Euler (rotCard);
        player.susan.transform.localPosition = posSusan;
        player.susan.transform.localRotation = Quaternion.Euler (rotSusan);
        player.cameraPlayer.transform.localPosition = posDan;
        player.cameraPlayer.transform.localRotation = Quaternion.Euler (rotDan);
    }
}
