/*
 * Scripts part one of scene two as a chain of callbacks. Each line of dialogue comes from
 * `lm.next()`, and the next step is scheduled with `Invoke` after that clip's length, alternating
 * speech between `cameraPlayer` and `susan`. Steps that wait on animation or movement set an
 * `id_n`, so that `EndState`, `WalkGiroTo` or the walk path call back into `endState`,
 * `endWalkToPoint` or `endWalkPath`, where a switch on that number picks the next step. Steps that
 * wait on the player activate reticle-event objects, which call `endHear1` or `endDown`. The chain
 * ends by switching to part 2.
 */
using UnityEngine;

public class Part1s2 : Part
{
	public Druck d;

	/// <summary>
	/// Needs a GameObject named "EventsPart2" with at least four children. Its fourth child becomes
	/// the Druck walk target, and the player's transforms become its look and head targets.
	/// </summary>
	public void LoadDruck()
	{
		GameObject events = GameObject.Find("EventsPart2");
		Transform t = events.transform;
		d.walkGiroTo.end = t.GetChild(3);
		d.t = player.cardboardMain;
		d.headMain = player.cardboardMain;
		d.headCam = player.joint.head;
		d.lookAtPoint.target =  cameraPlayer.transform;
	}

	
	void OnLevelWasLoaded(int level)
	{
		
	}

	public RuntimeAnimatorController susan_sc2_part1;
	public RuntimeAnimatorController dan_sc2_part1;
	public Player player;
	public Susan susan;
	public Camera_player cameraPlayer;

	public Vector3 posPlayer;
	public Vector3 posCard;
	public Vector3 posSusan;
	public Vector3 posDan;
	public Vector3 rotCard;
	public Vector3 rotSusan;
	public Vector3 rotDan;
	public Camera camL;
	public Camera camR;
	public AudioClip visor;
	public LayerMask layerMask = -1;

	public void LoadScene2()
	{
		player.transform.position = posPlayer;
		player.cardboardMain.localPosition = posCard;
		player.cardboardMain.localRotation = Quaternion.Euler(rotCard);

		player.susan.transform.localPosition = posSusan;
		player.susan.transform.localRotation = Quaternion.Euler(rotSusan);

		player.cameraPlayer.transform. localPosition = posDan;
		player.cameraPlayer.transform.localRotation = Quaternion.Euler(rotDan);
	}
	public float t_talk_dan = 4f;
	void Start()
	{
		// Expects `Player` two levels up in the hierarchy. `lm` is assigned after `talkdan` is
		// scheduled, which works because the `Invoke` delay runs first.
		player = transform.parent.parent.GetComponent<Player>();
		susan = player.susan;
		cameraPlayer = player.cameraPlayer;
		LoadScene2();

		susan.a.runtimeAnimatorController = susan_sc2_part1;
		susan.a.applyRootMotion = false;
		susan.rigi.isKinematic = true;
		cameraPlayer.a.runtimeAnimatorController = dan_sc2_part1;
		cameraPlayer.a.applyRootMotion = false;

		player.main.clip = visor;
		player.main.Play();

		if(!IsInvoking("talkdan"))
			Invoke("talkdan", t_talk_dan);

		// After 2 seconds, `destroytime` restores the camera masks and hides the loading panel.
		// The default `layerMask` of -1 means all layers.
		Invoke("destroytime", 2);
		lm = transform.parent.GetComponent<LanguageManager>();
		lm.index = 17;
	}

	public void destroytime()
	{
		Camera.main.cullingMask = layerMask;
		camL.cullingMask = layerMask;
		camR.cullingMask = layerMask;
		player.panelLoading.SetActive(false);
	}

	public void talkdan()
	{
		AudioClip c = lm.next();
		cameraPlayer.audioSource.clip = c;
		cameraPlayer.audioSource.Play();
		Invoke("endtalk1", c.length);
		

	}

