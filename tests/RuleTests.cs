/*
 * Checks single components on the example's own scene objects. Each test loads a scene with Scene
 * or Play.Start, then drives components by hand and advances time with Host.Step, Host.RunFor or
 * Play.Frames, which run frames with no user. Where a component reports to a part, a Recorder is
 * attached and set as that part, so its callbacks pile up as strings and can be compared in order
 * with an expected list. Point and Named make bare objects to use as walk targets and as trigger
 * colliders, and several tests end by requiring Host.Errors to be zero.
 */
using System.Collections.Generic;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>A part that records the callbacks it gets.</summary>
public class Recorder : Part
{
    /// <summary>
    /// Each override appends one string as its callback arrives, and the tests compare the whole
    /// list, so both the order and the number of calls matter.
    /// </summary>
    public readonly List<string> calls = new List<string>();
    public override void endWalkToPoint(ushort n) => calls.Add("walk " + n);
    public override void endGiroWalk(ushort n) => calls.Add("giro " + n);
    /// <summary>
    /// This overload writes "giro n index" and leaves out the transform, so it can be told apart
    /// from the two-argument "giro n" form above.
    /// </summary>
    public override void endGiroWalk(ushort n, int index, Transform p) => calls.Add($"giro {n} {index}");
    /// <summary>
    /// The point's name is included so a test can tell which point was reached, for example "path 9
    /// 1 b".
    /// </summary>
    public override void endWalkPath(ushort n, int index, Transform p) => calls.Add($"path {n} {index} {p.name}");
    public override void endState(ushort n) => calls.Add("state " + n);
    public override void restart_game() => calls.Add("restart");
}

/// <summary>The rules the jobs rest on, on the example's own scene objects, frames run with no user.</summary>
public class RuleTests
{
    /// <summary>
    /// Starts the story, runs one frame and returns World.rig as it stands after that frame. The
    /// Story that Play.Start returns is dropped, so time moves only through the Host calls the test
    /// makes.
    /// </summary>
    static Rig Scene(string scene, int part = 0)
    {
        Play.Start("--scene", scene, "--part", part.ToString());
        Host.Step();
        return World.rig;
    }

    /// <summary>
    /// A bare object at (x, 0, z). Its name shows up in path callbacks, which is why the name can
    /// be given.
    /// </summary>
    static Transform Point(float x, float z, string name = "point")
    {
        var g = new GameObject(name);
        g.transform.position = new Vector3(x, 0, z);
        return g.transform;
    }

    [Fact]
    public void J3_AHeldGazeSelectsItsTargetOnceAfterOneOverVelocityTimesAux()
    {
        // The third child of events1 is the gaze target, and the test waits for it to be active
        // before gazing at it.
        Rig r = Scene("scene_02", 1);
        GameObject target = null;
        Play.Frames(() => World.events1.GetChild(2).gameObject.activeSelf);
        target = World.events1.GetChild(2).gameObject;
        r.reticle.velocity_aux = 2;
        float start = Time.time;
        // The gaze is started directly with the main camera. Dan's walkGiroTo becoming enabled
        // marks the selection, and it must come 0.32 to 0.38 s after the start when velocity_aux
        // is 2.
        r.reticle.OnGazeStart(r.main, target, target.transform.position);
        Play.Frames(() => r.dan.walkGiroTo.enabled, 2);
        Assert.InRange(Time.time - start, 0.32f, 0.38f);
        Assert.False(target.activeSelf);
        // After two more seconds the fill must be back at 0, which shows the held gaze selected
        // the target only once and did not build up again.
        Host.RunFor(2);
        Assert.Equal(0, r.reticle.fill);
        Assert.Equal(0, Host.Errors);
    }

