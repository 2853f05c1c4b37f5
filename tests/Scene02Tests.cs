/*
 * Runs scene_02 and the scene_03 prefab end to end through Story, starting from a chosen part. The
 * --miss and --right options steer the simulated user into the failing branches, which must end in
 * a game over and then a replay. ToTheTunnel runs the common lead-in up to the falling tunnel for
 * the tests that begin there.
 */
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>scene_02 and the scene_03 prefab, run through the example as the game joins them.</summary>
public class Scene02Tests
{
    [Fact]
    public void J9_HearingWalkingAndTheBatsLeadToPart2()
    {
        Story s = Play.Start("--scene", "scene_02", "--part", "1");
        Rig r = s.Rig;
        // These are the sound changers that hearing drives. Their first velocity must be positive
        // while Dan walks and negative once his idle is on.
        ChangeSounds sounds = World.events1.GetChild(6).GetComponent<ChangeSounds>();
        s.Until(() => World.events1.GetChild(5).gameObject.activeSelf);
        Assert.Same(r.player.main, sounds.audios[1]);
        Assert.True(sounds.velocity[0] > 0 && !r.dan.idle.enabled && r.dan.a.applyRootMotion);
        s.Until(() => r.dan.idle.enabled);
        Assert.True(sounds.velocity[0] < 0 && r.dan.jointforward.enabled && !r.player.joint.enabled);
        s.Until(() => r.part2s2.enabled);
        Assert.Equal(Play.Range(17, 27), Play.Lines());
        Assert.True(World.events1 == null);
        Assert.False(r.part1s2.enabled);
        Assert.Contains("effect0", Play.Out.ToString());
    }

    [Fact]
    public void J10_TheDodgedBottleHitsSusanWhoFallsThenPart3()
    {
        Story s = Play.Start("--scene", "scene_02", "--part", "2");
        Rig r = s.Rig;
        Druck d = World.drunk;
        // The bottle object is kept before success so that the test can check, once Susan falls,
        // that every one of its mc is on.
        s.Until(() => d.b != null && d.b.GetComponent<PointToPoint>().enabled);
        GameObject bottle = d.b;
        s.Until(() => r.part2s2.isSuccess);
        // The bottle must be past z 2.5 when success is set, meaning it flew past the head.
        Assert.True(d.b.transform.position.z > 2.5f, "the bottle had passed the head");
        s.Until(() => !r.susan.gameObject.activeSelf);
        Assert.True(bottle.GetComponent<Bottle>().mc.All(m => m.enabled));
        s.Until(() => r.part3s2.enabled);
        Assert.True(World.drunk == null);
        Assert.Equal(new[] { "00", "01" }.Concat(Play.Range(30, 46)), Play.Lines());
        Assert.NotNull(GameObject.Find("scene_03(Clone)"));
        Assert.False(Play.Has("game over"));
    }

    [Fact]
    public void J10_AMissedBottleHitsTheHeadThenTheThrowRestartsFromLine30()
    {
        Story s = Play.Start("--scene", "scene_02", "--part", "2", "--miss", "bottle");
        Rig r = s.Rig;
        s.Until(() => r.gameOver.gameObject.activeSelf);
        Assert.True(r.part2s2.brokenL.enabled == false && r.gameOver.rewindL.enabled);
        s.Until(() => r.part2s2.isSuccess);
        string[] lines = Play.Lines();
        Assert.Equal(new[] { "00", "01" }.Concat(Play.Range(30, 35)).Concat(Play.Range(30, 36)), lines);
        Assert.True(Play.Has("secondary-3"));
    }

    /// <summary>Runs scene_02 from Part 2 to the ground breaking under the player.</summary>
    static Story ToTheTunnel(params string[] miss)
    {
        // The miss options are added to the Part 2 start, and the run waits until the fall tunnel
        // is on.
        Story s = Play.Start(new[] { "--scene", "scene_02", "--part", "2" }.Concat(miss).ToArray());
        s.Until(() => s.Rig.player.ft.enabled);
        return s;
    }

    [Fact]
    public void J11_TheDropTheSavedCartAndTheBreakingGround()
    {
        Story s = ToTheTunnel();
        Rig r = s.Rig;
        Assert.True(GameObject.Find("scene_02") == null && GameObject.Find("Cover") == null);
        Assert.True(r.part3s2.success);
        Assert.Equal(Play.Range(47, 56), Play.Lines().SkipWhile(l => l != "47"));
        Assert.True(World.car.transform.position == World.car.pointEnd.position);
        Assert.True(World.events4.gameObject.activeSelf && !r.susan.gameObject.activeSelf && !r.dan.gameObject.activeSelf);
        // On the saved branch velocity_aux is 4, while in the missed-cart game over it is 1.
        Assert.Equal(4, r.reticle.velocity_aux);
        Assert.Equal(0.26f, r.player.boxMain.size.y, 3);
        Assert.True(RenderSettings.ambientMode == UnityEngine.Rendering.AmbientMode.Trilight);
    }