	/// <summary>
	/// `id_n` 1 routes the `EndState` callback to case 1 of `endState`, where `susan` starts her
	/// first line.
	/// </summary>
	public void endtalk1()
    {
		
        susan.a.SetTrigger("lookdan");	
        susan.a.applyRootMotion = true;

        EndState endstate = susan.endState;
        endstate.name_state = "90l";
        endstate.n_time = 0.8f;
        endstate.id_n = 1;
        endstate.part = this;
        endstate.enabled = true;
       
    }

	public override void endState(ushort n)
    {
        switch(n)
        {
            case 1:
				susan.ActiveHead();
				AudioClip c = lm.next();
				// Case 2 arrives from `endtalksu1`, and case 3 from `endDown`. Each turns root
				// motion back off.
				susan.a.SetTrigger("talk1");
				susan.PlaySalsa(c);
				Invoke("endtalksu1", c.length);
				break;
			case 2:
				susan.a.applyRootMotion = false;
				susan.rigi.isKinematic = true;
				break;

			case 3:
				cameraPlayer.a.applyRootMotion = false;
				
				break;
		}
    }


    public void endtalksu1()
    {
		
		events = GameObject.Find("EventsPart1");
		// Child 2 of "EventsPart1" is the `EventsHear2` target. Hitting it with the reticle calls
		// `endHear1`.
		EventsHear2 e = events.transform.GetChild(2).GetComponent<EventsHear2>();
		e.gameObject.SetActive(true);
		e.part = this;
		 
        susan.a.SetTrigger("endtalk1");
		susan.NotHead();
		EndState endstate = susan.endState;
		endstate.name_state = "90r";
		endstate.end_state = "lookdown";
		endstate.n_time = 0.9f;
		endstate.id_n = 2;
		endstate.part = this;
		endstate.enabled = true;

		AudioClip clip = lm.next();
		cameraPlayer.audioSource.clip = clip;
		cameraPlayer.audioSource.Play();
		Invoke("endtalk2", clip.length);
		player.reticle.gameObject.SetActive(true);
	}

	
	public GameObject events;

	public void endtalk2()
	{


		

		susan.PlaySalsa(lm.next());
	}

	public void endHear1()
	{
		cameraPlayer.jointforward.enabled = false;
		cameraPlayer.a.applyRootMotion = true;

		// Switches `cameraPlayer` to root-motion walking toward child 3 of `events`. It stops
		// within 0.6 and turns at rate 100, and `id_n` 1 returns to case 1 of `endWalkToPoint`.
		cameraPlayer.ActiveRigi();
		player.joint.JointToHead();
		player.joint.enabled = true;

		
		cameraPlayer.a.SetTrigger("walk");

		if (events == null)
		{
			events = GameObject.Find("EventsPart1");
		}
		WalkGiroTo gi = player.cameraPlayer.walkGiroTo;
		gi.end = events.transform.GetChild(3);
		player.cameraPlayer.transform.LookAt(gi.end.position);

		gi.name_state = "Walk";
		gi.turnRate = 100;
		gi.dist = 0.6f;
		gi.end_state = "idle1";
		gi.enabled = true;

		gi.part = this;
		gi.id_n = 1;
	}

	public override void endWalkToPoint(ushort n)
	{
		switch(n)
		{
			case 1:
				cameraPlayer.DesactiveRigi();
				cameraPlayer.a.applyRootMotion = false;
				cameraPlayer.jointforward.enabled = true;
				player.joint.enabled = false;
				// Arms the `EventsDown` target at child 4, whose hit calls `endDown`.
				EventsDown d = events.transform.GetChild(4).GetComponent<EventsDown>();
				d.part = this;
				d.gameObject.SetActive(true);

				susan.PlaySalsa(lm.next());
				Transform transS7 = events.transform.GetChild(6);

				// Requires the `ChangeSounds` `audios` array on child 6 to have at least two
				// entries.
				transS7.GetComponent<ChangeSounds>().audios[1] = player.main;
				transS7.gameObject.SetActive(true);
				// Finds the Druck under the object named "drunck" and mutes its AudioSource.
				this.d = GameObject.Find("drunck").transform.GetChild(0).GetComponent<Druck>();
				this.d.a.volume = 0;

			
				break;
		}
	}