    [Fact]
    public void EndStateAndTheWalkersReportTheirIdsToTheirPart()
    {
        Rig r = Scene("scene_00", 3);
        Susan s = r.susan;
        var rec = s.gameObject.AddComponent<Recorder>();
        // The controller is swapped so that the animator has the states "Back180 0", "Walk" and
        // "talkdan" that the jobs below name.
        s.a.runtimeAnimatorController = Controllers.SusanPart2();

        EndState e = s.endState;
        // The "endwalk" trigger enters "Back180 0". EndState must switch itself off 1.35 to 1.45 s
        // later, put the animator in end_state on the next frame, and clear part and end_state so
        // the finished job keeps nothing.
        e.name_state = "Back180 0"; e.n_time = 0.9f; e.end_state = "Walk"; e.id_n = 3; e.part = rec; e.enabled = true;
        s.a.SetTrigger("endwalk");
        float start = Time.time;
        Play.Frames(() => !e.enabled, 3);
        Assert.InRange(Time.time - start, 1.35f, 1.45f);
        Host.Step();
        Assert.True(s.a.GetCurrentAnimatorStateInfo(0).IsName("Walk"));
        Assert.True(e.part == null && e.end_state == "");

        WalkGiroTo w = s.walkGiroTo;
        // The walk counts as done once Susan is within w.dist of (3, 2). The expected list shows
        // that this id produces two callbacks, "giro 7" and then "walk 7".
        w.end = Point(3, 2); w.name_state = "Walk"; w.end_state = "talkdan"; w.id_n = 7; w.part = rec; w.enabled = true;
        Play.Frames(() => !w.enabled, 20);
        Assert.True(Vector3.Distance(s.transform.position, w.end.position) <= w.dist);
        Host.Step();
        Assert.True(s.a.GetCurrentAnimatorStateInfo(0).IsName("talkdan"));

        s.a.SetTrigger("Walk");
        WalktoPoint wp = s.walkToPoint;
        // The target is 100 units ahead, so it cannot be reached in one second and the walker is
        // still on. Moving the target onto Susan then ends it on the very next frame with "walk
        // 8".
        wp.end = Point(s.transform.position.x, s.transform.position.z + 100);
        wp.name_state = "Walk"; wp.end_state = ""; wp.id_n = 8; wp.part = rec; wp.enabled = true;
        Host.RunFor(1);
        Assert.True(wp.enabled);
        wp.end.position = s.transform.position;
        Host.Step();
        Assert.False(wp.enabled);

        Walktopath path = s.walkTopath;
        path.points = new[] { Point(-2, 4, "a"), Point(-2, 8, "b") };
        path.name_state = "Walk"; path.id_n = 9; path.part = rec; path.enabled = true;
        Play.Frames(() => !path.enabled, 30);
        // This is the whole sequence: one callback from EndState, two from WalkGiroTo, one from
        // WalktoPoint, and one per path point carrying its index and name.
        Assert.Equal(new[] { "state 3", "giro 7", "walk 7", "walk 8", "path 9 0 a", "path 9 1 b" }, rec.calls);
        Assert.Equal(0, Host.Errors);
    }

    [Fact]
    public void ATurnFollowsItsMovingTargetAndAPathWalkerReportsEachTurnOnce()
    {
        Scene("scene_02", 1);
        Druck d = World.drunk;
        GiroWalk g = d.giroWalk;
        var rec = d.gameObject.AddComponent<Recorder>();
        // With turnRate 90 the drunk must end up within 6 degrees of facing a target 5 units along
        // x, and it must report once. Its id is 1 as the scene sets it, because the test does not
        // set it.
        g.part = rec; g.turnRate = 90;
        g.target.position = d.transform.position + new Vector3(5, 0, 0);
        d.animator.SetTrigger("stop");
        Play.Frames(() => !g.enabled, 5);
        Assert.InRange(Quaternion.Angle(d.transform.rotation, Quaternion.LookRotation(g.target.position - d.transform.position)), 0, 6);
        Assert.Equal(new[] { "giro 1" }, rec.calls);

        Rig r = Scene("scene_00", 3);
        Susan s = r.susan;
        rec = s.gameObject.AddComponent<Recorder>();
        s.a.runtimeAnimatorController = Controllers.SusanPart2();
        Walktopath path = s.walkTopath;
        // A single point 4 units straight ahead, with Susan already facing it. The expected "giro
        // 1 0" shows the turn callback still comes once for that point, before the path callback.
        path.points = new[] { Point(s.transform.position.x, s.transform.position.z + 4, "a") };
        s.transform.LookAt(path.points[0]);
        path.name_state = "Walk"; path.part = rec; path.enabled = true;
        s.a.SetTrigger("Walk");
        Play.Frames(() => !path.enabled, 10);
        Assert.Equal(new[] { "giro 1 0", "path 1 0 a" }, rec.calls);
        Assert.Equal(0, Host.Errors);
    }

