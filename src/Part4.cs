/*
 * Drives part 4 as a chain of walks and timed dialogue. Start sends Susan to the first event
 * point, and her arrival (case 1) starts a line repeated every 10 seconds until move_dan. move_dan
 * walks the camera player to her, and his arrival (case 2) starts end_talk1 to end_talk4, ending
 * with Susan running and police.run. viewcar and endpolice begin the later stages, and endpolice
 * ends with a loading panel and "scene_02". Points are children of events by index, so it needs at
 * least 11 children.
 */
using UnityEngine;

public class Part4 : Part {
    public RuntimeAnimatorController susan_part4;
    public RuntimeAnimatorController dan_part4;
    public Player player;
    public GameObject events;
    public bool finish_dan;
    public GameObject events1;
    public GameObject events2;
    public GameObject part2;

    public Part1s2 part;
    public Police police;
    private Vector3 aux1;
    private Transform aux2;
    public CardboardBox ca_box;
    public GameObject[] desactives;
    public CameraFilterPack_Real_VHS vhsL;
    public Camera camL;
    public Camera camR;
    public Transform smartphone;
    public Transform rot_phone;
    public GameObject[] desactiveBegin;
    public GameObject[] desactive;
    public Renderer[] notshadow;
    // Use this for initialization

    

    void Start () {
        events.SetActive(true);
        player.susan.a.runtimeAnimatorController = susan_part4;
        // A kinematic rigidbody is not moved by physics forces or collisions while she walks.
        player.susan.rigi.isKinematic = true;
        var w = player.susan.walkGiroTo;
        w.end = events.transform.GetChild(0);
        w.name_state = "Walk 1";
        w.end_state = "endwalk";
        w.turnRate = 200;
        w.enabled = true;
        w.part = this;
        w.dist = 0.8f;
        // id_n 1 sends her arrival to case 1 of endWalkToPoint, that is finish_susan.
        w.id_n = 1;
        smartphone.localPosition = rot_phone.localPosition;
        smartphone.localRotation = rot_phone.localRotation;
        for (int i = 0; i < desactiveBegin.Length; i++)
        {
            GameObject d = desactiveBegin[i];
            // Null entries are skipped; each other object is hidden at once and destroyed at the
            // end of the frame.
            if (d != null)
            {
                d.SetActive(false);
                Destroy(d);
            }
        }
    }

    public override void endWalkToPoint(ushort n) {
        switch (n) {
            case 1:
                finish_susan();
                break;
            case 2:
                finish_walk();
                break;
            case 3:
                // Case 3 comes from the camera player's walk set up in endpolice_talk4; on arrival
                // he turns to face the main camera.
                player.cameraPlayer.transform.LookAt(Camera.main.transform.position);
                break;

        }
    }

    public void finish_susan() {
        player.susan.PlaySalsa(lm.next());
        events1.SetActive(true);
        events2.SetActive(true);
        var l = player.susan.lookAt;
        l.target = player.cameraPlayer.transform;
        l.begin_state = "90 0";
        l.normalTime = 0.8f;
        l.enabled = true;
        // Repeat reschedules itself every 10 seconds and checks finish_dan, so the flag and the
        // CancelInvoke in move_dan together end the loop.
        Invoke("Repeat", 10f);
    }

    public void Repeat() {
        if (!finish_dan){ 
            player.susan.salsa.Play();
        Invoke("Repeat", 10f);
         player.susan.a.SetTrigger("remember");
        }
    }

    public void move_dan() {
        finish_dan = true;
        CancelInvoke();
        // For the walk, the camera player's motion moves to root motion and the head joint;
        // finish_walk undoes each of these settings.
        player.cameraPlayer.jointforward.enabled = false;
        player.cameraPlayer.a.applyRootMotion=true;
        player.joint.JointToHead();
        player.joint.enabled = true;
        player.cameraPlayer.ActiveRigi();
        // This line is taken from lm by index 4, not through next.
        player.cameraPlayer.audioSource.clip = lm.GetDialog(4);
        player.cameraPlayer.audioSource.Play();
        player.cameraPlayer.Ok();
        player.cameraPlayer.a.SetTrigger("walk");
        part2.SetActive(true);
        player.susan.ActiveHead();
       var w= player.cameraPlayer.walkGiroTo;
       
        w.end = events.transform.GetChild(3);
        player.cameraPlayer.transform.LookAt(w.end.position);
        w.name_state = "Walk";
        w.turnRate = 100;
        w.dist = 1;
        w.end_state = "idle1";
        w.enabled = true;
        w.part = this;
        // id_n 2 sends his arrival to finish_walk.
        w.id_n = 2;
    }

