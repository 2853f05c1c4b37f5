/*
 * Runs the scripted third part as a chain of steps. Each step is scheduled by Invoke, by an iTween
 * completion callback, or by a trigger component whose part field points back to this object.
 * Start finds the scene objects and wires those components. The steps then cover the drop into the
 * hole, a dialog, the car run that ends in game over or a bounce, the collapse and fall into the
 * tunnel, the portal, and a fade that quits the application. Dialog steps wait for clip.length, so
 * each line starts when the previous clip ends. Many steps address objects by child index under
 * events, events4 and scene3, so reordering those hierarchies breaks the chain.
 */
using UnityEngine;

public class Part3s2 : Part {
    public AudioClip visor;

    public Transform events;
    public Transform events4;

    public Player player;

    public Susan susan;
    public RuntimeAnimatorController sussan_part2;
    public RuntimeAnimatorController sussan_part3;
    public Camera_player cameraPlayer;

    public GameObject scene_02;

    public AudioSource effect_throw;
    public AudioSource effect_drop;

    public GameObject l;
    public LensFlare lensFlare;
    public CameraFilterPack_Real_VHS vhsL;
    public Transform hole;

    public Car car;

    public GameOver game_object;

    /// <summary>
    /// successcar is the only method that sets success, and endcar uses it to choose between game
    /// over and the bounce sequence.
    /// </summary>
    public bool success;
    public bool success_tunnel;
    public GameObject scene3;

    public Portal portal;
    public float time_gravity1;
    public float time_gravity2;
    public Transform phone;
    public Camera left;
    public Camera right;