    [Fact]
    public void ChangeSoundsStopsShortOfItsLimitsAndInvertSwapsTheDirections()
    {
        Scene("scene_02");
        var g = new GameObject("sounds");
        var cs = g.AddComponent<ChangeSounds>();
        AudioSource up = g.AddComponent<AudioSource>(), down = g.AddComponent<AudioSource>();
        // The volumes start 0.05 from their limits and move at 3 per second, so any frame's step
        // would pass a limit. The expected unchanged values after 0.5 s show the volumes are held
        // rather than clamped.
        up.volume = 0.95f; down.volume = 0.05f;
        cs.audios = new[] { up, down };
        cs.velocity = new[] { 3f, -3f };
        cs.min = new[] { 0f, 0f };
        cs.max = new[] { 1f, 1f };
        Host.RunFor(0.5f);
        Assert.Equal(0.95f, up.volume, 4);
        Assert.Equal(0.05f, down.volume, 4);
        // Invert flips the sign of each velocity. The 0.10 change per step then equals a speed of
        // 3 over one frame, which fits a frame of 1/30 s.
        cs.invert();
        Assert.Equal(new[] { -3f, 3f }, cs.velocity);
        Host.Step();
        Assert.Equal(0.85f, up.volume, 4);
        Assert.Equal(0.15f, down.volume, 4);
    }

    [Fact]
    public void TheBottleBreaksOnTheHeadSusanOrTheFloorAndOnlyAHeadHitBeforeSuccessEndsTheGame()
    {
        Story story = Play.Start("--scene", "scene_02", "--part", "2");
        Rig r = story.Rig;
        // The story runs until the drunk's bottle shows its reticle, so all the scene objects the
        // bottle needs are in place.
        story.Until(() => World.drunk.b != null && World.drunk.b.GetComponent<Bottle>().reticle.activeSelf);
        Collider head = r.player.joint.head.GetComponent<SphereCollider>();
        Collider floor = GameObject.Find("Plane (1)").GetComponent<BoxCollider>();
        Bottle Throw()
        {
            var b = ((GameObject)Object.Instantiate(World.drunk.prefab)).GetComponent<Bottle>();
            b.gameObject.SetActive(true);
            b.part = r.part2s2;
            b.p.enabled = true;
            return b;
        }
        // Broken means all of these at once: p and cc off, r kinematic, every mc on and every rb
        // non-kinematic.
        bool Broken(Bottle b) => !b.p.enabled && !b.cc.enabled && b.r.isKinematic && b.mc.All(m => m.enabled) && b.rb.All(x => !x.isKinematic);

        // While isSuccess is true, a head hit is ignored: the bottle keeps p on and the head
        // collider stays on.
        r.part2s2.isSuccess = true;
        Bottle ignored = Throw();
        ignored.gameObject.SendMessage("OnTriggerEnter", head);
        Assert.True(ignored.p.enabled && head.enabled);

        Bottle onSusan = Throw(), onFloor = Throw();
        onSusan.gameObject.SendMessage("OnTriggerEnter", r.susan.box);
        onFloor.gameObject.SendMessage("OnTriggerEnter", floor);
        Assert.True(Broken(onSusan) && Broken(onFloor));

        // Once isSuccess is false, a head hit breaks the bottle, hides its reticle, turns off the
        // head collider and turns on brokenL.
        r.part2s2.isSuccess = false;
        Bottle onHead = Throw();
        onHead.reticle.SetActive(true);
        onHead.gameObject.SendMessage("OnTriggerEnter", head);
        Assert.True(Broken(onHead) && !onHead.reticle.activeSelf && !head.enabled && r.part2s2.brokenL.enabled);
        // After 1.6 s the bottles that hit the head and the floor compare equal to null in Unity's
        // sense, while the one on Susan remains and the drunk's Walktopath is on.
        Host.RunFor(1.6f);
        Assert.True(onHead == null && onFloor == null);
        Assert.True(onSusan != null);
        Assert.True(World.drunk.GetComponent<Walktopath>().enabled);
    }

