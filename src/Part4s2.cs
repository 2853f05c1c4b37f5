/*
 * Sequences a scene with timed Invoke calls. Start records the main camera's culling mask and
 * enables fade. FadeImage calls end_fade, which starts the player's main audio and later the
 * spaceship. Spaceship calls end_ship1 and end_ship2, which chain the particle effects, removal of
 * sussan, the golem audio and the ship's departure. Each step schedules the next by method name,
 * so renaming a step silently breaks the chain.
 */
using UnityEngine;

public class Part4s2 : Part {
	public Player player;
	public Camera camL;
	public Camera camR;
	public FadeImage fade;
	public int old_mask;
	public Transform events;
	public Spaceship ship;
	public GameObject particle1;
	public GameObject particle2;
	public GameObject particle3;
	public GameObject particle4;
	public GameObject sussan;
	public GameObject s_golem1;
	// Use this for initialization
	void Start () {
		old_mask = Camera.main.cullingMask;
		fade.enabled = true;
		Invoke("begin_fade",1f);
	}
	
	public void begin_fade() {
	}

	public void begin_view() {
		
	}

	public void end_fade() {
		Invoke("b_spaceship",4f);
		player.main.enabled = true;
		player.main.Play();
	}

	public void b_spaceship() {
		ship.begin();
	}

	public void end_ship1() {
		Invoke("begin_bye_sus",4f);
	}

	public void begin_bye_sus() {
		particle1.SetActive(true);
		Invoke("bye_sus",8f);
	}
	
	public void bye_sus() {
		particle2.SetActive(true);
		Invoke("des_sus",0.3f);
	}

	public void des_sus() {
		Destroy(particle1);
		Destroy(sussan);
		Invoke("begin_cam",2f);
	}

	public void begin_cam() {
		particle3.SetActive(true);
		Invoke("b_golem1",8f);
	}

	public void b_golem1() {
		Destroy(particle3);
		Destroy(particle1);
		particle4.SetActive(true);
		s_golem1.SetActive(true);
		// Waits exactly the golem clip's length before end_golem1, so s_golem1 needs an
		// AudioSource with a clip assigned.
		Invoke("end_golem1",s_golem1.GetComponent<AudioSource>().clip.length);
	}

	public void end_golem1() {
		Invoke("end_par4",2f);
	}

	public void end_par4() {
		Destroy(particle4);
		Invoke("bye_spaceship",2f);
	}

	public void bye_spaceship() {
		ship.being_bye();
	}

	public void end_ship2() {
		Destroy(ship.gameObject);
	}
}