    void Start(){
        // susan stays hidden until end_scene2 places and activates her.
        susan.gameObject.SetActive(false);

        player.main.clip=visor;
        player.main.Play();

        // Finding these by name overwrites any inspector values. events4 stays inactive until
        // destroy_tunnel, and restart_game uses that to tell which stage to replay.
        events =GameObject.Find("EventsPart3").transform;
        events4 =GameObject.Find("EventsPart4").transform;

        events4.gameObject.SetActive(false);

        events.transform.GetChild(1).GetComponent<ChangeSounds>().audios[1]=player.main;

        // load comes from the base Part. When it is set, the camera and the player start at the
        // first two children of events child 0, and susan gets the part two controller.
        if(load){

            Transform init_position=events.GetChild(0).GetChild(0);
            Transform init_position_player=events.GetChild(0).GetChild(1);

            cameraPlayer.transform.position=init_position.position;
            player.cardboardMain.position=init_position_player.position;

            susan.a.runtimeAnimatorController=sussan_part2;
            
        }

        events.GetChild(1).gameObject.SetActive(true);

        EventsDrop evt_drop=events.GetChild(3).GetChild(0).GetComponent<EventsDrop>();
        scene_02=GameObject.Find("scene_02");
       
        evt_drop.part=this;
        evt_drop.transform.parent.gameObject.SetActive(true);

        // cardboardMain needs at least three AudioSources: index 2 is the throw sound and index 0
        // the landing sound.
        AudioSource[] aux=player.cardboardMain.GetComponents<AudioSource>();
        effect_throw=aux[2];
        effect_drop=aux[0];

        l=GameObject.Find("_Directional light");
        lensFlare=l.GetComponent<LensFlare>();
        lensFlare.enabled=false;

        hole=GameObject.Find("Hole").transform;

        car=GameObject.Find("golf_roto").GetComponent<Car>();
        car.part=this;

        game_object.part=this;

        scene3=GameObject.Find("scene_03(Clone)");

        // An object named scene_03(Clone) must already exist here, since its children are read
        // right away.
        player.fblack.l=scene3.transform.GetChild(3).GetChild(1);
        player.fblack.Load();

        phone.gameObject.SetActive(false);
        Destroy(phone.gameObject);

        // Only the first three children of scene3 are switched on here; children 3 and 4 wait for
        // begin_black.
        for(int i=0;i<3;i++){
            scene3.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Starts the throw into the hole. The joints on the camera and player are released, and the
    /// player follows a path built from the children of events child 2.
    /// </summary>
    public void begin_drop(){

        cameraPlayer.jointforward.enabled=false;
        player.joint.enabled=false;

        PointToPoint aux=player.pointTo;

        Transform pos_init=events.GetChild(2);
        aux.waypointArray=new Transform[pos_init.childCount];
        for(int i=0;i<pos_init.childCount;i++){
            aux.waypointArray[i]=pos_init.GetChild(i);
        }

        player.boxMain.enabled=true;
        aux.waypointArray[0] = pos_init.GetChild(0);
        // Moving the first waypoint onto the player makes the 7 s path start where the player
        // stands, so there is no jump. This moves that marker in the scene.
        aux.waypointArray[0].position=player.cardboardMain.position;

        scene3.transform.GetChild(0).GetComponent<EventsCollider>().part=this;

        DesactiveCollider desactive_collider=events.GetChild(4).GetComponent<DesactiveCollider>();
        desactive_collider.part=this;
        desactive_collider.gameObject.SetActive(true);

        iTween.MoveTo(player.cardboardMain.gameObject,iTween.Hash("path",aux.waypointArray,"time",7f,"easetype",iTween.EaseType.easeOutCirc));
        // When the 1.5 s tumble completes, onbegindrop adds a 3 s spin of 360 degrees around y.
        iTween.RotateAdd(player.cardboardMain.gameObject,iTween.Hash("y",180f,"z",90f,"x",90f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncomplete","onbegindrop","oncompletetarget",this.gameObject));

        effect_throw.enabled=true;
        effect_throw.enabled=true;

        effect_throw.Play();
        // drop runs once the throw clip has played through, then stops and disables that source.
        Invoke("drop",effect_throw.clip.length);

        player.main.Stop();

        Invoke("scene3active",0.1f);

    }

    public void onbegindrop(){
        iTween.RotateAdd(player.cardboardMain.gameObject,iTween.Hash("y",360f,"time",3.0f,"easetype",iTween.EaseType.linear));
    }

    public void scene3active(){
        scene3.SetActive(true);
    }

    /// <summary>
    /// DesactiveCollider calls this during the fall. It removes scene_02 and stages susan at events
    /// child 0 child 2 with root motion, ActiveFinalik and ActiveSalsa. It also moves the camera to
    /// child 3 and triggers its lookfall animation.
    /// </summary>
    public void end_scene2(){

        scene_02.SetActive(false);
        Destroy(scene_02);

        Transform init_position=events.GetChild(0);
        Transform pos=init_position.GetChild(2);
        Transform pos1=init_position.GetChild(3);

        susan.transform.position=pos.position;
        susan.transform.rotation=pos.rotation;
        susan.a.runtimeAnimatorController=sussan_part2;

        susan.a.applyRootMotion=true;
        susan.ActiveFinalik();
        susan.ActiveSalsa();

        susan.micro.SetActive(false);

        Destroy(susan.micro);

        susan.a.SetTrigger("begindown");

        susan.gameObject.SetActive(true);

        cameraPlayer.transform.position=pos1.position;

        player.main.Stop();

        cameraPlayer.a.SetTrigger("lookfall");

        Destroy(hole.GetChild(0).gameObject);

    }

    public void drop(){
        effect_throw.Stop();
        effect_throw.enabled=false;
    }

    /// <summary>
    /// Handles the landing. It pauses the fall tweens on the player, adds a 0.3 bounce, and turns
    /// on the VHS filter and the landing sound for 0.2 s until end_effectdrop.
    /// </summary>
    public void end_drop(){

        iTween.Pause(player.cardboardMain.gameObject);

        iTween.MoveBy(player.cardboardMain.gameObject,iTween.Hash("y",0.3f,"easeType",iTween.EaseType.easeOutBounce));
        effect_drop.enabled=true;
        effect_drop.Play();

        vhsL.enabled=true;

        Invoke("end_effectdrop",0.2f);

        susan.ActiveHead(Camera.main.transform);

        player.boxMain.enabled=false;
        events.GetChild(4).gameObject.SetActive(false);

    }

    public void end_effectdrop(){

        // Setting lm.index to 47 before the first lm.next() starts the dialog at the same point
        // every time. restart_game reenters here while events4 is inactive, so a restart replays
        // the dialog from this point.
        lm.index=47;

        vhsL.enabled=false;
        effect_drop.Stop();
        effect_drop.enabled=false;

        events.GetChild(1).GetComponent<ChangeSounds>().enabled=false;

        AudioClip clip1=lm.next();
        susan.PlaySalsa(clip1);
        // Each enddrop step waits for its clip length, so susan and the camera speaker take turns
        // without overlapping.
        Invoke("enddrop1",clip1.length);
    }

    public void enddrop1(){

        susan.NotHead();

        susan.a.SetTrigger("lookaround");

        cameraPlayer.ActiveSalsa();

        AudioClip clip1=lm.next();
        cameraPlayer.PlaySalsa(clip1);

        Invoke("enddrop2",clip1.length);

    }

    public void enddrop2(){

        AudioClip clip1=lm.next();
        susan.PlaySalsa(clip1);
        Invoke("enddrop3",clip1.length);
    }

    public void enddrop3(){

        AudioClip clip1=lm.next();
        cameraPlayer.PlaySalsa(clip1);
        Invoke("enddrop4",clip1.length);
    }

    public void enddrop4(){

        AudioClip clip1=lm.next();
        susan.PlaySalsa(clip1);
        Invoke("enddrop5",clip1.length);
    }

    public void enddrop5(){

        AudioClip clip1=lm.next();

        // susan's head turns toward events child 10 while the camera speaker talks.
        susan.ActiveHead(events.GetChild(10));

        cameraPlayer.PlaySalsa(clip1);
        Invoke("enddrop6",clip1.length);
    }

    public void enddrop6(){

        AudioClip clip1=lm.next();
        susan.PlaySalsa(clip1);
        Invoke("enddrop7",clip1.length);
    }

    /// <summary>
    /// Arms the EventsHear5 trigger under events child 11 and starts the car at once, without
    /// waiting for the last clip. successcar or gameover set velocity_aux back from 2 to 1.
    /// </summary>
    public void enddrop7(){

        EventsHear5 evt=events.GetChild(11).GetComponent<EventsHear5>();
        evt.part=this;

        player.reticle.velocity_aux=2;

        evt.gameObject.SetActive(true);

        AudioClip clip1=lm.next();
        cameraPlayer.PlaySalsa(clip1);

        beging_car();
    }

    public void beging_car(){

        events.GetChild(1).GetComponent<ChangeSounds>().enabled=false;

        events.GetChild(12).gameObject.SetActive(true);

        car.Begin();

        susan.NotHead();
        susan.a.SetTrigger("scare");

    }

    public void update_car(int index){
    }

    /// <summary>
    /// Car calls this when it reaches Plane3. If successcar has not run, susan plays her death, the
    /// hearing trigger is switched off, and gameover runs after the secondary dialog clip.
    /// Otherwise effect_bounce throws the player clear.
    /// </summary>
    public void endcar(){

        if(!success){
        
            susan.a.SetTrigger("die");

            events.GetChild(11).gameObject.SetActive(false);

            AudioClip clip=lm.GetEffect(1);
            susan.PlaySalsa(clip);

            AudioClip clip2=lm.GetDialogsSecun(4);
            cameraPlayer.PlaySalsa(clip2);
            Invoke("gameover",clip2.length);
            
        }else{

            effect_bounce();
        }
    }

    /// <summary>
    /// Loads the game over screen, resets susan to her staging point and returns the car to its
    /// start pose.
    /// </summary>
    public void gameover(){
        game_object.Load();

        Transform init_position=events.GetChild(0);
        Transform pos=init_position.GetChild(2);

        susan.ActiveHead();

        susan.transform.position=pos.position;
        susan.transform.rotation=pos.rotation;

        susan.a.SetTrigger("restart");

        player.reticle.velocity_aux=1;

        car.Restart();
    }

    /// <summary>
    /// Setting success before the car arrives makes endcar take the bounce branch. susan rolls,
    /// then walks with walkGiroTo to events child 15 using the run and coungh states.
    /// </summary>
    public void successcar(Transform t){

        player.reticle.velocity_aux=1;
        success=true;

        susan.a.SetTrigger("roll");
        WalkGiroTo walk=susan.walkGiroTo;

        walk.end=events.GetChild(15);
        walk.name_state="run";
        walk.end_state="coungh";
        walk.turnRate=300;
        walk.dist=1;
        walk.enabled=true;

    }

    /// <summary>
    /// destroy_tunnel activates events4. Before the collapse, a restart replays from
    /// end_effectdrop; after it, the tunnel run restarts.
    /// </summary>
    public override void restart_game(){
        if(!events4.gameObject.activeSelf){
            end_effectdrop();
        }else{
            restart_tunnel();
        }
    }
   
    /// <summary>
    /// Uses the same path setup as begin_drop, but with the children of events child 16 over 3 s,
    /// and starts the rock change in scene3.
    /// </summary>
    public void effect_bounce(){

        player.boxMain.enabled=true;
        Transform pos_init=events.GetChild(16);
        PointToPoint aux=player.pointTo;
        aux.waypointArray=new Transform[pos_init.childCount];
        for(int i=0;i<pos_init.childCount;i++){
            aux.waypointArray[i]=pos_init.GetChild(i);
        }

        player.boxMain.enabled=true;
        aux.waypointArray[0] = pos_init.GetChild(0);
        aux.waypointArray[0].position=player.cardboardMain.position;

        // After 0.5 s, sizebox raises the player box by 0.5 in y. end_drop2 sets y back to an
        // absolute 0.26, so repeated bounces do not make the box grow.
        Invoke("sizebox",0.5f);
        iTween.MoveTo(player.cardboardMain.gameObject,iTween.Hash("path",aux.waypointArray,"time",3f,"easetype",iTween.EaseType.easeOutCirc));
        iTween.RotateAdd(player.cardboardMain.gameObject,iTween.Hash("x",335f,"y",285f,"time",1.5f,"easetype",iTween.EaseType.linear));

        scene3.transform.GetChild(1).GetChild(3).GetComponent<SceneRock>().changed();
    }

    public void sizebox(){

        Vector3 size=player.boxMain.size;
        size.y+=0.5f;

        player.boxMain.size=size;

    }

    /// <summary>
    /// Handles the landing after the bounce. After 0.2 s, end_effectdrop2 clears the effects and
    /// sends the car on its final run to pointEnd, and the end of that run calls endcar2.
    /// </summary>
    public void end_drop2(){

        iTween.Pause(player.cardboardMain.gameObject);

        iTween.MoveBy(player.cardboardMain.gameObject,iTween.Hash("y",0.3f,"easeType",iTween.EaseType.easeOutBounce));
        effect_drop.enabled=true;
        effect_drop.Play();

        vhsL.enabled=true;

        player.boxMain.enabled=false;

        Vector3 size=player.boxMain.size;
        size.y=0.26f;
        player.boxMain.size=size;


        Invoke("end_effectdrop2",0.2f);


    }

    public void endcar2(){

        susan.a.SetTrigger("look2");

        AudioClip clip1=lm.next();
        susan.PlaySalsa(clip1);

        Invoke("BeginDestroyGround",clip1.length);
    }

    public void end_effectdrop2(){

        vhsL.enabled=false;
        effect_drop.Stop();
        effect_drop.enabled=false;

        car.BeginEnd2();

    }

    public void BeginDestroyGround(){

        // X and Z rotation stay frozen, so she can't tip over.
        susan.rigi.constraints=RigidbodyConstraints.FreezeRotationX;
        susan.rigi.constraints|=RigidbodyConstraints.FreezeRotationZ;

        susan.a.SetTrigger("ready");

        // This 0.1 up-and-down ping-pong every 0.1 s shakes the player. It has no loop count, so
        // it runs until a later stop or pause on the player.
        iTween.MoveBy(player.cardboardMain.gameObject,iTween.Hash("y",0.1f,"easeType",iTween.EaseType.linear,"loopType","pingPong","time",0.1f));

        Transform t=scene3.transform.GetChild(1).GetChild(3);
        t.GetComponent<AudioSource>().Play();

        AudioClip clip1=lm.next();

        susan.PlaySalsa(clip1);
        Invoke("destroy_tunnel",clip1.length);
    }

    /// <summary>
    /// Activating events4 here also switches restart_game to the tunnel branch. active_tunels
    /// follows in 0.1 s and fall_destroy in 1 s.
    /// </summary>
    public void destroy_tunnel(){

        events4.gameObject.SetActive(true);

        Transform t=scene3.transform.GetChild(1).GetChild(3);
        t.GetComponent<Animator>().SetTrigger("destroy");

        Invoke("fall_destroy",1);
        Invoke("active_tunels",0.1f);
    }

    public void active_tunels(){

        events4.GetChild(10).GetComponent<UtilsActive>().execute();

        Transform aux=scene3.transform.GetChild(1).GetChild(3);
        // Needs at least six children under scene3 child 1 child 3. Children that are already
        // active are left as they are.
        for(int i=0;i<6;i++){
            GameObject child=aux.GetChild(i).gameObject;
            if(!child.activeSelf){
                child.SetActive(true);
            }
        }
    }

    public void fall_destroy(){

        susan.audioSource.clip=lm.GetEffect(3);
        susan.audioSource.Play();

        susan.a.SetTrigger("fall");

        Invoke("endfallsu",3);
    }

    /// <summary>
    /// Hands control to FallTunnel. The player's ft gets this part and events4, susan and the
    /// camera speaker are hidden, and the reticle speed is set to 4 for the run.
    /// </summary>
    public void endfallsu(){

        FallTunnel ft=player.ft;
        ft.part=this;

        ft.Load(events4,player);

        scene3.transform.GetChild(0).gameObject.SetActive(false);

        player.boxMain.enabled=true;

        susan.gameObject.SetActive(false);
        cameraPlayer.gameObject.SetActive(false);

        events4.GetChild(7).gameObject.SetActive(true);

        player.reticle.velocity_aux=4;
        ft.run();
    }

    /// <summary>
    /// Both tunnel choices hide events4 children 5, 6 and 8 and show child 9. The left choice also
    /// brings susan back at events4 child 0 with the part three controller, and after 0.1 s it sets
    /// up the portal area.
    /// </summary>
    public void left_tunnel(){

        events4.GetChild(6).gameObject.SetActive(false);
        events4.GetChild(5).gameObject.SetActive(false);
        events4.GetChild(8).gameObject.SetActive(false);

        events4.GetChild(9).gameObject.SetActive(true);

        player.reticle.velocity_aux=1;

        scene3.transform.GetChild(2).gameObject.SetActive(false);

        Transform init_position=events4.GetChild(0);

        susan.transform.position=init_position.position;
        susan.transform.rotation=init_position.rotation;

        susan.a.runtimeAnimatorController=sussan_part3;
        susan.gameObject.SetActive(true);

        player.ft.left();

        Invoke("active_tunels2",0.1f);
  
    }

    public void active_tunels2(){

        Transform aux=scene3.transform.GetChild(1);

        aux.GetChild(0).gameObject.SetActive(true);
        aux.GetChild(1).gameObject.SetActive(true);
        aux.GetChild(2).gameObject.SetActive(false);
        // scene3 child 1 child 3 must have at least 312 children for this index.
        aux.GetChild(3).GetChild(311).gameObject.SetActive(false);

        EventsCollider2 evt2=aux.GetChild(4).GetComponent<EventsCollider2>();
        evt2.part=this;
        evt2.gameObject.SetActive(true);

        portal=aux.GetChild(0).GetComponent<Portal>();
        portal.part=this;

        // Both the portal and its evt_portal point back here, so their callbacks reach this part.
        portal.evt_portal.part=this;

        events4.GetChild(11).GetComponent<UtilsActive>().execute();
    
    }

    public void right_tunnel(){

        events4.GetChild(6).gameObject.SetActive(false);
        events4.GetChild(5).gameObject.SetActive(false);
        events4.GetChild(8).gameObject.SetActive(false);

        events4.GetChild(9).gameObject.SetActive(true);

        player.reticle.velocity_aux=1;

        player.ft.right();
    }

    /// <summary>
    /// iTween.Stop() with no target stops every tween in the scene, including the shake from
    /// BeginDestroyGround. Then the game over screen loads and the player returns to ft.posInit.
    /// </summary>
    public void go_tunnel(){

        iTween.Stop();

        game_object.Load();

        events4.GetChild(7).gameObject.SetActive(false);
        events4.GetChild(9).gameObject.SetActive(false);

        player.cardboardMain.position=player.ft.posInit;
    }

    /// <summary>
    /// Reactivates events4 children 5, 6 and 7, which go_tunnel and the tunnel choices hid, and
    /// runs the tunnel again at reticle speed 4.
    /// </summary>
    public void restart_tunnel(){

        player.ft.Restart();

        player.ft.run();

        player.reticle.velocity_aux=4;

        events4.GetChild(7).gameObject.SetActive(true);
        events4.GetChild(6).gameObject.SetActive(true);
        events4.GetChild(5).gameObject.SetActive(true);
    
    }

    /// <summary>
    /// Swaps events4 child 7 for child 8 and arms the two EventsTunnel triggers at children 5 and 6
    /// with this part.
    /// </summary>
    public void mov_slow(){

        events4.GetChild(7).gameObject.SetActive(false);
        events4.GetChild(8).gameObject.SetActive(true);

        GameObject t1=events4.GetChild(6).gameObject;

        EventsTunnel t11=t1.GetComponent<EventsTunnel>();
        t11.part=this;
        t1.SetActive(true);

        GameObject t2=events4.GetChild(5).gameObject;

        EventsTunnel t22=t2.GetComponent<EventsTunnel>();
        t22.part=this;
        t2.SetActive(true);
    
    }

    public void end_slow(){

        player.ft.paraslow.gameObject.SetActive(false);

        events4.GetChild(8).gameObject.SetActive(false);

        // When success_tunnel is false, the right branch is taken.
        if(!success_tunnel){
            right_tunnel();
        }

        events4.GetChild(9).gameObject.SetActive(true);
        
    }

    public void end_tunnel(){
    }

    public void touch_col(){
        effect_drop.enabled=true;
        effect_drop.Play();

        vhsL.enabled=true;
    }

    /// <summary>
    /// EventsCollider2 calls this when the player reaches it while susan is active. It pauses the
    /// player's tweens with a 0.3 bounce and shows events4 child 13. portal_talk1 starts half a
    /// second after susan's clip ends.
    /// </summary>
    public void begin_portal(){

        iTween.Pause(player.cardboardMain.gameObject);

        iTween.MoveBy(player.cardboardMain.gameObject,iTween.Hash("y",0.3f,"easeType",iTween.EaseType.easeOutBounce));
        effect_drop.enabled=true;
        effect_drop.Play();

        vhsL.enabled=false;

        player.main.Stop();

        player.boxMain.enabled=false;

        events4.GetChild(13).gameObject.SetActive(true);

        AudioClip clip1=lm.next();
        susan.PlaySalsa(clip1);
        Invoke("portal_talk1",clip1.length+0.5f);

        susan.ActiveHead(Camera.main.transform);
        
    }

    public void portal_talk1(){

        AudioClip clip1=lm.next();
        susan.PlaySalsa(clip1);

        Invoke("portal_talk2",clip1.length);
    }

    public void portal_talk2(){

        portal.Begin();

        // portal_talk3 runs a fixed 2 s after portal.Begin, not after a clip.
        Invoke("portal_talk3",2);
    
    }

    public void portal_talk3(){

        susan.PlaySalsa(lm.next());
        susan.ActiveHead(portal.p);
    }

    /// <summary>
    /// Lifts susan by 0.5 in y, and onsusan then stops her tween and enables her fb. One second
    /// later, begin_gravity1 does the same for the player with a 1.0 lift and onplayer.
    /// </summary>
    public void begin_gravity(){

        susan.a.SetTrigger("begin");
        susan.a.applyRootMotion=false;

        susan.NotHead();

        iTween.MoveTo(susan.gameObject,iTween.Hash("y",susan.transform.position.y+0.5f,"easetype",iTween.EaseType.linear,"oncomplete","onsusan","oncompletetarget",this.gameObject));

        Invoke("begin_gravity1",1.0f);

    }

    public void onsusan(){
        iTween.Stop(susan.gameObject);
        susan.fb.enabled=true;
    }

    public void onplayer(){
        iTween.Stop(player.cardboardMain.gameObject);
        player.fb.enabled=true;
    }

    public void begin_gravity1(){

        iTween.MoveTo(player.cardboardMain.gameObject,iTween.Hash("y",player.cardboardMain.position.y+1.0f,"easetype",iTween.EaseType.linear,"oncomplete","onplayer","oncompletetarget",this.gameObject));

        AudioClip clip=lm.next();
        susan.PlaySalsa(clip);
        // begin_gravity2 waits for the clip plus 2 s. It then turns off susan's fb and moves her
        // to half a unit below portal.p over time_gravity1.
        Invoke("begin_gravity2",clip.length+2);

    }

    public void begin_gravity2(){

        susan.fb.enabled=false;

        susan.PlaySalsa(lm.GetEffect(3));
        iTween.Stop(susan.gameObject);
        iTween.MoveTo(susan.gameObject,iTween.Hash("position",portal.p.position-Vector3.up*0.5f,"time",time_gravity1,"easetype",iTween.EaseType.linear));
    }

    /// <summary>
    /// finish_game2 runs 4 s after this in all: 3 s here plus the 1 s delay in finish_game1.
    /// </summary>
    public void bye_susan(){

        susan.gameObject.SetActive(false);
        portal.PlayEffect1();

        Invoke("finish_game1",3);
    }

    public void finish_game1(){
        Invoke("finish_game2",1.0f);
    }

    public void finish_game2(){

        // Once fb is released, this pulls the player to portal.p over time_gravity2.
        iTween.MoveTo(player.cardboardMain.gameObject,iTween.Hash("position",portal.p.position,"easetype",iTween.EaseType.linear,"time",time_gravity2));

        events4.GetChild(15).gameObject.SetActive(true);

        player.fb.enabled=false;
        player.boxMain.enabled=true;
    }

    public void begin_black(){

        events4.GetChild(13).gameObject.SetActive(false);
        portal.sound2.Stop();
        portal.effect1.SetActive(false);

        player.boxMain.enabled=false;

        // Only the UI layer stays in the three camera masks. With UI at its built-in index 5 the
        // mask is 1<<5 = 32, so every other layer stops drawing.
        Camera.main.cullingMask=1<<LayerMask.NameToLayer("UI");
        left.cullingMask=1<<LayerMask.NameToLayer("UI");
        right.cullingMask=1<<LayerMask.NameToLayer("UI");

        player.fblack.effect.SetActive(true);

        
        scene3.transform.GetChild(3).gameObject.SetActive(true);
        scene3.transform.GetChild(4).gameObject.SetActive(true);

        player.fblack.begin();

        RenderSettings.ambientMode=UnityEngine.Rendering.AmbientMode.Flat;
        RenderSettings.ambientLight=Color.white;
        RenderSettings.ambientIntensity=1.6f;
    }

    public void end_game2(){
        scene3.transform.GetChild(3).gameObject.SetActive(false);

        Invoke("end_game3",1.0f);

    }

    /// <summary>
    /// Shows the end screen, sets the three camera masks to UI only again, and calls end_game4 3 s
    /// later, which quits the application. Application.Quit has no effect in the editor.
    /// </summary>
    public void end_game3(){

        player.theend.SetActive(true);

        Camera.main.cullingMask=1<<LayerMask.NameToLayer("UI");
        left.cullingMask=1<<LayerMask.NameToLayer("UI");
        right.cullingMask=1<<LayerMask.NameToLayer("UI");

        events4.GetChild(13).gameObject.SetActive(false);

        Invoke("end_game4",3);
    }

    public void end_game4(){
        Application.Quit();
    }
}
