// The start of the game on the engine stand-in: it does the host's part (loads the scenes, runs
// the frames) and the user's (looks at each gaze target as it shows, and plays the gaze event
// triggers the scenes wire to Susan.reticle, Part3.EncEvent and RestartSussan, and Part4.move_dan),
// printing a trace. Options: --scene NAME --part N, --miss bottle|cart|arrow, --right.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// Story reads these: scene and part choose where the run starts, miss lists gaze kinds to
    /// leave once, and right picks the right tunnel arrow.
    /// </summary>
    public class Options
    {
        public string scene;
        public int part;
        public readonly HashSet<string> miss = new HashSet<string>();
        public bool right;

        public static Options Parse(string[] args)
        {
            var o = new Options();
            // Each option that takes a value reads the next argument by advancing i. A trailing
            // "--part" therefore throws IndexOutOfRangeException, and a non-number throws from
            // int.Parse. A repeated --miss name changes nothing.
            for (int i = 0; i < args.Length; i++)
                switch (args[i])
                {
                    case "--scene": o.scene = args[++i]; break;
                    case "--part": o.part = int.Parse(args[++i]); break;
                    case "--miss": o.miss.Add(args[++i]); break;
                    case "--right": o.right = true; break;
                    default: throw new ArgumentException("unknown option " + args[i]);
                }
            // Checked after every argument is read, so the order of --scene and --part does not
            // matter.
            if (o.scene == "scene_02" && o.part == 3)
                throw new ArgumentException("scene_02's part 3 can't start alone: Part3s2 takes the scene_03 that Part2s2 loads; run --scene scene_02 --part 2");
            return o;
        }
    }

    /// <summary>One run of the game: the scenes, the user and the trace.</summary>
    public class Story
    {
        readonly Options o;
        /// <summary>
        /// The on/off value each Part had when last traced, so Trace logs only changes.
        /// </summary>
        readonly Dictionary<Part, bool> enabled = new Dictionary<Part, bool>();
        /// <summary>
        /// Keys of gaze actions and scene steps that have already run; a key in here never runs
        /// again.
        /// </summary>
        readonly HashSet<object> done = new HashSet<object>();
        /// <summary>
        /// When each gaze key, or Part3 itself, was first seen. Gaze and Triggers measure waiting
        /// time from these values.
        /// </summary>
        readonly Dictionary<object, float> seen = new Dictionary<object, float>();
        /// <summary>
        /// Targets being left unlooked-at while they stay shown.
        /// </summary>
        readonly HashSet<GameObject> missing = new HashSet<GameObject>();
        /// <summary>
        /// Kinds already skipped once, plus "right" after the right arrow has vanished while held.
        /// </summary>
        readonly HashSet<string> missed = new HashSet<string>();
        /// <summary>
        /// The target the reticle has a gaze on now.
        /// </summary>
        GameObject held;
        bool gameOver;
        /// <summary>
        /// With --part, the first part seen enabled; Ended follows it.
        /// </summary>
        Part alone;
        float aloneStarted;

        public Story(Options options)
        {
            o = options;
            // World.rig is cleared before any scene builds, so the check in BuildRig takes the new
            // scene's rig.
            Host.Reset();
            World.rig = null;
            // Register passes the part number into the scene builders. With no --scene the run
            // starts at "logo".
            Scenes.Register(o.part);
            Host.LoadScene(o.scene ?? "logo");
        }

        public Rig Rig => World.rig;

        /// <summary>The ending: Application.Quit, or for a part started alone, that part's last step.</summary>
        public bool Ended => Host.QuitCalled || (alone != null && (alone is Part4s2 ? World.ship == null
            : enabled.Any(p => p.Value && p.Key != alone) || Host.Scene != o.scene));

        public void Step()
        {
            // The host frame runs first, then the trace, then the gaze and the scripted triggers,
            // so both act on the state that frame left.
            Host.Step();
            Trace();
            Look();
            Triggers();
        }

        /// <summary>Runs until the ending; false, with where it stalled, when it is not reached.</summary>
        public bool Run(float maxSeconds = 1500)
        {
            while (!Ended && Time.time < maxSeconds) Step();
            // Without Application.Quit, Ended can only hold through alone, so alone is set
            // whenever this line logs.
            if (Ended && !Host.QuitCalled) Host.Log($"{Time.time:F2} ending: {alone.GetType().Name} has run to its last step");
            // A run passes only if it ended and the host counted no errors. Reaching maxSeconds,
            // 1500 by default, falls through to the stall report.
            if (Ended && Host.Errors == 0) return true;
            Host.Log($"stalled at {Time.time:F2} in {Host.Scene}, parts enabled: " +
                string.Join(", ", enabled.Where(p => p.Value).Select(p => p.Key.GetType().Name)) + $", errors: {Host.Errors}");
            return false;
        }

        void Trace()
        {
            Rig r = Rig;
            // Nothing to trace until a scene has built a rig with its Player.
            if (r == null || r.player == null) return;
            foreach (Part p in r.gameScene1.parts.Concat(r.gameScene2.parts))
            {
                // A part counts as on only if its component is enabled and its object is active in
                // the hierarchy.
                bool on = p != null && p.enabled && p.gameObject.activeInHierarchy;
                if (enabled.TryGetValue(p, out bool was) && was == on) continue;
                enabled[p] = on;
                if (!on) continue;
                Host.Log($"{Time.time:F2} part {p.GetType().Name} enabled");
                // Parts are checked as GameScene1's Part1 to Part4 and then GameScene2's, so with
                // --part the first of these found on becomes alone.
                if (o.part > 0 && alone == null) { alone = p; aloneStarted = Time.time; }
            }
            // gameOver starts false, so an inactive game-over object logs nothing on the first
            // frame. Each flip after that logs "game over" or "restart".
            bool over = r.gameOver != null && r.gameOver.gameObject.activeSelf;
            if (over != gameOver) Host.Log($"{Time.time:F2} " + (over ? "game over" : "restart"));
            gameOver = over;
        }

        /// <summary>
        /// The reciprocal of the reticle's two speed factors. With velocity 1.5 from BuildRig and a
        /// velocity_aux of 1 it would be 1 / 1.5, about 0.67 s.
        /// </summary>
        float GazeTime => 1f / (Rig.reticle.velocity * Rig.reticle.velocity_aux);

        /// <summary>
        /// A target under an inactive parent counts as hidden.
        /// </summary>
        static bool Shown(GameObject g) => g != null && g.activeInHierarchy;

        /// <summary>The gaze targets the user looks at, with the name a --miss option gives them.</summary>
        IEnumerable<(GameObject target, string kind)> Targets()
        {
            // The order is priority: Look takes the first target that is shown and not being
            // skipped.
            if (Rig.part1.enabled) yield return (World.logoTarget, "logo");
            // Children 2 and 4 of EventsPart1 are Scene02's "Voice" and "Down" targets, so
            // reordering Scene02's children moves what is looked at.
            if (World.events1 != null) { yield return (World.events1.GetChild(2).gameObject, "hear"); yield return (World.events1.GetChild(4).gameObject, "down"); }
            // Children 0 and 10 of EventsPart2 are "Drunk voice" and "Susan voice".
            if (World.events2 != null) { yield return (World.events2.GetChild(0).gameObject, "hear"); yield return (World.events2.GetChild(10).gameObject, "hear"); }
            if (World.drunk != null && World.drunk.b != null) yield return (World.drunk.b.GetComponent<Bottle>().reticle, "bottle");
            // The first child of child 3 is "Edge target" under "DropTarget", and child 11 is
            // "Cart noise".
            if (World.events3 != null) { yield return (World.events3.GetChild(3).GetChild(0).gameObject, "drop"); yield return (World.events3.GetChild(11).gameObject, "cart"); }
            // The arrow is offered only while child 8, "SlowDown", shows. Child 6 is arrow_r, used
            // with --right until "right" is missed; otherwise child 5, arrow_l, is used.
            if (World.events4 != null && Shown(World.events4.GetChild(8).gameObject))
                yield return (World.events4.GetChild(o.right && !missed.Contains("right") ? 6 : 5).gameObject, "arrow");
        }

        /// <summary>The user looks at each gaze target as soon as it shows, through the reticle.</summary>
        void Look()
        {
            if (Rig?.reticle == null) return;
            // If the right arrow was held and has gone, later choices fall back to the left arrow.
            if (held != null && held.name == "arrow_r" && !Shown(held)) missed.Add("right");
            // A skipped target that hides is dropped from missing, so it would not be skipped
            // again.
            missing.RemoveWhere(g => !Shown(g));
            GameObject target = null;
            foreach (var (g, kind) in Targets())
            {
                if (!Shown(g) || missing.Contains(g)) continue;
                // missed.Add is true only the first time a kind comes up, so each --miss kind is
                // skipped once; the next target of that kind is looked at.
                if (o.miss.Contains(kind) && missed.Add(kind))
                {
                    missing.Add(g);
                    Host.Log($"{Time.time:F2} gaze: leaves {g.name} unlooked-at");
                    continue;
                }
                target = g;
                break;
            }
            // Same target as last frame: the gaze carries on and nothing is sent.
            if (target == held) return;
            // The old gaze is exited before a new one starts, and also when the new target is
            // null.
            if (held != null) Rig.reticle.OnGazeExit(Rig.main, held);
            held = target;
            if (target == null) return;
            Host.Log($"{Time.time:F2} gaze: looks at {target.name}");
            Rig.reticle.OnGazeStart(Rig.main, target, target.transform.position);
        }

        /// <summary>Calls what a scene wires to a gaze event trigger, once the gaze has filled.</summary>
        void Gaze(GameObject target, object key, Action action, string what)
        {
            if (!Shown(target) || done.Contains(key)) return;
            // The wait starts the first time the key is asked about while its target is shown, and
            // it is not reset if the target hides. A target seen earlier can therefore fire as
            // soon as it shows again.
            if (!seen.TryGetValue(key, out float since)) seen[key] = since = Time.time;
            if (Time.time - since < GazeTime) return;
            // The key goes into done before action runs, so the action never runs a second time.
            done.Add(key);
            Host.Log($"{Time.time:F2} gaze: looks at {target.name}, {what}");
            action();
        }

        void Once(string key, bool when, Action action)
        {
            // The || stops before done.Add while when is false, so the key is claimed only on the
            // first frame when is true.
            if (!when || !done.Add(key)) return;
            Host.Log($"{Time.time:F2} scene: {key}");
            action();
        }

        void Triggers()
        {
            Rig r = Rig;
            if (r == null || r.player == null) return;
            Susan s = r.susan;
            // Looking at Susan's eventSusan while Part2 is enabled calls Susan.reticle once.
            if (r.part2.enabled) Gaze(s.eventSusan, "susan", s.reticle, "Susan.reticle");
            if (r.part3.enabled)
            {
                // Part3's clock starts on the first frame Triggers sees Part3 enabled.
                if (!seen.ContainsKey(r.part3)) seen[r.part3] = Time.time;
                float t = Time.time - seen[r.part3];
                // After 13 s, RestartSussan is offered on the same eventSusan object, under its
                // own key.
                if (t > 13) Gaze(s.eventSusan, "restart", r.part3.RestartSussan, "Part3.RestartSussan");
                // Event i opens after 6 + 6i seconds, that is Bag at 6, Bench at 12, Tree at 18
                // and Car at 24. Each then waits GazeTime once it is shown.
                for (int i = 0; i < World.part3Events.Length; i++)
                    if (t > 6 + 6 * i) Gaze(World.part3Events[i], World.part3Events[i], r.part3.EncEvent, "Part3.EncEvent");
            }
            if (r.part4.enabled && World.moveDanTarget != null)
                Gaze(World.moveDanTarget, "move_dan", () => { r.part4.move_dan(); Once("Player.controlNPlayer", true, r.player.controlNPlayer); }, "Part4.move_dan");
            Once("Player.controlPlayer", r.part4.enabled && r.part4.gameObject.activeInHierarchy, r.player.controlPlayer);
            // Dan's animator holding the controller named "dan_part4" is taken as the knock-back.
            // The next three steps run on the first such frame.
            bool knocked = r.dan.a.runtimeAnimatorController?.name == "dan_part4";
            Once("JointForward.Desactive", knocked, r.dan.jointforward.Desactive);
            Once("JointRotation.JointToHand", knocked, r.player.joint.JointToHand);
            Once("JointRotation.ParentToHead", knocked, r.player.joint.ParentToHead);
            // ParentToPlayer waits both for ParentToHead to have run and for GameScene2 to be
            // active.
            Once("JointRotation.ParentToPlayer", done.Contains("JointRotation.ParentToHead") && r.gameScene2.gameObject.activeInHierarchy, r.player.joint.ParentToPlayer);
            Once("Part1s2.LoadDruck", r.part1s2.enabled && r.part1s2.d != null, r.part1s2.LoadDruck);
            // BeginDrunck belongs to Part1s2, but it starts when Part2s2 is enabled and active.
            Once("Part1s2.BeginDrunck", r.part2s2.enabled && r.part2s2.gameObject.activeInHierarchy, r.part1s2.BeginDrunck);
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            var story = new Story(Options.Parse(args));
            // The exit code is 0 for a run that reached its ending without errors, and 1
            // otherwise.
            return story.Run() ? 0 : 1;
        }
    }
}
