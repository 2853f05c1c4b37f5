/*
 * Plays the opening sequence. Start limits the cameras to the logo and UI layers. Once stargame is
 * called, a chain of timed Invoke calls swaps overlay visors and TV-style camera filters with
 * bursts of static. The chain then restores the saved culling mask and hands over to part 2. With
 * the default timings, the run from stargame to LoadPart(2) takes 0.8 + 6 × 3 + 8 = 26.8 seconds.
 * Each step names the next one by string, so renaming any of these methods breaks the chain.
 */
using UnityEngine;
public class Part1 : Part {
    public CameraFilterPack_TV_Distorted left_d;
    public CameraFilterPack_TV_Vintage left_vintage;
    public CameraFilterPack_TV_VHS left_vhs;
    public CameraFilterPack_Real_VHS left_vhs2;
    public CameraFilterPack_TV_80 left_80;
    public Camera left;
    public Camera right;
    public float t1 = 3f;
    public float t2 = 3f;
    public float t3 = 3f;
    public float t4 = 4f;
    public float t5 = 8f;

    public MeshRenderer reticle_g;

    public GameObject visor1;
    public GameObject visor2;
    public GameObject visor3;
    public GameObject visor4;
    public GameObject visor5;
    public GameObject visor6;

    public LensFlare lens;

    private LayerMask old;
    public RuntimeAnimatorController anim_part2;

    public AudioSource estatica;

    public Transform volumenOff;

    public Player player;



    private void Start()
    {
        // Registers this part with the EventsLogo on the second child of the object named "Logo".
        GameObject.Find("Logo").transform.GetChild(1).GetComponent<EventsLogo>().part = this;
        lens.enabled = false;
        reticle_g.enabled = true;
        visor3.SetActive(false);
        // The full culling mask is kept in old so change5 can restore it on all three cameras.
        old = Camera.main.cullingMask;
        // Each term sets the bit of one layer; with UI on Unity's built-in layer 5 its term alone
        // is 1 << 5 = 32, and the OR adds the logo layer's bit.
        Camera.main.cullingMask = 1<< LayerMask.NameToLayer("logo") | 1 << LayerMask.NameToLayer("UI");
        left.cullingMask = 1 << LayerMask.NameToLayer("logo") | 1 << LayerMask.NameToLayer("UI");
        right.cullingMask = 1 << LayerMask.NameToLayer("logo") | 1 << LayerMask.NameToLayer("UI");
        // Every child of volumenOff must carry an AudioSource; these stay silent until change5
        // enables them again.
        for (int i = 0; i < volumenOff.childCount; i++)
        {
            volumenOff.GetChild(i).GetComponent<AudioSource>().enabled=false;
        }
    }
    public void stargame() {
        Invoke("statica", 0.8f);
    }


    public void statica() {
        // From here only the UI layer is drawn, so the world stays hidden behind the visors and
        // filters.
        Camera.main.cullingMask = 1 << LayerMask.NameToLayer("UI");
        left.cullingMask = 1 << LayerMask.NameToLayer("UI");
        right.cullingMask = 1 << LayerMask.NameToLayer("UI");
        lens.enabled = false;
        reticle_g.enabled = false;
        left_d.enabled = true;
        visor1.SetActive(true);
        // Footstep audio and the forward joint are paused for the sequence and switched back on in
        // change5.
        player.cameraPlayer.audioFoot.enabled = false;
        player.cameraPlayer.jointforward.enabled = false;
        Invoke("statica1", t1);
    }
    private void statica1()
    {
        estatica.Play();
        visor1.SetActive(false);
        visor6.SetActive(true);
        left_d.enabled = false;
        left_vhs.enabled = true;
        Invoke("change2", t2);
       
    }
    private void change2() {
        estatica.Stop();
        visor2.SetActive(true);
        visor6.SetActive(false);
        left_vintage.enabled = true;
        left_vhs.enabled = false;
        Invoke("statica2", t3);
    }

    private void statica2()
    {
        estatica.Play();
        visor2.SetActive(false);
        visor6.SetActive(true);
        left_d.enabled = false;
        left_vhs.enabled = true;
        Invoke("change3", t2);
    }
    private void change3()
    {
        estatica.Stop();
        visor4.SetActive(true);
        visor6.SetActive(false);
        left_80.enabled = true;
        left_vhs.enabled = false;
        Invoke("change4", t3);
    }
    private void change4()
    {
        visor4.SetActive(false);
        visor5.SetActive(true);
        Invoke("change5", t3);
    }
    private void change5() {
        // The controller is swapped before the "phone" trigger is set, so the trigger goes to the
        // new controller.
        player.susan.a.runtimeAnimatorController = anim_part2;
        lens.enabled = true;
        left_80.enabled = false;
       
        visor5.SetActive(false);
        Destroy(visor5);
        visor3.SetActive(true);
        left_vintage.enabled = false;
        player.susan.a.SetTrigger("phone");
        // Restores the mask saved in Start to the main, left and right cameras.
        Camera.main.cullingMask = old;
        left.cullingMask = old;
        right.cullingMask = old;
        for (int i = 0; i < volumenOff.childCount; i++)
        {
            volumenOff.GetChild(i).GetComponent<AudioSource>().enabled = true;
        }
        player.cameraPlayer.audioFoot.enabled = true;
        player.cameraPlayer.jointforward.enabled = true;
        estatica.Play();
        // The camera player's next dialogue clip starts 0.4 seconds after the static begins.
        player.cameraPlayer.audioSource.clip = lm.next();
        player.cameraPlayer.audioSource.PlayDelayed(0.4f);
        left_vhs2.enabled = true;
        Destroy(visor1);
        Destroy(visor2);
        Destroy(visor6);
        Destroy(visor4);
        Destroy(visor5);
        Invoke("change6", t5);
    }
    private void change6() {
        left_vhs2.enabled = false;
        reticle_g.enabled = true;
        estatica.Stop();
        // LoadPart disables this part and enables part 2, so this component must share its
        // GameObject with GameScene1.
        GetComponent<GameScene1>().LoadPart(2);
    }
}