	public void endDown()
	{
		cameraPlayer.a.applyRootMotion = true;

		player.joint.JointToHead();
		player.joint.enabled = true;
		cameraPlayer.idle.enabled = false;
		EndState endstate = cameraPlayer.endState;
		endstate.name_state = "lookdown";
		endstate.n_time = 0.8f;
		endstate.end_state = string.Empty;
		endstate.id_n = 3;
		endstate.part = this;
		endstate.enabled = true;
		cameraPlayer.a.SetTrigger("down_cam");

		// Times the bats scene to the clip on child 7, running `beginBats` now and `endBats` when
		// the clip ends.
		AudioSource a = events.transform.GetChild(7).GetComponent<AudioSource>();
		Invoke("endBats", a.clip.length);
		beginBats();
		a.gameObject.SetActive(true);


	}

	public void beginBats()
	{
		susan.audioSource.bypassReverbZones = true;
		susan.PlaySalsa(lm.GetEffect(0));
		susan.a.SetTrigger("scare");
		susan.a.applyRootMotion = true;
		events.transform.GetChild(5).gameObject.SetActive(true);
    }

	public void endBats()
	{
		susan.audioSource.bypassReverbZones = false;
		susan.a.SetTrigger("endscare");
		cameraPlayer.a.SetTrigger("up_cam");
		cameraPlayer.DesactiveRigi();
		cameraPlayer.a.applyRootMotion = false;
		susan.ActiveHead();

		AudioClip clip = lm.next();
		cameraPlayer.audioSource.clip = clip;
		cameraPlayer.audioSource.Play();

		Invoke("endtalkbats1", clip.length);


		// Reverses the sound change made at child 6 and hides the bats audio object.
		events.transform.GetChild(6).GetComponent<ChangeSounds>().invert();
		events.transform.GetChild(7).gameObject.SetActive(false);
	}

	public void endtalkbats1()
	{
		cameraPlayer.jointforward.enabled = true;
		player.joint.enabled = false;
		cameraPlayer.idle.enabled = true;
		AudioClip clip = lm.next();
		susan.PlaySalsa(clip);
		Invoke("endtalkbats2", clip.length);
	}

	public void endtalkbats2()
	{
		AudioClip clip = lm.next();
		susan.PlaySalsa(clip);
		Invoke("endtalkbats3", clip.length);
	}
	public void endtalkbats3()
	{
		AudioClip clip = lm.next();
		cameraPlayer.audioSource.clip = clip;
		cameraPlayer.audioSource.Play();
		Invoke("endtalkbats4", clip.length);
	}
	public void endtalkbats4()
	{
		susan.NotHead();
		susan.a.SetTrigger("phone");
		AudioClip clip = lm.next();
		susan.PlaySalsa(clip);
		Invoke("endtalkbats5", clip.length);
		// Destroys the whole "EventsPart1" tree here, so its children can no longer be reached
		// through `events`.
		events.SetActive(false);
		Destroy(events);
	}
	public void endtalkbats5()
	{
		// Switches to part 2 without repositioning, while this object's own `Invoke` chain keeps
		// scheduling dialogue.
		player.gameScene2.LoadPart_notpos(2);
		AudioClip clip = lm.next();
		cameraPlayer.audioSource.clip = clip;
		cameraPlayer.audioSource.Play();
		Invoke("endtalkbats6", clip.length);
	}

	public void endtalkbats6()
	{
		
	}

	
	/// <summary>
	/// Starts the Druck and passes this part to its path. Its callback with `n` equal to 1 reaches
	/// `endWalkPath`, which enables `giroWalk`.
	/// </summary>
	public void BeginDrunck()
	{
		d = GameObject.Find("drunck").transform.GetChild(0).GetComponent<Druck>();
		d.Begin();
		d.path.part = this;
	}

	public override void endWalkPath(ushort n, int index, Transform p)
	{
		switch(n)
		{
			case 1:
				GiroWalk g = d.giroWalk;
				g.part = this;
				g.enabled = true;
				break;
		}
	}
}