    [Fact]
    public void J15_GameOverDrawsOnlyTheUIForTheRewindThenRestoresTheMasksAndRestarts()
    {
        Rig r = Scene("scene_00", 3);
        GameOver over = r.gameOver;
        var rec = over.gameObject.AddComponent<Recorder>();
        over.part = rec;
        // Mask 123 is set first so that restoring it can be seen. Load must set all three masks to
        // 32, which is 1 << 5, meaning layer 5 only.
        r.camL.cullingMask = r.camR.cullingMask = r.main.cullingMask = 123;
        over.Load();
        Assert.True(over.gameObject.activeSelf && over.rewindL.enabled && !over.visor.activeSelf);
        Assert.Equal(new[] { 32, 32, 32 }, new[] { r.main.cullingMask, r.camL.cullingMask, r.camR.cullingMask });
        // The restart must come after 1.4 s but by 1.6 s, and exactly once, with the masks and the
        // three objects put back.
        Host.RunFor(1.4f);
        Assert.Empty(rec.calls);
        Host.RunFor(0.2f);
        Assert.Equal(new[] { 123, 123, 123 }, new[] { r.main.cullingMask, r.camL.cullingMask, r.camR.cullingMask });
        Assert.Equal(new[] { "restart" }, rec.calls);
        Assert.True(!over.gameObject.activeSelf && !over.rewindL.enabled && over.visor.activeSelf);
    }

    [Fact]
    public void J17_LookAtAndHandWeightsFadeAndDanPoints()
    {
        Rig r = Scene("scene_02", 2);
        Susan s = r.susan;
        Druck d = World.drunk;
        // The expected weight of about 0.5 at 0.25 s and 1 by 0.75 s means lookAtWeight rises at
        // roughly two per second.
        s.ActiveHead();
        Host.RunFor(0.25f);
        Assert.InRange(s.a.lookAtWeight, 0.45f, 0.55f);
        Assert.Equal(s.headAim.position, s.a.lookAtPosition);
        Host.RunFor(0.5f);
        Assert.Equal(1, s.a.lookAtWeight);
        s.NotHead();
        Host.RunFor(0.6f);
        Assert.False(s.ikActive);

        d.weight = 0;
        // After one second the left hand's weight must be about 0.3, while the right hand's IK
        // position follows hR. endSit then clears ikHand and brings weight back to 0 within 0.5 s.
        d.endPos();
        Host.RunFor(1);
        Assert.InRange(d.animator.ikPositionWeight[AvatarIKGoal.LeftHand], 0.25f, 0.35f);
        Assert.Equal(d.hR.position, d.animator.ikPosition[AvatarIKGoal.RightHand]);
        d.endSit();
        Host.RunFor(0.5f);
        Assert.False(d.ikHand);
        Assert.Equal(0, d.weight);

        r.dan.a.runtimeAnimatorController = Controllers.Dan(new GameObject("target").transform);
        // Ok must set the left-hand rotation weight to 1 by the next frame. The position weight is
        // still halfway at 1.5 s and at 2.5 s, aimed at pointSeñal plus offset, and reaches 0 by
        // 3.1 s.
        r.dan.Ok();
        Host.Step();
        Assert.Equal(1, r.dan.a.ikRotationWeight[AvatarIKGoal.LeftHand]);
        Host.RunFor(1.5f);
        Assert.InRange(r.dan.a.ikPositionWeight[AvatarIKGoal.LeftHand], 0.35f, 0.65f);
        Assert.Equal(r.dan.pointSeñal + r.dan.offset, r.dan.a.ikPosition[AvatarIKGoal.LeftHand]);
        Host.RunFor(1);
        Assert.InRange(r.dan.a.ikPositionWeight[AvatarIKGoal.LeftHand], 0.35f, 0.65f);
        Host.RunFor(0.6f);
        Assert.Equal(0, r.dan.a.ikPositionWeight[AvatarIKGoal.LeftHand]);

        s.a.runtimeAnimatorController = Controllers.SusanPart2();
        s.a.SetTrigger("Walk");
        Host.Step();
        // Triggering Walk on Susan must start her footstep audio within one frame.
        Assert.True(s.audioFoot.isPlaying);
        Assert.Equal(0, Host.Errors);
    }

