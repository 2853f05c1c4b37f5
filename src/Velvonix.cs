/*
 * Intro timeline: one second after start, fires the animator's start trigger. A quarter second
 * later it plays the sound, and when the clip ends it shows play and title.
 */
using UnityEngine;

public class Velvonix : MonoBehaviour {
	public AudioSource audio_source;
	public Animator a;
	public GameObject play;
	public GameObject title;
	
	// Use this for initialization
	void Start () {
		Invoke("startlogo",1);
	}
	
	public void startlogo(){
		a.SetTrigger("start");
		Invoke("activesound",.25f);
	}
	
	public void activesound(){
		audio_source.Play();
		Invoke("activeplay",audio_source.clip.length);
	}
	
	public void activeplay(){
		play.SetActive(true);
		title.SetActive(true);
	}
}