    [Fact]
    public void J11_AMissedCartKillsSusanThenTheCartRestartsFromLine47()
    {
        Story s = Play.Start("--scene", "scene_02", "--part", "2", "--miss", "cart");
        Rig r = s.Rig;
        s.Until(() => r.gameOver.gameObject.activeSelf);
        Assert.False(r.part3s2.success);
        Assert.Equal(1, r.reticle.velocity_aux);
        Assert.True(World.car.transform.position == World.car.posInit);
        s.Until(() => r.part3s2.success);
        Assert.Equal(Play.Range(47, 54).Concat(Play.Range(47, 54)), Play.Lines().SkipWhile(l => l != "47"));
        Assert.True(Play.Has("secondary-4"));
    }

    [Fact]
    public void J12_TheLeftTunnelLeadsOnToThePortal()
    {
        Story s = ToTheTunnel();
        Rig r = s.Rig;
        s.Until(() => World.events4.GetChild(13).gameObject.activeSelf);
        Assert.True(r.part3s2.success_tunnel && r.susan.gameObject.activeSelf);
        // The view must end within 1 unit of the second child of events4's thirteenth child.
        Assert.InRange(Vector3.Distance(r.gvrMain.transform.position, World.events4.GetChild(12).GetChild(1).position), 0, 1);
        Assert.False(Play.Has("game over"));
        Assert.True(r.part3s2.vhsL.enabled == false && r.part3s2.portal.part == r.part3s2);
    }

    [Fact]
    public void J12_NoChoiceOrTheRightTunnelHitsGoAndTheTunnelRestarts()
    {
        // Both failing branches, no choice and the right tunnel, must put the view back at posInit
        // and reset index to 0 and velocity_aux to 4. Each must still reach the portal afterwards.
        foreach (string[] branch in new[] { new[] { "--miss", "arrow" }, new[] { "--right" } })
        {
            Story s = ToTheTunnel(branch);
            Rig r = s.Rig;
            s.Until(() => r.gameOver.gameObject.activeSelf);
            Assert.True(r.gvrMain.transform.position == r.player.ft.posInit);
            s.Until(() => !r.gameOver.gameObject.activeSelf);
            Assert.Equal(0, r.player.ft.index);
            Assert.Equal(4, r.reticle.velocity_aux);
            s.Until(() => World.events4.GetChild(13).gameObject.activeSelf);
        }
    }

    [Fact]
    public void J13_ThePortalTheBlackHoleAndTheEnd()
    {
        Story s = ToTheTunnel();
        Rig r = s.Rig;
        s.Until(() => r.player.fb.enabled && !r.susan.gameObject.activeSelf);
        Assert.True(r.part3s2.portal.effect1.activeSelf);
        s.Until(() => r.player.theend.activeSelf);
        // At the end index_p must be 5 and the black hole texture must have scrolled past 1. The
        // main camera draws layer 5 only, and the app must quit within 3.1 s.
        Assert.Equal(5, r.player.fblack.index_p);
        Assert.True(r.player.fblack.effect.GetComponent<Tuboblackhole>().mat.mainTextureOffset.x > 1);
        Assert.Equal(1 << 5, r.main.cullingMask);
        Assert.Equal(1.6f, RenderSettings.ambientIntensity);
        s.Until(() => Host.QuitCalled, 3.1f);
    }

    [Fact]
    public void J14_TheSpaceshipArrivesFloatsAndLeaves()
    {
        Story s = Play.Start("--scene", "scene_02", "--part", "4");
        Rig r = s.Rig;
        Spaceship ship = World.ship;
        s.Until(() => ship.floatBoat.enabled);
        // While the ship floats, fade and Tree are gone. Once the golem shows, sussan and
        // particle1 are gone, and the story ends when the ship is destroyed.
        Assert.True(r.part4s2.fade == null && GameObject.Find("Tree") == null);
        s.Until(() => r.part4s2.s_golem1.activeSelf);
        Assert.True(r.part4s2.sussan == null && r.part4s2.particle1 == null && r.part4s2.particle2.activeSelf);
        s.Until(() => World.ship == null);
        Assert.True(s.Ended);
    }
}
