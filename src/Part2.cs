/*
 * Drives part 2. Susan is on the phone, greets the player after hello_t seconds and replays her
 * SALSA lip-sync every t_loop seconds until reticle stops it. She then walks to end1 and talks,
 * and the camera player answers in Idle. Next she walks to end2, where an EndState on "Back180 0"
 * leads to endState and part 3. The id_n given to each walker, 1 or 2, is the case number
 * endWalkToPoint switches on.
 */
using UnityEngine;
using CrazyMinnow.SALSA;
public class Part2 : Part {

    public Player player;
    public RuntimeAnimatorController sussan_part2;
    public Transform end1;
    public Transform end2;
    public Transform smartphone;
    public Transform rot_phone;
    public float hello_t =13f;

    public float t_loop = 1f;
   
    private void Start()
    {
        player.susan.a.runtimeAnimatorController = sussan_part2;
        Invoke("hello", hello_t);
        player.susan.part = this;
        player.susan.a.SetTrigger("phone");
        player.cameraPlayer.audioSource.clip = lm.next();
        player.cameraPlayer.audioSource.Play();
    }

    private void hello() {
        player.susan.a.SetTrigger("hellodan");
        smartphone.localPosition = rot_phone.localPosition;
        smartphone.localRotation = rot_phone.localRotation;
        player.susan.PlaySalsa(lm.next());
        player.susan.eventSusan.SetActive(true);
        player.susan.transform.LookAt(player.cameraPlayer.transform.position);
        player.susan.ActiveHead();
        Invoke("salsaPlay",t_loop);
    }

    private void salsaPlay() {
        player.susan.salsa.Play();
        // salsaPlay reschedules itself, so this loop runs until the CancelInvoke in reticle.
        Invoke("salsaPlay", t_loop);
    }
    
    public override void reticle() {     
        player.susan.salsa.Stop();
        // CancelInvoke drops every pending Invoke on this component, including a hello that has
        // not fired yet and the salsaPlay loop.
        CancelInvoke();
        player.susan.a.SetTrigger("Walk");
        var walk=player.susan.walkGiroTo;
        walk.name_state = "Walk";
        walk.end_state = "talkdan";
        walk.end = end1;
        walk.part = this;
        walk.id_n = 1;
        walk.enabled = true;
    }
    public override void endWalkToPoint(ushort n) {
        switch (n) {
            case 1:
                AudioClip a=lm.next();
                player.susan.PlaySalsa(a);
                // Idle is timed to the clip's length so it follows as soon as this line ends.
                Invoke("Idle", a.length);
                player.susan.a.SetTrigger("talkdan");
                break;
            case 2:
                EndState b = player.susan.endState;
                b.name_state = "Back180 0";
                b.part = this;
                b.n_time = 0.9f;
                b.enabled = true;
                break;

        }
    }

    public override void endState(ushort n){
        // Any endState call, whatever n is, moves on to part 3.
        gameObject.GetComponent<GameScene1>().LoadPart(3);

    }
    public void Idle() {
        player.cameraPlayer.audioSource.clip = lm.next();
        player.cameraPlayer.audioSource.Play();
        player.cameraPlayer.Ok();
        player.susan.NotHead();
        player.susan.a.SetTrigger("endtalk");
        player.cameraPlayer.a.SetTrigger("ok");

        var walk = player.susan.walkGiroTo;
        walk.name_state = "Walk 0";
        walk.end_state = "endwalk";
        walk.end = end2;
        walk.part = this;
        walk.id_n = 2;
        walk.dist = 0.4f;
        walk.enabled = true;
    }
}
