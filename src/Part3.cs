/*
 * Keeps Susan repeating one line. remember plays it, and after the clip's length FinishRemember
 * waits 10 seconds before calling remember again, until finish is set. RestartSussan cuts the
 * current line off and restarts the 10-second wait. Once EncEvent brings n_events to 4, the loop
 * stops and part 4 loads.
 */
using UnityEngine;
using CrazyMinnow.SALSA;
public class Part3 : Part {
    public Player player;
    public RuntimeAnimatorController part3;
    public bool finish;
    public GameObject events;
    public Transform smartphone;
    public Transform rot_phone;
    public  short n_events=0;
    // Use this for initialization
    void Start () {
		player.susan.a.runtimeAnimatorController = part3;
        AudioClip a = lm.next();
        player.susan.audioSource.clip = a;
        player.susan.salsa.audioClip = a;
        Invoke("remember",10f);
        events.SetActive(true);
        smartphone.localPosition = rot_phone.localPosition;
        smartphone.localRotation = rot_phone.localRotation;
    }
 
	public void remember () {
        player.susan.salsa.Play();
        // The wait uses the length of the clip on Salsa3D.instance, not directly the clip assigned
        // in Start.
        Invoke("FinishRemember", Salsa3D.instance.audioClip.length);
		player.susan.ActiveHead();
	}

	public void FinishRemember(){
		if(!finish){
			player.susan.NotHead();
			Invoke ("remember", 10f);
		}
	}

	public void RestartSussan(){
		CancelInvoke ();
		player.susan.NotHead();
            player.susan.salsa.Stop();
		if(!finish)
		 Invoke ("remember", 10f);
	}
    public void EncEvent() {
        n_events++;
        if (n_events >= 4) {
            CancelInvoke();
            finish = true;
            player.gameScene.GetComponent<GameScene1>().LoadPart(4);
            events.SetActive(false);
            // The events object is hidden at once and destroyed half a second later.
            Destroy(events, 0.5f);
        }
    }
}
