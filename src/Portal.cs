/*
 * Runs a portal opening. Begin triggers the animator and activates sound. explo follows after that
 * clip's length with the explosion sound and particles. gravity follows after the explosion clip,
 * swapping to sound2 and calling part.begin_gravity. PlayEffect1 and PlayEffect2 are separate
 * public steps that show effect objects, with PlayEffect2 swapping particle1 for particle2 at p's
 * position.
 */
using UnityEngine;

public class Portal : MonoBehaviour {
	public Animator a;
	public AudioSource sound;
	public AudioSource s_explo;
	public AudioSource sound2;
	public Transform p;
	public GameObject particle;
	public ParticleSystem particle1;
	public ParticleSystem particle2;
	public Part3s2 part;
	public EventsPortal evt_portal;
	public GameObject effect1;
	public GameObject effect2;

	public void Begin () {
		a.SetTrigger("begin");
		sound.gameObject.SetActive(true);
		Invoke("explo",sound.clip.length);
	}
	
	public void explo() {
		s_explo.gameObject.SetActive(true);
		particle.SetActive(true);
		Invoke("gravity",s_explo.clip.length);
		
	}

	public void gravity() {
		sound.gameObject.SetActive(false);
		s_explo.gameObject.SetActive(false);
		sound2.gameObject.SetActive(true);
		part.begin_gravity();
	}

	public void PlayEffect1 () {
		effect1.SetActive(true);
		particle1.gameObject.SetActive(true);
	}
	public void PlayEffect2 () {
		particle1.gameObject.SetActive(false);
		particle2.transform.position = p.position;
		particle2.gameObject.SetActive(true);
		effect2.SetActive(true);
	}

}