    public void down_cam() {
      
    }

    public void finish_walk() {
        // Reverses the settings made in move_dan now that his walk is over.
        this.player.susan.lookAt.enabled = false;
        this.player.cameraPlayer.DesactiveRigi();
        player.cameraPlayer.jointforward.enabled = true;
         this.player.cameraPlayer.a.applyRootMotion = false;
        this.player.joint.enabled = false;
        this.player.susan.a.SetTrigger("talk");
        AudioClip a = this.lm.next();
        this.player.susan.PlaySalsa(a);
        // Each talk step is invoked after the current clip's length, with extra gaps of 0.1 s and
        // 0.3 s later, so the speakers do not overlap.
        Invoke("end_talk1",a.length);
        // Objects in desactive are destroyed without being hidden first.
        for (int i = 0; i < desactive.Length; i++)
        {
            Destroy(desactive[i]);
        }

        // From here these renderers neither cast nor receive shadows.
        for (int i = 0; i < notshadow.Length; i++)
        {
            Renderer s = notshadow[i];
            s.receiveShadows = false;
            s.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        }

    }
    public void end_talk1() {
        player.susan.a.SetTrigger("stop_talk");
        police.StartCar();
        AudioClip a = lm.next();
        player.cameraPlayer.audioSource.clip = a;
        player.cameraPlayer.audioSource.Play();
        Invoke("end_talk2", a.length + 0.1f);
    }

    public void end_talk2() {
        // Susan's head is aimed at the sixth child of events while she speaks.
        player.susan.ActiveHead(events.transform.GetChild(5));
        AudioClip a = lm.next();
        player.susan.PlaySalsa(a);
        Invoke("end_talk3", a.length+0.3f);
    }

    public void end_talk3() {
        AudioClip a = lm.next();
        player.cameraPlayer.audioSource.clip = a;
        player.cameraPlayer.audioSource.Play();
        Invoke("end_talk4", a.length);
    }
    public void end_talk4() {
        var w=player.susan.walkGiroTo;
        w.end = events.transform.GetChild(6);
        w.name_state = "run";
        w.end_state = "stoprun";
        w.turnRate = 300;
        w.dist = 0.3f;
        w.enabled = true;
        // part is cleared, so unlike the other walks here this run carries no Part reference;
        // police.run starts at the same moment.
        w.part = null;
        police.run();
    }

    public void notviewplayer() {
        player.susan.transform.LookAt(player.cameraPlayer.transform);
        player.susan.lookAt.target = player.cameraPlayer.transform;
        player.susan.lookAt.enabled = true;
        player.cameraPlayer.transform.LookAt(player.susan.transform);

        // Unlike desactiveBegin in Start, entries here are not checked for null, so every slot
        // must hold an object.
        for (int i = 0; i < desactives.Length; i++)
        {
            GameObject d = desactives[i];
            d.SetActive(false);
            Destroy(d);
        }
    }

     public void viewcar(){
         player.susan.NotHead();
         player.susan.a.SetTrigger("run");
         player.susan.PlaySalsa(lm.next());
         // Both player and camera player get active rigidbodies for the run; endpolice_talk5
         // switches them off again with NotRigi and DesactiveRigi.
         player.activeRigi();
         ca_box.enabled = true;
         player.cameraPlayer.ActiveRigi();
         player.cameraPlayer.ActiveMesh();
         player.cameraPlayer.activeMesh = false;
         player.cameraPlayer.cube_camera.SetActive(false);
         player.cameraPlayer.a.applyRootMotion = true;
         // The animator is swapped to dan_part4 before the walk that uses the "idle" state is
         // enabled.
         player.cameraPlayer.changeAnimator(dan_part4);
         aux1 = events.transform.GetChild(7).position;
	     player.cameraPlayer.transform.LookAt(aux1);
        var w = player.cameraPlayer.walkGiroTo;
        w.end=events.transform.GetChild(7);
        w.name_state = "idle";
        w.turnRate = 100;
        w.dist = 1;
        w.end_state = "stoprun";
        w.enabled = true;
        // part and id_n are not set for this walk, so the walker keeps whatever values it already
        // holds from move_dan.
        aux2 = player.cameraPlayer.transform;
    }

