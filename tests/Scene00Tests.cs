/*
 * Runs the logo scene and scene_00 end to end through Story, which steps the frames together with
 * a simulated user. Each test picks a starting scene and part with options, runs until a condition
 * holds, and then checks the scene's state. The dialogue order is checked through Play.Lines,
 * which pulls the two-digit ids out of the "plays" lines in the trace.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

/// <summary>The logo scene and scene_00, run through the example as the game joins them.</summary>
public class Scene00Tests
{
    [Fact]
    public void J1_LogoShowsPlayAndTitleAndAnAdThenLoadsScene00()
    {
        // The title must appear within 5 s with the animator in "start", after the logo and an ad.
        // scene_00 must load between 10 and 10.1 s of game time.
        Story s = Play.Start();
        var velvonix = Object.FindObjectOfType<Velvonix>();
        s.Until(() => velvonix.title.activeSelf, 5);
        Assert.True(velvonix.a.GetCurrentAnimatorStateInfo(0).IsName("start"));
        Assert.True(velvonix.play.activeSelf);
        Assert.True(Play.Has("Logo plays logo") && Play.Has("ad shown"));
        Assert.Equal("logo", Host.Scene);
        s.Until(() => Host.Scene == "scene_00", 10);
        Assert.InRange(Time.time, 10f, 10.1f);
    }

    [Fact]
    public void J2_LanguageManagerLoadsTheDialoguesAndHandsItselfToEveryPart()
    {
        Story s = Play.Start("--scene", "scene_00");
        s.Step();
        LanguageManager lm = s.Rig.lm;
        // The main dialogues are exactly the 61 clips named "00" to "60", in order. The five
        // secondary clips are the names that contain a dash.
        Assert.Equal(Play.Range(0, 60), lm.dialogs.Select(c => c.name));
        Assert.Equal(5, lm.dialogs_secundary.Count);
        Assert.All(lm.dialogs_secundary, c => Assert.Contains("-", c.name));
        // Every part of both scenes must share the same LanguageManager instance.
        Assert.All(s.Rig.gameScene1.parts.Concat(s.Rig.gameScene2.parts), p => Assert.Same(lm, p.lm));
        Assert.Equal("secondary-3", lm.GetDialogsSecun(3).name);
        Assert.Equal("effect1", lm.GetEffect(1).name);
        Assert.Equal("04", lm.GetDialog(4).name);
        // next returns the clip at index and then moves index on by one.
        lm.index = 0;
        Assert.Equal("00", lm.next().name);
        Assert.Equal(1, lm.index);
    }

    [Fact]
    public void LanguageManagerTakesTheSystemLanguageElseEnglish()
    {
        // A Spanish folder is made holding two copies of the English 00.wav. The name with a dash
        // must land among the secondary dialogues.
        string dir = Path.Combine(System.AppContext.BaseDirectory, "Resources", "dialogs", "Spanish");
        CultureInfo culture = CultureInfo.CurrentUICulture;
        try
        {
            Directory.CreateDirectory(dir);
            string wav = Path.Combine(System.AppContext.BaseDirectory, "Resources", "dialogs", "English", "00.wav");
            File.Copy(wav, Path.Combine(dir, "hola.wav"), true);
            File.Copy(wav, Path.Combine(dir, "hola-2.wav"), true);
            CultureInfo.CurrentUICulture = new CultureInfo("es-ES");
            Story s = Play.Start("--scene", "scene_00");
            s.Step();
            Assert.Equal("Spanish", s.Rig.lm.lan);
            Assert.Equal(new[] { "hola" }, s.Rig.lm.dialogs.Select(c => c.name));
            Assert.Equal(new[] { "hola-2" }, s.Rig.lm.dialogs_secundary.Select(c => c.name));

            // For fr-FR the language is still named "French", yet all 61 English dialogues load,
            // because no French folder exists.
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            s = Play.Start("--scene", "scene_00");
            s.Step();
            Assert.Equal("French", s.Rig.lm.lan);
            Assert.Equal(61, s.Rig.lm.dialogs.Count);
        }
        finally
        {
            // The culture is restored and the folder deleted so that later tests see only the
            // English set.
            CultureInfo.CurrentUICulture = culture;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void J4_Scene00EnablesItsPartsInOrderOneAtATime()
    {
        Story s = Play.Start("--scene", "scene_00");
        Part[] parts = s.Rig.gameScene1.parts;
        int last = 0;
        s.Until(() =>
        {
            // On every frame at most one of the first four parts may be on, and the one that is on
            // may only stay put or move up by one. The run ends when part 3 is reached, after
            // which n_part must be 4.
            var on = Enumerable.Range(0, 4).Where(i => parts[i].enabled).ToArray();
            Assert.True(on.Length <= 1, "parts enabled together: " + string.Join(",", on));
            if (on.Length == 1) { Assert.InRange(on[0], last, last + 1); last = on[0]; }
            return last == 3;
        });
        Assert.Equal(4, s.Rig.gameScene1.n_part);
    }

    [Fact]
    public void J5_TheLogoGazeRunsTheIntroThenPart2()
    {
        Story s = Play.Start("--scene", "scene_00");
        Rig r = s.Rig;
        s.Until(() => r.part1.visor1.activeSelf);
        // While visor1 shows, the left camera draws layer 5 only. After part 2 starts, masks of -1
        // mean every layer.
        Assert.Equal(1 << 5, r.camL.cullingMask);
        Assert.True(r.part1.left_d.enabled && !r.part1.reticle_g.enabled);
        s.Until(() => r.part2.enabled);
        Assert.Null(GameObject.Find("Logo"));
        Assert.True(new[] { r.part1.visor2, r.part1.visor4, r.part1.visor5, r.part1.visor6 }.All(v => v == null));
        Assert.True(r.part1.visor3.activeSelf && r.part1.lens.enabled && !r.part1.left_vhs2.enabled);
        Assert.Equal(-1, r.main.cullingMask);
        Assert.Equal(-1, r.camR.cullingMask);
        Assert.True(r.part1.volumenOff.GetChild(0).GetComponent<AudioSource>().enabled);
        // Only Dan's "00" may have played by the time part 2 starts.
        Assert.Equal(new[] { "00" }, Play.Lines("Dan"));
    }

    [Fact]
    public void J6_SusanCallsUntilLookedAtThenWalksTalksAndTurns()
    {
        Story s = Play.Start("--scene", "scene_00", "--part", "2");
        Rig r = s.Rig;
        s.Until(() => r.susan.eventSusan.activeSelf);
        s.Until(() => r.part3.enabled);
        Assert.False(r.part2.enabled);
        Assert.True(Play.Has("Susan.reticle"));
        Assert.True(Vector3.Distance(r.susan.transform.position, r.part2.end2.position) <= 0.4f);
        Assert.Equal(Play.Range(0, 3), Play.Lines());
        Assert.False(r.susan.endState.enabled);
    }

    [Fact]
    public void J7_SusanRemindsEveryTenSecondsUntilFourThingsAreFound()
    {
        Story s = Play.Start("--scene", "scene_00", "--part", "3");
        Rig r = s.Rig;
        s.Until(() => r.part4.enabled);
        Assert.Equal(4, r.part3.n_events);
        Assert.True(r.part3.finish);
        Assert.False(r.part3.enabled);
        // Susan's "00" appears twice, once per reminder, before all four events are found. events
        // must then become null within one more second.
        Assert.Equal(new[] { "00", "00" }, Play.Lines("Susan"));
        s.Until(() => r.part3.events == null, 1);
    }

    [Fact]
    public void J8_ThePoliceSceneEndsWithScene02AndThePlayerKept()
    {
        Story s = Play.Start("--scene", "scene_00", "--part", "4");
        Rig r = s.Rig;
        Player player = r.player;
        s.Until(() => World.police.active);
        // After ten steps the beacons must face 60 and 300 degrees, checked to whole degrees.
        for (int i = 0; i < 10; i++) s.Step();
        Assert.Equal(60, GameObject.Find("RedBeacon").transform.eulerAngles.y, 0);
        Assert.Equal(300, GameObject.Find("BlueBeacon").transform.eulerAngles.y, 0);
        s.Until(() => r.player.panelLoading.activeSelf);
        Assert.True(r.dan.rigi.isKinematic && r.dan.activeMesh && r.part4.vhsL.enabled);
        Assert.True(r.part1s2.gameObject.activeSelf && !r.part4.gameObject.activeSelf);
        s.Until(() => Host.Scene == "scene_02", 1);
        s.Step();
        // After scene_02 loads, the same Player object is still the Instance.
        Assert.Same(player, Player.Instance);
        Assert.True(r.part1s2.enabled);
        Assert.False(r.reticle.gameObject.activeSelf);
        Assert.Equal(new[] { "00", "04", "01", "02", "03", "04", "05", "06", "07", "08", "09", "10" }, Play.Lines());
    }

    [Fact]
    public void J16_TheFirstPlayerSurvivesLoadsAndALaterCopyDestroysItself()
    {
        Play.Start("--scene", "scene_00");
        Player first = World.rig.player;
        Rig copy = null;
        // The "copy" scene builds a second rig. Its player, susan and part1s2 must end up null,
        // while the first Player stays the only one, with gameScene2 off.
        Host.RegisterScene("copy", () => copy = Scenes.BuildRig(true, 0));
        Host.LoadScene("copy");
        Host.Step();
        Assert.True(copy.player == null && copy.susan == null && copy.part1s2 == null);
        Assert.Same(first, Player.Instance);
        Assert.Same(first, Object.FindObjectOfType<Player>());
        Assert.False(first.gameScene2.gameObject.activeSelf);
    }

    [Fact]
    public void J18_TheStreetMovesEveryFrame()
    {
        Story s = Play.Start("--scene", "scene_00");
        GameObject fan = GameObject.Find("Fan"), wheel = GameObject.Find("Wheel"), sign = GameObject.Find("Sign");
        GameObject boat = GameObject.Find("Boat"), mill = GameObject.Find("TreadMill");
        Quaternion signRotation = sign.transform.rotation, fanBefore = fan.transform.rotation, wheelBefore = wheel.transform.rotation;
        Vector3 millStart = mill.transform.position;
        s.Step();
        // One step must turn the fan at 100 and the wheel at 90 degrees per second of frame time.
        // The boat must bob between about -0.5 and 0.5.
        Assert.Equal(100 * Host.FrameTime, Quaternion.Angle(fanBefore, fan.transform.rotation), 1);
        Assert.Equal(90 * Host.FrameTime, Quaternion.Angle(wheelBefore, wheel.transform.rotation), 1);
        float lowest = 0, highest = 0;
        s.Until(() =>
        {
            lowest = System.Math.Min(lowest, boat.transform.position.y);
            highest = System.Math.Max(highest, boat.transform.position.y);
            return Time.time > 8.5f;
        });
        Assert.True(sign.transform.rotation == signRotation);
        Assert.InRange(lowest, -0.51f, -0.45f);
        Assert.InRange(highest, 0.45f, 0.51f);
        Assert.True(mill.transform.position == millStart);
        Assert.Equal(300, GameObject.Find("Pruebas").transform.eulerAngles.x, 1);
        Assert.Equal("LOD 0", Host.Label);
        GameObject clock = GameObject.Find("Clock");
        // With 60 added to a game time just past 8.5 s, the clock reads 68 whole seconds, shown as
        // "00:01:08".
        clock.GetComponent<Timer>().add = 60;
        s.Step();
        Assert.Equal("00:01:08", clock.GetComponent<UnityEngine.UI.Text>().text);
    }
}
