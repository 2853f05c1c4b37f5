/*
 * Flies the ship along around, then enables floatBoat and calls part.end_ship1. being_bye turns on
 * sound3, disables floatBoat and flies along around1 before calling part.end_ship2. Both flights
 * report completion through iTween oncomplete messages sent by name to this object.
 */
using UnityEngine;

public class Spaceship : MonoBehaviour {
	public Transform[] around;
	public Transform[] around1;
	public int index_p;
	public float t_around;
	public float t_rot;
	public Part4s2 part;
	public FloatBoat floatBoat;
	public GameObject sound1;
	public GameObject sound2;
	public GameObject sound3;

	public void begin() {
		// oncomplete names a method invoked on oncompletetarget, so end_ship1 must keep that exact
		// name.
		iTween.MoveTo(gameObject,iTween.Hash("path",around,"time",t_around,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","end_ship1"));
		Invoke("b_sound1",2f);
	}

	public void b_sound1() {
		sound1.gameObject.SetActive(true);
		sound2.gameObject.SetActive(true);
		Invoke("b_sound2",sound1.GetComponent<AudioSource>().clip.length);
	}

	public void b_sound2() {
	}

	public void b_sound3() {
		sound2.gameObject.SetActive(false);
		sound3.gameObject.SetActive(true);
	}

	public void end_ship1() {
		floatBoat.enabled = true;
		part.end_ship1();
	}

	public void end_ship2() {
		part.end_ship2();
	}

	public void being_bye(){
		b_sound3();
		floatBoat.enabled = false;
		iTween.MoveTo(gameObject,iTween.Hash("path",around1,"time",t_around,"easetype",iTween.EaseType.easeInOutCirc,"oncompletetarget",gameObject,"oncomplete","end_ship2"));
	}
}
