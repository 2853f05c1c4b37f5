// The example's scenes, built in code on the engine stand-in as the game's scenes would hold them:
// only the objects, names, child orders, tags, components and inspector values that the scripts
// look up. Art is left out; clips a scene would assign are silent clips of a length.
using System.Linq;
using System.Reflection;
using CrazyMinnow.SALSA;
using RootMotion.FinalIK;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>The rig every scene holds: the Player with its chapters, Susan, Dan and the headset.</summary>
    public class Rig
    {
        public Player player;
        public LanguageManager lm;
        public GameScene1 gameScene1;
        public GameScene2 gameScene2;
        /// <summary>
        /// One field per chapter, in the order BuildRig puts them into each GameScene's parts
        /// array.
        /// </summary>
        public Part1 part1; public Part2 part2; public Part3 part3; public Part4 part4;
        public Part1s2 part1s2; public Part2s2 part2s2; public Part3s2 part3s2; public Part4s2 part4s2;
        public Susan susan;
        public Camera_player dan;
        public GameObject gvrMain;
        public Camera main, camL, camR;
        public CardboardReticle_m reticle;
        public GameOver gameOver;
    }

    /// <summary>What the user looks at and what the scene's event triggers are wired to.</summary>
    public static class World
    {
        public static Rig rig;
        public static GameObject logoTarget;
        public static GameObject[] part3Events;
        public static GameObject moveDanTarget;
        /// <summary>
        /// Story.Targets reaches gaze targets by child index under these, so their child order is
        /// fixed by the scene builders.
        /// </summary>
        public static Transform events1, events2, events3, events4;
        public static Druck drunk;
        public static Car car;
        /// <summary>
        /// For a run started at Part4s2, Story.Ended waits for this to read null.
        /// </summary>
        public static Spaceship ship;
        public static Police police;
    }

    public static class Scenes
    {
        /// <summary>
        /// The parent is set before the local position and rotation, so x, y and z are relative to
        /// the parent. The object is deactivated only after it is placed.
        /// </summary>
        static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.parent = parent;
            g.transform.localPosition = new Vector3(x, y, z);
            g.transform.localRotation = Quaternion.identity;
            if (!active) g.SetActive(false);
            return g;
        }

        static GameObject Go(string name, Transform parent, Vector3 p, bool active = true) => Go(name, parent, p.x, p.y, p.z, active);

        /// <summary>
        /// A mono clip at 1000 samples per second, so the sample count is length × 1000 cut to an
        /// int: a 2 s clip gets 2000 samples.
        /// </summary>
        public static AudioClip Clip(string name, float length) => AudioClip.Create(name, (int)(length * 1000), 1, 1000, false);

        /// <summary>
        /// A null clip name leaves the source without a clip; the character voice sources use this
        /// with a length of 0.
        /// </summary>
        static AudioSource Sound(GameObject g, string clip, float length, bool playOnAwake = false, bool loop = false)
        {
            var s = g.AddComponent<AudioSource>();
            s.clip = clip == null ? null : Clip(clip, length);
            s.playOnAwake = playOnAwake;
            s.loop = loop;
            return s;
        }

        /// <summary>
        /// Disables the component and returns it, so it can end an AddComponent chain.
        /// </summary>
        static T Off<T>(this T b) where T : Behaviour { b.enabled = false; return b; }

        /// <summary>
        /// A cube of side size, and a trigger unless trigger is false.
        /// </summary>
        static BoxCollider Box(GameObject g, float size, bool trigger = true, bool on = true)
        {
            var b = g.AddComponent<BoxCollider>();
            b.size = Vector3.one * size;
            b.isTrigger = trigger;
            b.enabled = on;
            return b;
        }

        /// <summary>
        /// Kinematic, so physics forces don't move the object.
        /// </summary>
        static void Body(GameObject g) => g.AddComponent<Rigidbody>().isKinematic = true;

        /// <summary>Sets an inspector field the class keeps private ([SerializeField]).</summary>
        static void Set(object o, string field, object value) =>
            o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(o, value);

        /// <summary>
        /// Children are named p0, p1 and so on in argument order, and the array keeps that order.
        /// On a parent with no children before, index i is child i.
        /// </summary>
        static Transform[] Points(Transform parent, params Vector3[] at) =>
            at.Select((p, i) => Go("p" + i, parent, p).transform).ToArray();

        /// <summary>
        /// Unlike Go, the object is hidden unless active is passed as true.
        /// </summary>
        static GameObject Target(string name, Transform parent, Vector3 p, bool active = false) => Go(name, parent, p, active);

        /// <summary>A WalkGiroTo that turns toward its end (the characters' models face forward).</summary>
        static WalkGiroTo Walker(GameObject g, Animator a, AudioSource foot)
        {
            var w = g.AddComponent<WalkGiroTo>().Off();
            w.animator = a;
            w.audioSource = foot;
            w.right = false;
            return w;
        }

        /// <summary>
        /// Adds one Salsa3D, two RandomEyes3D and one CM_AutodeskSync to g, returned through the
        /// out parameters in that order.
        /// </summary>
        static void SalsaOn(GameObject g, out Salsa3D salsa, out RandomEyes3D ly, out RandomEyes3D ry, out CM_AutodeskSync auto)
        {
            salsa = g.AddComponent<Salsa3D>();
            ly = g.AddComponent<RandomEyes3D>();
            ry = g.AddComponent<RandomEyes3D>();
            auto = g.AddComponent<CM_AutodeskSync>();
        }

        /// <summary>Registers the scenes and prefabs under their names.</summary>
        public static void Register(int part = 0)
        {
            Host.RegisterLayer("logo");
            Host.RegisterScene("logo", Logo);
            // The builders keep part, so the number given with --part reaches whichever of
            // scene_00 or scene_02 loads.
            Host.RegisterScene("scene_00", () => Scene00(part));
            Host.RegisterScene("scene_02", () => Scene02(part));
            // scene_03 is registered as a prefab, not a scene; Scene03 builds it when it is asked
            // for.
            Host.RegisterPrefab("prefabs/scene_03", Scene03);
        }

        public static void Logo()
        {
            GameObject logo = Go("Logo");
            var v = logo.AddComponent<Velvonix>();
            v.audio_source = Sound(logo, "logo", 2f);
            v.a = logo.AddComponent<Animator>();
            v.a.runtimeAnimatorController = Controllers.Logo();
            // Play, Title and Loading all start hidden under the logo.
            v.play = Go("Play", logo.transform, active: false);
            v.title = Go("Title", logo.transform, active: false);
            logo.AddComponent<Logo>().loading = Go("Loading", logo.transform, active: false);
            logo.AddComponent<ShowAdOnStart>().gameId = "1234567";
            // BuildRig is called only from Scene00 and Scene02, so the logo scene brings its own
            // MainCamera.
            var cam = Go("Main Camera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
        }

        /// <summary>The Player rig; in scene_00 GameScene1 runs it, in scene_02 GameScene2.</summary>
        public static Rig BuildRig(bool scene2, int part)
        {
            var r = new Rig();
            GameObject root = Go("Player");
            Player player = r.player = root.AddComponent<Player>();
            GameObject langs = Go("Languages", root.transform);
            r.lm = langs.AddComponent<LanguageManager>();
            // Only the GameScene of the scene being built starts active; the other keeps its four
            // parts under an inactive object.
            GameObject g1 = Go("GameScene1", langs.transform, active: !scene2);
            GameObject g2 = Go("GameScene2", langs.transform, active: scene2);
            r.gameScene1 = g1.AddComponent<GameScene1>();
            // Each Part is added disabled. Story.Trace counts one as on only once it is both
            // enabled and active.
            r.part1 = g1.AddComponent<Part1>().Off(); r.part2 = g1.AddComponent<Part2>().Off();
            r.part3 = g1.AddComponent<Part3>().Off(); r.part4 = g1.AddComponent<Part4>().Off();
            r.gameScene1.parts = new Part[] { r.part1, r.part2, r.part3, r.part4 };
            r.gameScene2 = g2.AddComponent<GameScene2>();
            r.part1s2 = g2.AddComponent<Part1s2>().Off(); r.part2s2 = g2.AddComponent<Part2s2>().Off();
            r.part3s2 = g2.AddComponent<Part3s2>().Off(); r.part4s2 = g2.AddComponent<Part4s2>().Off();
            r.gameScene2.parts = new Part[] { r.part1s2, r.part2s2, r.part3s2, r.part4s2 };
            // The start part is written only to the GameScene this scene runs. A part of 0 leaves
            // n_part as it is.
            if (part > 0) { if (scene2) r.gameScene2.n_part = part; else r.gameScene1.n_part = part; }
            // The Player gets GameScene1 as a GameObject but GameScene2 as the component.
            player.gameScene = g1;
            player.gameScene2 = r.gameScene2;

            // Dan, the player's own body.
            GameObject danGo = Go("Dan", root.transform);
            Camera_player dan = r.dan = danGo.AddComponent<Camera_player>();
            dan.a = danGo.AddComponent<Animator>();
            dan.audioSource = Sound(danGo, null, 0);
            SalsaOn(danGo, out dan.salsa, out dan.ly, out dan.ry, out dan.auto);
            // The head sits at 1.7 m, the height of CubeCamera and GvrMain, and its sphere
            // collider starts disabled.
            GameObject danHead = Go("Head", danGo.transform, 0, 1.7f, 0);
            var headCollider = danHead.AddComponent<SphereCollider>();
            headCollider.radius = 0.15f;
            headCollider.enabled = false;
            dan.audioFoot = Sound(Go("Foot", danGo.transform), "steps_dan", 2f);
            dan.idle = Sound(Go("Breath", danGo.transform), "breath", 3f, true, true);
            dan.stairs = Go("Stairs", danGo.transform, active: false);
            dan.cube_camera = Go("CubeCamera", danGo.transform, 0, 1.7f, 0);
            dan.mesh = Go("Mesh", danGo.transform, active: false);
            dan.rigi = danGo.AddComponent<Rigidbody>();
            dan.rigi.isKinematic = true;
            dan.pointSeñal = new Vector3(0, 1.5f, 3);
            dan.offset = new Vector3(0, 0.1f, 0);
            // Dan's walker shares his animator and footstep source.
            dan.walkGiroTo = Walker(danGo, dan.a, dan.audioFoot);
            dan.endState = danGo.AddComponent<EndState>().Off();
            dan.endState.animator = dan.a;
            Transform handR = Go("HandR", danGo.transform, 0.3f, 1.1f, 0.2f).transform;
            // The ok target is hidden, 0.4 ahead of Dan at 1.2 m up, and it is used only through
            // the OkRotation on his controller.
            dan.a.runtimeAnimatorController = Controllers.Dan(Go("OkTarget", danGo.transform, 0, 1.2f, 0.4f, false).transform);
            // Part4 and Part1s2 keep Dan's later controllers. Story recognises the first of them
            // by its name.
            r.part4.dan_part4 = Controllers.DanPart4();
            r.part1s2.dan_sc2_part1 = Controllers.DanScene2();

            // Susan, built after Dan, so hers is the last Salsa3D awakened (Part3.remember reads it).
            GameObject susanGo = Go("Susan", root.transform, 0, 0, 8);
            // Eight metres along z and turned 180°, so Susan's forward axis points back toward the
            // origin, where Dan stands.
            susanGo.transform.rotation = Quaternion.Euler(0, 180, 0);
            susanGo.tag = "sussan";
            Susan susan = r.susan = susanGo.AddComponent<Susan>();
            susan.player = player;
            susan.a = susanGo.AddComponent<Animator>();
            susan.audioSource = Sound(susanGo, null, 0);
            SalsaOn(susanGo, out susan.salsa, out susan.ly, out susan.ry, out susan.auto);
            susan.headAim = Go("HeadAim", susanGo.transform, 0, 1.6f, 1).transform;
            susan.micro = Go("Micro", susanGo.transform);
            // eventSusan starts hidden; Story's Part2 and Part3 gazes on it wait until it shows.
            susan.eventSusan = Go("EventSusan", susanGo.transform, 0, 1.6f, 0, false);
            susan.audioFoot = Sound(Go("Foot", susanGo.transform), "steps_susan", 2f);
            susan.rigi = susanGo.AddComponent<Rigidbody>();
            susan.rigi.isKinematic = true;
            // The box runs from the ground to 1.8 m, centred at 0.9.
            susan.box = susanGo.AddComponent<BoxCollider>();
            susan.box.center = new Vector3(0, 0.9f, 0);
            susan.box.size = new Vector3(0.5f, 1.8f, 0.5f);
            susan.walkGiroTo = Walker(susanGo, susan.a, susan.audioFoot);
            susan.walkToPoint = susanGo.AddComponent<WalktoPoint>().Off();
            susan.walkToPoint.animator = susan.a;
            susan.endState = susanGo.AddComponent<EndState>().Off();
            susan.endState.animator = susan.a;
            susan.lookAt = susanGo.AddComponent<LookAtPoint>().Off();
            susan.lookAt.a = susan.a;
            susan.walkTopath = susanGo.AddComponent<Walktopath>().Off();
            susan.walkTopath.animator = susan.a;
            susan.walkTopath.right = false;
            susan.pointTo = susanGo.AddComponent<PointToPoint>().Off();
            susan.pointTo.percentsPerSecond = 0.5f;
            susan.fullBody = susanGo.AddComponent<FullBodyBipedIK>();
            susan.grounder = susanGo.AddComponent<GrounderFBBIK>();
            susan.fb = susanGo.AddComponent<FloatBoat>().Off();
            susan.fb.amplitude = 0.1f; susan.fb.speed = 1;
            // The one phone is handed to Part2, Part3, Part4, Part2s2 and Part3s2 below; the pose
            // goes to each of these except Part3s2.
            Transform phone = Go("Smartphone", susanGo.transform, 0.2f, 1.0f, 0.1f).transform;
            Transform phonePose = Go("PhonePose", susanGo.transform, 0.1f, 1.5f, 0.1f).transform;
            // Susan starts on a SusanPart2 instance of her own. Part1 and Part2 share a second
            // instance built further down.
            susan.a.runtimeAnimatorController = Controllers.SusanPart2();
            susan.a.applyRootMotion = true;
            player.susan = susan;
            player.cameraPlayer = dan;

            // The headset rig, at Dan's head.
            GameObject gvr = r.gvrMain = Go("GvrMain", root.transform, 0, 1.7f, 0);
            player.cardboardMain = gvr.transform;
            player.rigMain = gvr.AddComponent<Rigidbody>();
            player.rigMain.isKinematic = true;
            player.boxMain = gvr.AddComponent<BoxCollider>();
            player.boxMain.size = new Vector3(0.5f, 0.26f, 0.5f);
            player.boxMain.enabled = false;
            // Three more sources on GvrMain, disabled and kept in no field.
            Sound(gvr, "drop", 0.6f).Off();
            Sound(gvr, "wind", 1f).Off();
            Sound(gvr, "throw", 0.8f).Off();
            player.pointTo = gvr.AddComponent<PointToPoint>().Off();
            player.ft = gvr.AddComponent<FallTunnel>().Off();
            player.ft.t_mov = 8; player.ft.t_rot = 1; player.ft.t_paraslow = 4;
            player.ft.t_exit = 3; player.ft.t_end1 = 1; player.ft.t_end2 = 1; player.ft.t_go = 3;
            player.fb = gvr.AddComponent<FloatBoat>().Off();
            player.fb.amplitude = 0.1f; player.fb.speed = 1;
            // Part4's CardboardBox also lives on GvrMain, disabled.
            r.part4.ca_box = gvr.AddComponent<CardboardBox>().Off();
            player.joint = gvr.AddComponent<JointRotation>().Off();
            // JointRotation is wired to Dan's head, his right hand and the Player root.
            player.joint.head = danHead.transform;
            player.joint.handR = handR;
            player.joint.player = root.transform;

            GameObject cam = Go("Main Camera", gvr.transform);
            cam.tag = "MainCamera";
            r.main = cam.AddComponent<Camera>();
            player.head = cam.AddComponent<GvrHead>();
            GameObject camL = Go("Camera L", cam.transform), camR = Go("Camera R", cam.transform);
            r.camL = camL.AddComponent<Camera>();
            r.camR = camR.AddComponent<Camera>();
            GameObject reticle = Go("Reticle", cam.transform, 0, 0, 1);
            // Rig and Player share this reticle, and its velocity of 1.5 feeds Story.GazeTime.
            r.reticle = player.reticle = reticle.AddComponent<CardboardReticle_m>();
            r.reticle.velocity = 1.5f;
            var reticleMesh = reticle.AddComponent<MeshRenderer>();
            // Added only once the camera exists, because its forward object hangs 1 m ahead of the
            // camera.
            dan.jointforward = danGo.AddComponent<JointForward>();
            dan.jointforward.obj = Go("Forward", cam.transform, 0, 0, 1).transform;
            // visor1 to visor6, all hidden. Part1 gets all six, and Part4's desactiveBegin gets
            // visor5 and visor6.
            GameObject[] visors = Enumerable.Range(1, 6).Select(i => Go("visor" + i, cam.transform, active: false)).ToArray();
            // Visor is a separate, active object; GameOver gets it below.
            GameObject visor = Go("Visor", cam.transform);
            var estatica = Sound(Go("Estatica", cam.transform), "static", 0.8f);

            // The black hole ride, kept away from everything until it starts.
            GameObject hole = Go("Blackhole", root.transform, 0, -100, 0);
            // FallBlackhole is tied to Part3s2 through its part field.
            player.fblack = hole.AddComponent<FallBlackhole>();
            hole.AddComponent<SphereCollider>().radius = 0.3f;
            Body(hole);
            player.fblack.t_around = 1.5f; player.fblack.t_rot = 1;
            player.fblack.part = r.part3s2;
            player.fblack.effect = Go("Tube", hole.transform, active: false);
            player.fblack.effect.AddComponent<MeshRenderer>();
            player.fblack.effect.AddComponent<Tuboblackhole>().speed_offset = 0.5f;

            player.main = Sound(Go("Main audio", root.transform), "ambience", 4f, false, true);
            player.panelLoading = Go("PanelLoading", root.transform, active: false);
            player.theend = Go("TheEnd", root.transform, active: false);
            // GameOver starts hidden. Story.Trace reports "game over" when this object becomes
            // active itself.
            GameObject over = Go("GameOver", root.transform, active: false);
            r.gameOver = over.AddComponent<GameOver>();
            Sound(over, "rewind", 1.5f, true);
            r.gameOver.cL = r.camL; r.gameOver.cR = r.camR; r.gameOver.visor = visor;
            // GameOver's part is Part2s2, and both Part2s2 and Part3s2 take this GameOver as
            // game_object below.
            r.gameOver.part = r.part2s2;
            // VolumenOff carries the looping wind and birds; Part1 gets its transform as
            // volumenOff.
            GameObject volumen = Go("VolumenOff", root.transform);
            Sound(Go("Wind", volumen.transform), "wind", 3f, true, true);
            Sound(Go("Birds", volumen.transform), "birds", 3f, true, true);

            // Every filter goes on the left camera only. Part1 gets five, GameOver the rewind,
            // Part2s2 the broken glass, and Part4 and Part3s2 reuse Part1's left_vhs2.
            var filterL = camL;
            Part1 p1 = r.part1;
            p1.left_d = filterL.AddComponent<CameraFilterPack_TV_Distorted>().Off();
            p1.left_vintage = filterL.AddComponent<CameraFilterPack_TV_Vintage>().Off();
            p1.left_vhs = filterL.AddComponent<CameraFilterPack_TV_VHS>().Off();
            p1.left_vhs2 = filterL.AddComponent<CameraFilterPack_Real_VHS>().Off();
            p1.left_80 = filterL.AddComponent<CameraFilterPack_TV_80>().Off();
            r.gameOver.rewindL = filterL.AddComponent<CameraFilterPack_TV_VHS_Rewind>().Off();
            var broken = filterL.AddComponent<CameraFilterPack_TV_BrokenGlass>().Off();
            p1.left = r.camL; p1.right = r.camR;
            p1.reticle_g = reticleMesh;
            p1.visor1 = visors[0]; p1.visor2 = visors[1]; p1.visor3 = visors[2];
            p1.visor4 = visors[3]; p1.visor5 = visors[4]; p1.visor6 = visors[5];
            // A second SusanPart2 instance, apart from the one on Susan's animator, shared by
            // Part1 and Part2.
            p1.anim_part2 = Controllers.SusanPart2();
            p1.estatica = estatica;
            p1.volumenOff = volumen.transform;
            p1.player = player;

            r.part2.player = player;
            r.part2.sussan_part2 = p1.anim_part2;
            r.part2.smartphone = phone; r.part2.rot_phone = phonePose;
            r.part3.player = player;
            r.part3.part3 = Controllers.SusanPart3();
            r.part3.smartphone = phone; r.part3.rot_phone = phonePose;
            Part4 p4 = r.part4;
            p4.player = player;
            p4.susan_part4 = Controllers.SusanPart4();
            // Part4's part field points at Part1s2.
            p4.part = r.part1s2;
            p4.vhsL = p1.left_vhs2;
            p4.camL = r.camL; p4.camR = r.camR;
            p4.smartphone = phone; p4.rot_phone = phonePose;
            p4.desactiveBegin = new[] { visors[4], visors[5] };

            Part1s2 s1 = r.part1s2;
            // Part1s2 and Part2s2 share one SusanScene2 instance and, below, one visor clip.
            s1.susan_sc2_part1 = Controllers.SusanScene2();
            s1.player = player;
            s1.posCard = new Vector3(0, 1.7f, 0);
            // Susan's place for scene 2 is 1.2 m to the side and 1 m ahead, turned 270°; Part2s2
            // reuses both values.
            s1.posSusan = new Vector3(1.2f, 0, 1);
            s1.rotSusan = new Vector3(0, 270, 0);
            s1.camL = r.camL; s1.camR = r.camR;
            s1.visor = Clip("visor_sc2", 2f);
            Part2s2 s2 = r.part2s2;
            // Part2s2 puts the headset and Dan 1.5 m further along z than Part1s2 does.
            s2.posCard = new Vector3(0, 1.7f, 1.5f);
            s2.posSusan = s1.posSusan; s2.rotSusan = s1.rotSusan;
            s2.posDan = new Vector3(0, 0, 1.5f);
            s2.susan_sc2_part1 = s1.susan_sc2_part1;
            s2.player = player; s2.susan = susan; s2.cameraPlayer = dan;
            s2.phone = phone; s2.rotPhone = phonePose;
            s2.visor = s1.visor;
            s2.game_object = r.gameOver;
            s2.brokenL = broken;
            Part3s2 s3 = r.part3s2;
            s3.visor = Clip("visor_sc3", 2f);
            s3.player = player; s3.susan = susan; s3.cameraPlayer = dan;
            // Part3s2 holds Susan's drop and portal controllers. Its two gravity times are 3 s
            // each.
            s3.sussan_part2 = Controllers.SusanDrop();
            s3.sussan_part3 = Controllers.SusanPortal();
            s3.game_object = r.gameOver;
            s3.vhsL = p1.left_vhs2;
            s3.time_gravity1 = 3; s3.time_gravity2 = 3;
            s3.phone = phone;
            s3.left = r.camL; s3.right = r.camR;
            Part4s2 s4 = r.part4s2;
            s4.player = player; s4.camL = r.camL; s4.camR = r.camR;
            // Part4s2 gets Susan's GameObject, not the Susan component.
            s4.sussan = susanGo;
            // A scene's own rig stays the one the host drives only when no earlier one came along.
            if (World.rig == null || World.rig.player == null) World.rig = r;
            return r;
        }

        public static void Scene00(int part)
        {
            Rig r = BuildRig(false, part);
            GameObject light = Go("_Directional light");
            light.AddComponent<Light>();
            // This LensFlare is Part1's lens, and below it is also the police car's.
            r.part1.lens = light.AddComponent<LensFlare>();

            GameObject logo = Go("Logo", null, 0, 1.5f, 4);
            Go("Board", logo.transform);
            // The logo target is active from the start; Story looks at it while Part1 is enabled.
            World.logoTarget = Go("LogoTarget", logo.transform);
            World.logoTarget.AddComponent<EventsLogo>();

            // Two end points on Susan's line, at z 4 and 2, between her at z 8 and Dan at the
            // origin.
            r.part2.end1 = Go("End1", null, 0, 0, 4).transform;
            r.part2.end2 = Go("End2", null, 0, 0, 2).transform;

            // The four targets are active themselves but sit under the inactive EventsPart3, so
            // they count as shown only once that object is activated.
            GameObject ev3 = Go("EventsPart3", active: false);
            r.part3.events = ev3;
            World.part3Events = new[] { Target("Bag", ev3.transform, new Vector3(-2, 0, 1), true), Target("Bench", ev3.transform, new Vector3(2, 0, 1), true),
                Target("Tree", ev3.transform, new Vector3(-2, 0, -2), true), Target("Car", ev3.transform, new Vector3(2, 0, -2), true) };

            // Part 4: Susan's walk in, Dan's walk, the police car, the walks off.
            Part4 p4 = r.part4;
            GameObject ev4 = Go("Events", active: false);
            p4.events = ev4;
            // Eleven points, p0 to p10. p3 sits at (0, 0, −4), the spot of the Crossing target.
            Points(ev4.transform, new Vector3(1, 0, 0.5f), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, -4),
                new Vector3(0, 0, 0), new Vector3(6, 1, -6), new Vector3(-2, 0, -7.5f), new Vector3(0, 0, -8),
                new Vector3(-4, 0, -9), new Vector3(-8, 0, -10), new Vector3(-3, 0, -12));
            // Crossing starts hidden, and Story's move_dan gaze waits for it to show.
            p4.events1 = World.moveDanTarget = Target("Crossing", null, new Vector3(0, 0, -4));
            p4.events2 = Go("Street", active: false);
            p4.part2 = Go("PoliceScene", active: false);
            // The car lives inside the inactive PoliceScene, so it shows only when that object
            // does.
            GameObject car = Go("Police", p4.part2.transform, 8, 0, -6);
            Police police = World.police = p4.police = car.AddComponent<Police>();
            car.AddComponent<Animator>().runtimeAnimatorController = Controllers.Police();
            police.part = p4;
            police.lensFlare = r.part1.lens;
            police.effect1 = Sound(car, "engine", 1f);
            police.effect2 = Sound(car, "siren", 2f, false, true);
            police.effect3 = Sound(car, "skid", 1f);
            // The four lights and the speed are private inspector fields, set by reflection. Only
            // "red" starts disabled.
            Set(police, "redLight", Go("RedBeacon", car.transform).AddComponent<Light>());
            Set(police, "blueLight", Go("BlueBeacon", car.transform).AddComponent<Light>());
            Set(police, "red", Go("Red", car.transform).AddComponent<Light>().Off());
            Set(police, "blue", Go("Blue", car.transform).AddComponent<Light>());
            Set(police, "speed", 180);
            // Chasis1 and Chasis4 start shown; Chasis2 and Chasis3 start hidden.
            police.chasis1 = Go("Chasis1", car.transform); police.chasis2 = Go("Chasis2", car.transform, active: false);
            police.chasis3 = Go("Chasis3", car.transform, active: false); police.chasis4 = Go("Chasis4", car.transform);
            police.other_police = Go("OtherPolice", p4.part2.transform);
            p4.desactives = new[] { Go("Barrier1"), Go("Barrier2") };
            p4.desactive = new[] { Go("Parked car") };
            p4.notshadow = new Renderer[] { Go("Street light").AddComponent<MeshRenderer>() };

            Ambient();
        }

        /// <summary>The motion of the street on the objects that carry it.</summary>
        static void Ambient()
        {
            Go("Fan", null, 3, 3, 6).AddComponent<Rotate>();
            GameObject wheel = Go("Wheel", null, -3, 1, 6);
            // The wheel turns at a speed of 90 and carries a sign with FixRotation as its child.
            wheel.AddComponent<Rotatez>().speed = 90;
            Go("Sign", wheel.transform, 0, 1, 0).AddComponent<FixRotation>();
            GameObject boat = Go("Boat", null, -10, 0, 20);
            var fb = boat.AddComponent<FloatBoat>();
            fb.amplitude = 0.5f; fb.speed = 1; fb.horizontal = 1;
            // The wake is a separate top-level object one metre beyond the boat along z.
            fb.effect = Go("Wake", null, -10, 0, 21).transform;
            GameObject mill = Go("TreadMill", null, 5, 0, 5);
            mill.AddComponent<SimpleLODTredMill>();
            // Pruebas_it points at MillEnd, 35 m back along z from the treadmill.
            mill.AddComponent<Pruebas_it>().t = Go("MillEnd", null, 5, 0, -30).transform;
            GameObject clock = Go("Clock", null, 0, 3, 10);
            // The Timer writes into a Text on the same object.
            clock.AddComponent<Timer>().text = clock.AddComponent<Text>();
            GameObject lod = Go("LODInfo", null, 0, 1, 6);
            lod.AddComponent<SimpleLODShowInfo>().lodSwitcher = lod.AddComponent<LODSwitcher>();
            Go("Pruebas", null, 0, 5, 10).AddComponent<Pruebas>();
        }

        public static void Scene02(int part)
        {
            Rig r = BuildRig(true, part);
            GameObject env = Go("scene_02");
            // The ground is a solid box 40 by 40 and 0.1 thick; Box first sets a cube of side 1,
            // and the size is then replaced.
            Box(Go("Plane (1)", env.transform), 1, false).size = new Vector3(40, 0.1f, 40);
            GameObject light = Go("_Directional light");
            light.AddComponent<Light>();
            light.AddComponent<LensFlare>();
            // Lightchange starts disabled; the DesactiveCollider in Part 3 holds it.
            var lightchange = light.AddComponent<Lightchange>().Off();
            lightchange.minai = 0.6f;
            Go("Cover", Go("Hole", null, 4, 0, 3).transform);

            // Part 1: the walk, looking down at the bats.
            Transform e1 = World.events1 = Go("EventsPart1").transform;
            // Child order matters: e0, e1, Voice (2), WalkEnd (3), Down (4). Story.Targets reads
            // children 2 and 4, and both targets start hidden.
            Go("e0", e1); Go("e1", e1);
            Target("Voice", e1, new Vector3(0, 1.5f, 4)).AddComponent<EventsHear2>();
            Go("WalkEnd", e1, 0, 0, 1.5f);
            Target("Down", e1, new Vector3(0, 0, 2)).AddComponent<EventsDown>();
            Go("Bats", e1, 0, 3, 3, false);
            ChangeSounds(Go("Sounds", e1, active: false), 0.2f);
            Sound(Go("BatsAudio", e1, active: false), "bats", 3f, true);

            // Part 2: the drunk and his bottle, Susan's fall.
            Transform e2 = World.events2 = Go("EventsPart2").transform;
            // Child order: Drunk voice 0, DanSpot 1, Talk 2, DrunkSpot 3, SusanLook 4, ThrowSounds
            // 5, FallPath 6, Fall 7, e8 8, Edge 9, Susan voice 10, EndSounds 11. The drunk's
            // walkers and Story.Targets index into this.
            Target("Drunk voice", e2, new Vector3(0, 1.5f, 8)).AddComponent<EventsHear3>();
            Go("DanSpot", e2, 0, 0, 2.5f);
            Go("Talk", e2, active: false);
            Go("DrunkSpot", e2, 0, 0, 6);
            Go("SusanLook", e2, 0, 1, 6);
            // ThrowSounds passes main 0, so its drone fills slot 1 and slot 0 is left open.
            ChangeSounds(Go("ThrowSounds", e2, active: false), 0.3f, 0);
            Transform fallPath = Go("FallPath", e2).transform;
            // The path runs from Susan's scene 2 place (1.2, 0, 1) out and down to (5, −2, 1),
            // where the hidden Fall trigger and the "Susan voice" target also sit.
            Points(fallPath, new Vector3(1.2f, 0, 1), new Vector3(3, 0.5f, 1), new Vector3(5, -2, 1));
            GameObject fall = Go("Fall", e2, 5, -2, 1, false);
            Box(fall, 1);
            var colliderFall = fall.AddComponent<ColliderFall>();
            GameObject below = Go("SusanBelow", fall.transform);
            Sound(below, "susan_fall", 1.5f, true);
            // The reverb zone under the fall starts disabled and belongs to ColliderFall.
            colliderFall.r = below.AddComponent<AudioReverbZone>().Off();
            Go("e8", e2);
            Go("Edge", e2, 2.5f, 0, 2.5f);
            Target("Susan voice", e2, new Vector3(5, -2, 1)).AddComponent<EventsHear4>();
            ChangeSounds(Go("EndSounds", e2, active: false), 0.2f);

            GameObject drunckRoot = Go("drunck", null, 0, 0, 11);
            // The drunk sits 11 m along z, turned 180° to face the origin.
            drunckRoot.transform.rotation = Quaternion.Euler(0, 180, 0);
            GameObject dg = Go("Druck", drunckRoot.transform);
            Druck d = World.drunk = dg.AddComponent<Druck>();
            d.animator = dg.AddComponent<Animator>();
            d.a = Sound(dg, null, 0);
            SalsaOn(dg, out d.salsa, out d.ly, out d.ry, out d.auto);
            d.f = dg.AddComponent<FullBodyBipedIK>();
            d.g = dg.AddComponent<GrounderFBBIK>();
            d.p = Go("Particles", dg.transform, active: false);
            d.handL = Go("HandL", dg.transform, -0.3f, 1.2f, 0.3f).transform;
            d.hL = Go("hL", dg.transform, -0.2f, 1f, 0.3f).transform;
            d.hR = Go("hR", dg.transform, 0.2f, 1f, 0.3f).transform;
            d.t = Go("LookT", dg.transform, 0, 1.6f, 2).transform;
            // clip1 to clip6 are private fields, each filled by reflection with a one-second
            // silent clip.
            for (int i = 1; i <= 6; i++) Set(d, "clip" + i, Clip("drunk" + i, 1f));
            // The drunk's walker has no footstep source.
            d.walkGiroTo = Walker(dg, d.animator, null);
            d.walkGiroTo.name_state = "walk";
            d.walkGiroTo.end_state = "stop";
            // Walks to child 3 of EventsPart2, DrunkSpot at z 6. Its end_state "stop" is a trigger
            // of the Drunk controller.
            d.walkGiroTo.end = e2.GetChild(3);
            d.giroWalk = dg.AddComponent<GiroWalk>();
            d.giroWalk.name_state = "idle";
            // GiroWalk turns toward child 1, DanSpot at z 2.5.
            d.giroWalk.target = e2.GetChild(1);
            d.giroWalk.right = false;
            d.path = dg.AddComponent<Walktopath>().Off();
            d.path.animator = d.animator;
            d.path.name_state = "walkoff";
            d.path.right = false;
            // The walk-off path has three points under a new top-level WalkOff object.
            d.path.points = Points(Go("WalkOff").transform, new Vector3(1.5f, 0, 7), new Vector3(3, 0, 9), new Vector3(4.5f, 0, 11));
            d.lookAtPoint = dg.AddComponent<LookAtPoint>().Off();
            d.lookAtPoint.a = d.animator;
            // Three parabolic points, all at zero here.
            d.parabolic = Points(Go("Parabolic").transform, Vector3.zero, Vector3.zero, Vector3.zero);
            // The bottle prefab is registered while this scene builds, and the drunk keeps what
            // RegisterPrefab returns.
            d.prefab = Host.RegisterPrefab("prefabs/bottle", Bottle);
            d.animator.runtimeAnimatorController = Controllers.Drunk();
            d.animator.applyRootMotion = true;

            // Part 3: the drop, the runaway cart, the tunnel.
            Transform e3 = World.events3 = Go("EventsPart3").transform;
            // Child order: Poses 0, DropSounds 1, DropPath 2, DropTarget 3, Desactive 4, e5 to e9
            // at 5 to 9, SusanLook 10, Cart noise 11. Story.Targets uses child 3's first child and
            // child 11.
            Transform poses = Go("Poses", e3).transform;
            Points(poses, new Vector3(0, 0, 0), new Vector3(0, 1.7f, 0), new Vector3(2.5f, -12.5f, 4.5f), new Vector3(4, -12.5f, 4));
            ChangeSounds(Go("DropSounds", e3, active: false), 0.2f);
            // The drop path ends at y −12.8, just under the −12.5 level of the cart and the
            // Landing's top.
            Points(Go("DropPath", e3).transform, Vector3.zero, new Vector3(3, -2, 3), new Vector3(4, -8, 3), new Vector3(4, -12.8f, 3));
            // Edge target is active but sits under the hidden DropTarget, so it shows only once
            // DropTarget is activated.
            Target("Edge target", Go("DropTarget", e3, active: false).transform, new Vector3(2.5f, 0, 2.5f), true).AddComponent<EventsDrop>();
            GameObject desactive = Go("Desactive", e3, 4, -5, 3, false);
            Box(desactive, 2);
            // DesactiveCollider holds the Lightchange added disabled above.
            desactive.AddComponent<DesactiveCollider>().l = lightchange;
            // The five children e5 to e9 keep SusanLook and Cart noise at children 10 and 11.
            for (int i = 5; i <= 9; i++) Go("e" + i, e3);
            Go("SusanLook", e3, 2, -11, 0);
            Target("Cart noise", e3, new Vector3(-3, -12, 3)).AddComponent<EventsHear5>();
            Go("CartScene", e3, active: false);
            Go("e13", e3); Go("e14", e3);
            Go("SusanRun", e3, 5, -12.5f, 7);
            Points(Go("BouncePath", e3).transform, Vector3.zero, new Vector3(4, -10, 1.5f), new Vector3(4, -12.7f, 0));

            GameObject cart = Go("golf_roto", null, -6, -12.5f, 3);
            // The cart faces +x (90°) at (−6, −12.5, 3), and its three points are given the same
            // heading.
            cart.transform.rotation = Quaternion.Euler(0, 90, 0);
            Car c = World.car = cart.AddComponent<Car>();
            Body(cart);
            Box(cart, 1, false);
            Transform cartPath = Go("CartPath").transform;
            c.points = Points(cartPath, new Vector3(-3, -12.5f, 3), new Vector3(0, -12.5f, 3), new Vector3(2.2f, -12.5f, 3));
            foreach (Transform p in c.points) p.rotation = Quaternion.Euler(0, 90, 0);
            // One rotation time and one move time per point, 1.5 s each, matching the three
            // points.
            c.t_rot = new[] { 1.5f, 1.5f, 1.5f };
            c.t_mov = new[] { 1.5f, 1.5f, 1.5f };
            c.pointEnd = Go("CartEnd", null, 2.5f, -12.5f, -6).transform;
            c.t_mov_end2 = 2; c.t_rot_end2 = 2;
            c.beginSound = Go("BeginSound", cart.transform, active: false);
            Sound(c.beginSound, "cart", 3f, true, true);
            c.endSound = Go("EndSound", cart.transform, active: false);
            Sound(c.endSound, "crash", 1f, true);
            c.endSound2 = Go("EndSound2", cart.transform, active: false);
            Sound(c.endSound2, "crash2", 1f, true);
            c.effectCar = Go("Sparks", cart.transform, active: false);
            // Plane3 is a trigger cube at x 2.5, just past the last cart point at 2.2.
            Box(Go("Plane3", null, 2.5f, -12.5f, 3), 1);

            // Child order: SusanPortal 0, TunnelPoints 1, GoPoints 2, ExitPoints 3, parasslow 4,
            // arrow_l 5, arrow_r 6, Tunnel 7, SlowDown 8, AfterChoice 9, and so on to Wall 16.
            // Story reads 5, 6 and 8.
            Transform e4 = World.events4 = Go("EventsPart4").transform;
            Go("SusanPortal", e4, 14, -38, 2);
            Transform tunnel = Go("TunnelPoints", e4, active: false).transform;
            // Six tunnel points, p0 to p5; from p1 on they drop 4 m per step, from y −16 to −32.
            Points(tunnel, Vector3.zero, new Vector3(4, -16, 0), new Vector3(4, -20, 0), new Vector3(4, -24, 0), new Vector3(4, -28, 0), new Vector3(4, -32, 0));
            Transform go = Go("GoPoints", e4, active: false).transform;
            Points(go, new Vector3(2, -36, 0), new Vector3(0, -38, 0));
            Transform exit = Go("ExitPoints", e4, active: false).transform;
            Points(exit, new Vector3(6, -36, 0), new Vector3(8, -38, 0));
            // parasslow is a hidden trigger at y −34, between the last tunnel point and the
            // GoPoints.
            Box(Go("parasslow", e4, 4, -34, 0, false), 1);
            Target("arrow_l", e4, new Vector3(3, -33, 1)).AddComponent<EventsTunnel>();
            Target("arrow_r", e4, new Vector3(5, -33, 1)).AddComponent<EventsTunnel>();
            Transform spheres = Go("Tunnel", e4, active: false).transform;
            // Sphere (i) copies the local position of tunnel point i for i from 1 to 5. Both
            // parents sit at EventsPart4's origin, so each sphere lands on its point; for example,
            // Sphere (1) is at (4, −16, 0).
            for (int i = 1; i <= 5; i++) Box(Go("Sphere (" + i + ")", spheres, tunnel.GetChild(i).localPosition), 1);
            // "last" sits at y −30, between p4 and p5.
            Box(Go("last", spheres, 4, -30, 0), 1);
            Go("SlowDown", e4, active: false);
            Transform after = Go("AfterChoice", e4, active: false).transform;
            // AfterChoice holds "go" at the end of GoPoints, (0, −38), and "endtunnel" at the end
            // of ExitPoints, (8, −38).
            Box(Go("go", after, 0, -38, 0), 1);
            Box(Go("endtunnel", after, 8, -38, 0), 1);
            Toggle("Toggles", e4);
            Toggle("ExitToggles", e4);
            Transform end = Go("End", e4, active: false).transform;
            Go("endtunnel1", end, 10, -38, 0);
            Go("endtunnel2", end, 12, -38, 0);
            Box(Go("col", end, 10, -38, 0), 1);
            Go("PortalLight", e4, active: false);
            Toggle("Sphere3Toggles", e4);
            Go("Beyond", e4, active: false);
            GameObject wall = Go("Wall", e4, -2, -40, 0);
            Box(wall, 1);
            // Part3s2 comes from World.rig, the rig the host drives, which is r unless an earlier
            // rig still has its Player.
            wall.AddComponent<TunnelCollider>().part = World.rig.part3s2;

            Finale(r);
        }

        /// <summary>An object whose UtilsActive toggles the lights under it.</summary>
        static void Toggle(string name, Transform parent)
        {
            GameObject g = Go(name, parent);
            // UtilsActive gets two entries: a hidden Lights child and null.
            g.AddComponent<UtilsActive>().actives = new[] { Go("Lights", g.transform, active: false), null };
        }

        /// <summary>Two fading sounds; the part fills in the player's main source at index main.</summary>
        static void ChangeSounds(GameObject g, float velocity, int main = 1)
        {
            var cs = g.AddComponent<ChangeSounds>();
            cs.audios = new AudioSource[2];
            // The drone goes into the slot opposite main: main 1, the default, fills slot 0, and
            // main 0 fills slot 1.
            cs.audios[1 - main] = Sound(g, "drone", 3f, true, true);
            // The two slots move at the same rate in opposite directions, for example +0.2 and
            // −0.2, each between 0 and 1.
            cs.velocity = new[] { velocity, -velocity };
            cs.min = new[] { 0f, 0f };
            cs.max = new[] { 1f, 1f };
        }

        /// <summary>The bottle the drunk holds and throws; its pieces break apart on a hit.</summary>
        public static GameObject Bottle()
        {
            // The prefab root starts hidden and kinematic, with a trigger capsule 0.25 long and
            // 0.05 in radius.
            GameObject g = Go("bottle", active: false);
            var b = g.AddComponent<Bottle>();
            b.r = g.AddComponent<Rigidbody>();
            b.r.isKinematic = true;
            b.cc = g.AddComponent<CapsuleCollider>();
            b.cc.isTrigger = true;
            b.cc.radius = 0.05f; b.cc.height = 0.25f;
            b.au = Sound(g, "glass", 0.5f);
            b.effectThrow = Sound(g, "hit", 0.5f);
            b.p = g.AddComponent<PointToPoint>().Off();
            b.p.percentsPerSecond = 0.6f;
            b.mc = new MeshCollider[2];
            b.rb = new Rigidbody[2];
            // Two pieces at a tenth scale, each with a disabled MeshCollider and a kinematic
            // Rigidbody, paired by index in mc and rb.
            for (int i = 0; i < 2; i++)
            {
                GameObject piece = Go("piece" + i, g.transform);
                piece.transform.localScale = Vector3.one * 0.1f;
                b.mc[i] = piece.AddComponent<MeshCollider>().Off();
                b.rb[i] = piece.AddComponent<Rigidbody>();
                b.rb[i].isKinematic = true;
            }
            // The hidden gaze object that Story.Targets reaches through Bottle.reticle.
            b.reticle = Go("BottleTarget", g.transform, active: false);
            b.reticle.AddComponent<EventsThrow>();
            return g;
        }

        /// <summary>The prefab Part2s2 loads while Susan calls from below: the landing, the tunnel, the portal, the black hole.</summary>
        public static GameObject Scene03()
        {
            GameObject root = Go("scene_03");
            GameObject landing = Go("Landing", root.transform, 4, -13, 3);
            // Box first makes a cube of side 1, which is then resized to 6 × 1 × 8. Centred at y
            // −13, its top is at −12.5.
            Box(landing, 1).size = new Vector3(6, 1, 8);
            landing.AddComponent<EventsCollider>();

            // Tunnel is hidden, so the portal, the rocks and PortalEntry inside it wait until it
            // is activated.
            Transform tunnel = Go("Tunnel", root.transform, active: false).transform;
            GameObject portalGo = Go("Portal", tunnel, 14, -36, 5);
            Portal portal = portalGo.AddComponent<Portal>();
            portal.a = portalGo.AddComponent<Animator>();
            portal.a.runtimeAnimatorController = Controllers.Portal();
            portal.sound = Sound(Go("Charge", portalGo.transform, active: false), "charge", 1f, true);
            portal.s_explo = Sound(Go("Explosion", portalGo.transform, active: false), "explosion", 1f, true);
            portal.sound2 = Sound(Go("Hum", portalGo.transform, active: false), "hum", 2f, true, true);
            portal.p = Go("P", portalGo.transform).transform;
            portal.particle = Go("Flash", portalGo.transform, active: false);
            portal.particle1 = Go("Swirl", portalGo.transform, active: false).AddComponent<ParticleSystem>();
            portal.particle2 = Go("Burst", portalGo.transform, active: false).AddComponent<ParticleSystem>();
            GameObject evtPortal = Go("PortalTrigger", portalGo.transform, 0, -0.5f, 0);
            // The portal's trigger is a 1.5 m cube half a metre below the portal.
            Box(evtPortal, 1.5f);
            portal.evt_portal = evtPortal.AddComponent<EventsPortal>();
            portal.effect1 = Go("Effect1", portalGo.transform, active: false);
            portal.effect2 = Go("Effect2", portalGo.transform, active: false);
            Go("TunnelA", tunnel);
            Go("TunnelB", tunnel);
            GameObject rocks = Go("Rocks", tunnel);
            var rock = rocks.AddComponent<SceneRock>();
            rock.a = rocks.AddComponent<Animator>();
            rock.a.runtimeAnimatorController = Controllers.Rocks();
            Sound(rocks, "rumble", 2f);
            // The rock names match their child indices: rock_move (0) to (5) are children 0 to 5,
            // rock_merged is child 6, and rock (7) to rock (311) are children 7 to 311, 312 in
            // all.
            for (int i = 0; i < 6; i++) Go("rock_move (" + i + ")", rocks.transform, active: false);
            rock.rock_merged = Go("rock_merged", rocks.transform);
            for (int i = 7; i < 312; i++) Go("rock (" + i + ")", rocks.transform);
            GameObject c2 = Go("PortalEntry", tunnel, 12, -38, 0, false);
            Box(c2, 1);
            c2.AddComponent<EventsCollider2>();

            // Ground starts hidden and spins at a speed of 10.
            Go("Ground", root.transform, active: false).AddComponent<Rotate>().speed = 10;
            Transform black = Go("Blackhole area", root.transform, active: false).transform;
            Transform pyramids = Go("Piramides", black).transform;
            Transform around = Go("Around", black).transform;
            // Five pyramids at x 30 and y −60, z from 0 to 40 in steps of 10, each with a matching
            // point a0 to a4 under Around.
            for (int i = 0; i < 5; i++)
            {
                var at = new Vector3(30, -60, 10 * i);
                Go("a" + i, around, at);
                Box(Go("Piramide (" + i + ")", pyramids, at), 1);
            }
            GameObject tube = Go("Tube", root.transform, active: false);
            tube.AddComponent<MeshRenderer>();
            tube.AddComponent<Tuboblackhole>().speed_offset = 1;
            // The Ledge is a trigger cube at (4, −11, 8).
            GameObject c3 = Go("Ledge", root.transform, 4, -11, 8);
            Box(c3, 1);
            c3.AddComponent<EventsCollider3>();
            return root;
        }

        /// <summary>The finale's objects (Part4s2), far from the story's paths.</summary>
        static void Finale(Rig r)
        {
            Part4s2 p = r.part4s2;
            // The finale objects hang under EventsFinale at x −50, so each local position here is
            // shifted 50 m toward −x.
            Transform ev = p.events = Go("EventsFinale", null, -50, 0, 0).transform;
            // The fade sits 0.3 m in front of the main camera and starts disabled.
            GameObject fade = Go("Fade", r.main.transform, 0, 0, 0.3f);
            fade.AddComponent<MeshRenderer>();
            p.fade = fade.AddComponent<FadeImage>().Off();
            p.fade.part = p;
            p.fade.fade_time = 0.2f;
            // The ship starts at (0, 30, 60) in EventsFinale's space, which is (−50, 30, 60) in
            // the world. World.ship is what Story.Ended watches in a Part4s2 run.
            GameObject shipGo = Go("Spaceship", ev, 0, 30, 60);
            Spaceship ship = World.ship = p.ship = shipGo.AddComponent<Spaceship>();
            ship.part = p;
            // Two points in and two out; t_around is 4.
            ship.around = Points(Go("ShipIn", ev).transform, new Vector3(0, 20, 30), new Vector3(0, 10, 10));
            ship.around1 = Points(Go("ShipOut", ev).transform, new Vector3(0, 20, -20), new Vector3(0, 40, -60));
            ship.t_around = 4;
            ship.floatBoat = shipGo.AddComponent<FloatBoat>().Off();
            ship.floatBoat.amplitude = 0.3f; ship.floatBoat.speed = 1;
            ship.sound1 = Go("Sound1", shipGo.transform, active: false);
            Sound(ship.sound1, "engines", 2f, true);
            ship.sound2 = Go("Sound2", shipGo.transform, active: false);
            Sound(ship.sound2, "hover", 2f, true, true);
            ship.sound3 = Go("Sound3", shipGo.transform, active: false);
            Sound(ship.sound3, "leave", 2f, true);
            // A trigger cube of side 3 and a kinematic body on the ship.
            Box(shipGo, 3);
            Body(shipGo);
            shipGo.AddComponent<EventsSpaceship>();
            // A solid tree box high up, at y 15.
            Box(Go("Tree", ev, 0, 15, 20), 1, false);
            p.particle1 = Go("Particle1", ev, active: false);
            p.particle2 = Go("Particle2", ev, active: false);
            p.particle3 = Go("Particle3", ev, active: false);
            p.particle4 = Go("Particle4", ev, active: false);
            // The golem is hidden, 8 m along z, with a sound that plays when it shows.
            p.s_golem1 = Go("Golem", ev, 0, 0, 8, false);
            Sound(p.s_golem1, "golem", 3f, true);
        }
    }
}