    public void endpolice() {
        player.susan.a.SetTrigger("endpolice");
        player.cameraPlayer.a.SetTrigger("endpolice");
        AudioClip a = lm.next();
        player.susan.PlaySalsa(a);
        player.susan.a.SetTrigger("talk");
        Invoke("endpolice_talk1",a.length);
        // The camera player's SALSA is switched on for the exchange that follows and switched off
        // again in endpolice_talk5.
        player.cameraPlayer.ActiveSalsa();
    }
    /// <summary>
    /// The exchange alternates speakers: Susan in endpolice and endpolice_talk2, the camera player
    /// in talk1 and talk3, each step starting when the previous clip ends.
    /// </summary>
    public void endpolice_talk1(){
        player.susan.a.SetTrigger("stop_talk");
        AudioClip a = lm.next();
        player.cameraPlayer.PlaySalsa(a);
        player.cameraPlayer.a.SetTrigger("talk");
        Invoke("endpolice_talk2",a.length);
    }
    public void endpolice_talk2(){
        player.susan.a.SetTrigger("talk");
        player.cameraPlayer.a.SetTrigger("stoptalk");
        AudioClip a = lm.next();
        player.susan.PlaySalsa(a);
        Invoke("endpolice_talk3", a.length);
    }
    public void endpolice_talk3(){
        player.susan.a.SetTrigger("stop_talk");
        AudioClip a = lm.next();
        player.cameraPlayer.PlaySalsa(a);
        Invoke("endpolice_talk4", a.length);
    }

    public void endpolice_talk4() {
        player.susan.lookAt.enabled = false;
        player.susan.NotHead(); 
        player.susan.a.SetTrigger("endescene1");
        player.cameraPlayer.a.SetTrigger("endscene1");
        aux1 = events.transform.GetChild(10).position;
        aux2 = player.cameraPlayer.transform;
       var w= player.susan.walkTopath;
        // Susan follows a two-point path through children 8 and 9 while the camera player walks to
        // child 10 with id 3.
        w.points = new Transform[2];
        w.points[0] = events.transform.GetChild(8);
        w.points[1] = events.transform.GetChild(9);
        w.name_state = "Walk 0";
        w.part = this;
        w.enabled = true;
        var wc = player.cameraPlayer.walkGiroTo;
        wc.end = events.transform.GetChild(10);
        wc.name_state = "walk";
        wc.turnRate = 300;
        wc.dist = 1;
        wc.end_state = "stoprun";
        wc.enabled = true;
        wc.part = this;
        wc.id_n = 3;
        AudioClip a = lm.next();
        player.susan.PlaySalsa(a);
        // The length of this last line sets when the loading transition starts.
        Invoke("endpolice_talk5", a.length);
    }

    public override void endWalkPath(ushort n,int index,Transform p){
    }

    public void endpolice_talk5(){
        player.panelLoading.SetActive(true);
        // The current main culling mask is stored in part.layerMask before the cameras are
        // narrowed to UI only.
        part.layerMask = Camera.main.cullingMask;
        Camera.main.cullingMask= 1 << LayerMask.NameToLayer("UI");
        camL.cullingMask = 1 << LayerMask.NameToLayer("UI");
        camR.cullingMask = 1 << LayerMask.NameToLayer("UI");
        vhsL.enabled = true;
        // part's GameObject is activated before this one is deactivated.
        part.gameObject.SetActive(true);
        this.gameObject.SetActive(false);
        player.NotRigi();
        player.cameraPlayer.DesactiveRigi();
        player.cameraPlayer.DesactiveSalsa();
        player.cameraPlayer.activeMesh = true;
        player.cameraPlayer.cube_camera.SetActive(true);
        // The scene load follows 0.2 seconds later, once the loading panel and VHS filter are
        // showing.
        Invoke("loadscenemanager",0.2f);
    }

    public void loadscenemanager() {
        player.reticle.gameObject.SetActive(false);
        // SceneManager.LoadScene completes at the next frame rather than at once, so the following
        // line still runs in the current scene.
        UnityEngine.SceneManagement.SceneManager.LoadScene("scene_02");
        vhsL.enabled = false;
    }


}