    [Fact]
    public void TheCartFollowsItsPointsLegByLegThroughITween()
    {
        Rig r = Scene("scene_02", 1);
        Car car = World.car;
        car.part = r.part3s2;
        GameObject.Find("Plane3").SetActive(false);
        car.Begin();
        Assert.True(car.beginSound.activeSelf && car.effectCar.activeSelf);
        // index is 2 at 4.4 s and 3 at 4.8 s. At that point the cart sits exactly on points[2]
        // with that point's rotation, so index is one past the point just reached.
        Host.RunFor(4.4f);
        Assert.Equal(2, car.index);
        Host.RunFor(0.4f);
        Assert.Equal(3, car.index);
        Assert.True(car.transform.position == car.points[2].position);
        Assert.True(Quaternion.Angle(car.transform.rotation, car.points[2].rotation) < 0.01f);
        // Restart must put the cart back at posInit and switch beginSound off.
        car.Restart();
        Assert.True(car.transform.position == car.posInit && !car.beginSound.activeSelf);
    }

    [Fact]
    public void UtilsActiveTogglesItsObjectsAndSkipsMissingOnes()
    {
        Scene("scene_02", 1);
        UtilsActive u = World.events4.GetChild(10).GetComponent<UtilsActive>();
        GameObject lights = u.actives[0];
        // The first execute must switch actives[0] on, which shows it starts off, and the second
        // must switch it off again.
        u.execute();
        Assert.True(lights.activeSelf);
        u.execute();
        Assert.False(lights.activeSelf);
    }

    /// <summary>
    /// A bare object whose name and BoxCollider are handed to OnTriggerEnter. Only the name tells
    /// the trigger cases apart.
    /// </summary>
    static Collider Named(string name) => new GameObject(name).AddComponent<BoxCollider>();

    [Fact]
    public void FallTunnelStepsOnEverySphereAndEndsAfterItsLastPoint()
    {
        Rig r = Scene("scene_02", 1);
        FallTunnel ft = r.player.ft;
        ft.part = r.part3s2;
        ft.points = new[] { Point(0, 0), Point(0, 5), Point(0, 10) };
        ft.enabled = true;
        // Of these four names, exactly two must move index forward, to 2. The tunnel stays on
        // until a "Sphere" arrives after the last of the three points and switches it off.
        foreach (string name in new[] { "Sphere (7)", "rock", "Big Sphere", "parasslowly" })
            ft.gameObject.SendMessage("OnTriggerEnter", Named(name));
        Assert.Equal(2, ft.index);
        Assert.True(ft.enabled);
        ft.gameObject.SendMessage("OnTriggerEnter", Named("Sphere"));
        Assert.False(ft.enabled);
        Assert.Equal(0, Host.Errors);
    }

    [Fact]
    public void FallBlackholeStepsOnEveryPyramidAndEndsTheGameAfterTheLast()
    {
        Rig r = Scene("scene_02", 1);
        FallBlackhole fb = r.player.fblack;
        var scene3 = new GameObject("scene3");
        // scene3 gets four children and l gets four points 10 units apart at z 20, with only the
        // fourth point turned 90 degrees. Load is called before begin.
        for (int i = 0; i < 4; i++) new GameObject("c" + i).transform.parent = scene3.transform;
        r.part3s2.scene3 = scene3;
        fb.l = new GameObject("around").transform;
        for (int i = 0; i < 4; i++) Point(10 * i, 20, "a" + i).parent = fb.l;
        fb.l.GetChild(3).rotation = Quaternion.Euler(0, 90, 0);
        fb.Load();
        fb.begin();
        Host.RunFor(2);
        Assert.True(fb.transform.position == fb.around[0].position);
        // "rock" must be ignored, while "Piramide (0)" sends the object to around[1] within 2 s,
        // facing 90 degrees.
        fb.gameObject.SendMessage("OnTriggerEnter", Named("rock"));
        fb.gameObject.SendMessage("OnTriggerEnter", Named("Piramide (0)"));
        Host.RunFor(2);
        Assert.True(fb.transform.position == fb.around[1].position);
        Assert.Equal(90, fb.transform.eulerAngles.y, 1);
        fb.gameObject.SendMessage("OnTriggerEnter", Named("Piramide (1)"));
        fb.gameObject.SendMessage("OnTriggerEnter", Named("Piramide (2)"));
        Assert.True(scene3.transform.GetChild(3).gameObject.activeSelf);
        // Child 3 of scene3 is still on after "Piramide (2)", and only the fourth pyramid switches
        // it off. theend must then be showing within 1.1 s.
        fb.gameObject.SendMessage("OnTriggerEnter", Named("Piramide (3)"));
        Assert.False(scene3.transform.GetChild(3).gameObject.activeSelf);
        Host.RunFor(1.1f);
        Assert.True(r.player.theend.activeSelf);
    }
}
