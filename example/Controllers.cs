// The example's animator controllers, standing in for the game's animation assets: the states
// the scripts wait for, the triggers that lead there, root-motion speeds, state behaviours and
// animation events at the points the story implies.
using UnityEngine;

namespace Example
{
    public static class Controllers
    {
        /// <summary>
        /// Every factory below calls this, so each call returns a fresh controller. The name it
        /// sets matters: Story.Triggers compares Dan's controller name with "dan_part4" to tell
        /// that he has been knocked back.
        /// </summary>
        static RuntimeAnimatorController New(string name) => new RuntimeAnimatorController { name = name };

        /// <summary>
        /// Appends the behaviour to the state's list and returns the same state, so a State(...)
        /// call can chain one or more behaviours.
        /// </summary>
        static AnimatorState With(this AnimatorState s, StateMachineBehaviour b) { s.behaviours.Add(b); return s; }
        /// <summary>
        /// Appends a (time, method) pair and returns the state for chaining. Each chain in this
        /// class lists its pairs in rising time, for example Drunk's "throw" at 0.3, 0.5, 1.2 and
        /// 1.25.
        /// </summary>
        static AnimatorState Event(this AnimatorState s, float time, string method) { s.events.Add((time, method)); return s; }

        public static RuntimeAnimatorController Logo()
        {
            var c = New("logo");
            c.State("idle");
            c.State("start", 2);
            // The only transition here: the "start" trigger leads to the "start" state.
            return c.On("*", "start", "start");
        }

        /// <summary>Susan in scene 0 before and during Part 2: phone call, greeting, both walks, the turn.</summary>
        public static RuntimeAnimatorController SusanPart2()
        {
            var c = New("susan_part2");
            c.State("idle", 1, 0, true);
            c.State("phone", 2, 0, true);
            c.State("hello", 2, 0, true);
            // The two walks are the only states here with a non-zero third argument, 1.2 and 1,
            // and the only ones carrying a b_sound behaviour.
            c.State("Walk", 1, 1.2f, true).With(new b_sound());
            c.State("talkdan", 2, 0, true);
            c.State("Walk 0", 1, 1f, true).With(new b_sound());
            c.State("Back180 0", 1.5f, 0, true);
            // Trigger and state names differ in places: "hellodan" leads to "hello", "endtalk" to
            // "Walk 0" and "endwalk" to "Back180 0". The word to set is the second argument of On,
            // not the state name.
            return c.On("*", "phone", "phone").On("*", "hellodan", "hello").On("*", "Walk", "Walk")
                .On("*", "talkdan", "talkdan").On("*", "endtalk", "Walk 0").On("*", "endwalk", "Back180 0");
        }

        /// <summary>Susan in Part 3; entering it hands the chapter to Part 3 through LoadPart3.</summary>
        public static RuntimeAnimatorController SusanPart3()
        {
            var c = New("susan_part3");
            // No transition is added, so "idle3" is the only state and LoadPart3 rides on it.
            c.State("idle3", 1, 0, true).With(new LoadPart3());
            return c;
        }

        /// <summary>
        /// Part4 holds this controller as susan_part4 (see Scenes.BuildRig).
        /// </summary>
        public static RuntimeAnimatorController SusanPart4()
        {
            var c = New("susan_part4");
            c.State("Walk 1", 1, 1.2f, true).With(new b_sound());
            // "90 0" and "remember" name "idle4" as their fifth argument. "stop_talk", "stoprun"
            // and "endpolice" also lead there, so several paths in this controller come back to
            // "idle4".
            c.State("90 0", 1, 0, true, "idle4");
            c.State("idle4", 1, 0, true);
            c.State("remember", 1.5f, 0, true, "idle4");
            c.State("talk", 2, 0, true);
            c.State("run", 1, 2.5f, true);
            c.State("Walk 0", 1, 1.2f, true).With(new b_sound());
            // "endpolice" is also the last event on the Police controller's "derrape" state, and
            // DanPart4 maps a trigger of the same word to "stand".
            return c.On("*", "endwalk", "90 0").On("*", "remember", "remember").On("*", "talk", "talk")
                .On("*", "stop_talk", "idle4").On("*", "run", "run").On("*", "stoprun", "idle4")
                .On("*", "endpolice", "idle4").On("*", "endescene1", "Walk 0");
        }

        /// <summary>Susan in scene 2, Parts 1 and 2: the turns, the bats, the fall.</summary>
        public static RuntimeAnimatorController SusanScene2()
        {
            // Named "susan_sc2_part1". BuildRig builds one instance and hands it to both Part1s2
            // and Part2s2.
            var c = New("susan_sc2_part1");
            c.State("idle", 1, 0, true);
            c.State("90l", 1.2f, 0, true);
            c.State("talk", 2, 0, true);
            c.State("90r", 1.2f, 0, true);
            c.State("lookdown", 1, 0, true);
            c.State("scare", 1, 0, true);
            c.State("phone", 2, 0, true);
            c.State("fall", 2, 0, true);
            c.State("falldown", 2, 0, true);
            // Of the nine triggers here, only "endscare" leads back to "idle".
            return c.On("*", "lookdan", "90l").On("*", "talk1", "talk").On("*", "endtalk1", "90r")
                .On("*", "lookdown", "lookdown").On("*", "scare", "scare").On("*", "endscare", "idle")
                .On("*", "phone", "phone").On("*", "fall", "fall").On("*", "falldown", "falldown");
        }

        /// <summary>Susan after the drop (Part3s2's sussan_part2): climbing down, the cart, the fall.</summary>
        public static RuntimeAnimatorController SusanDrop()
        {
            var c = New("susan_drop");
            c.State("idle", 1, 0, true);
            c.State("down", 2, 0, true);
            c.State("lookaround", 2, 0, true);
            c.State("scare", 1, 0, true);
            // "roll" is the one state here with a length of 0.5, and it names "run" as its fifth
            // argument. "run" has the highest third argument here, 2.5, the same as Part 4's run.
            c.State("roll", 0.5f, 0, true, "run");
            c.State("run", 1, 2.5f, true);
            c.State("coungh", 2, 0, true);
            c.State("die", 2, 0, true);
            c.State("look2", 1, 0, true);
            c.State("ready", 1, 0, true);
            c.State("fall", 2, 0, true);
            // "restart" sends Susan back to "idle". It is a trigger on this controller and is
            // separate from the Part3.RestartSussan call that Story makes through a gaze.
            return c.On("*", "begindown", "down").On("*", "lookaround", "lookaround").On("*", "scare", "scare")
                .On("*", "roll", "roll").On("*", "coungh", "coungh").On("*", "die", "die").On("*", "restart", "idle")
                .On("*", "look2", "look2").On("*", "ready", "ready").On("*", "fall", "fall");
        }

        /// <summary>Susan by the portal (Part3s2's sussan_part3).</summary>
        public static RuntimeAnimatorController SusanPortal()
        {
            var c = New("susan_portal");
            c.State("float", 1, 0, true);
            c.State("begin", 2, 0, true);
            // "float" is listed first. "begin" is the only trigger, and it is the same word the
            // Portal controller uses to open.
            return c.On("*", "begin", "begin");
        }

        /// <summary>Dan in scene 0: idle, the "ok" with its pointing, the walks.</summary>
        public static RuntimeAnimatorController Dan(Transform okTarget)
        {
            var c = New("dan");
            c.State("idle", 1, 0, true);
            c.State("Walk", 1, 1f, true);
            c.State("idle1", 1, 0, true);
            // okTarget reaches the scene only through OkRotation.target. "ok", "point_up" and
            // "point_down" each name the next state in the chain as their fifth argument, and the
            // chain ends in "idle".
            c.State("ok", 1, 0, true, "point_up").With(new OkRotation { target = okTarget });
            c.State("point_up", 1, 0, true, "point_down").With(new b_señalar_up());
            c.State("point_down", 1, 0, true, "idle").With(new b_señalar_down());
            // Only "walk", "idle1" and "ok" are triggers. No trigger leads to "idle"; it is
            // reached only at the end of the pointing chain.
            return c.On("*", "walk", "Walk").On("*", "idle1", "idle1").On("*", "ok", "ok");
        }

        /// <summary>Dan after the police car (Part4's dan_part4): knocked back, then walking off.</summary>
        public static RuntimeAnimatorController DanPart4()
        {
            // This name is the one Story.Triggers checks. On the first frame Dan's animator holds
            // it, Story runs JointForward.Desactive and the JointRotation hand and head calls.
            var c = New("dan_part4");
            // The first state, "idle", has a third argument of 1.5, unlike the idle states of the
            // other controllers, which have 0.
            c.State("idle", 1, 1.5f, true);
            c.State("stand", 1, 0, true);
            c.State("talk", 2, 0, true);
            c.State("walk", 1, 1f, true);
            // "stoprun", "endpolice" and "stoptalk" all lead to "stand"; "endscene1" starts the
            // walk.
            return c.On("*", "stoprun", "stand").On("*", "endpolice", "stand").On("*", "talk", "talk")
                .On("*", "stoptalk", "stand").On("*", "endscene1", "walk");
        }

        /// <summary>Dan in scene 2: the walks, looking down at the bats, the dodge, looking into the hole.</summary>
        public static RuntimeAnimatorController DanScene2()
        {
            var c = New("dan_sc2_part1");
            c.State("idle", 1, 0, true);
            c.State("Walk", 1, 1f, true);
            c.State("idle1", 1, 0, true);
            c.State("lookdown", 1.5f, 0, true);
            // "dodge" returns to "idle1" through its fifth argument. "up_cam" is the trigger that
            // leads back to "idle" after "down_cam" has led to "lookdown".
            c.State("dodge", 1, 0, true, "idle1");
            c.State("lookfall", 2, 0, true);
            return c.On("*", "walk", "Walk").On("*", "idle1", "idle1").On("*", "down_cam", "lookdown")
                .On("*", "up_cam", "idle").On("*", "throw", "dodge").On("*", "lookfall", "lookfall");
        }

        /// <summary>The drunk: sitting with his bottle, walking in, drinking, throwing, walking off.</summary>
        public static RuntimeAnimatorController Drunk()
        {
            var c = New("drunk");
            // "sit" is eight long and carries seven events, the last of them "active_par" at 7.
            // "driking" and "endDriking" appear on both "sit" and "drink".
            c.State("sit", 8, 0, true).Event(0, "initPos").Event(0.2f, "bottle").Event(1, "driking")
                .Event(2.5f, "endDriking").Event(4, "yawn").Event(5.5f, "sleep").Event(7, "active_par");
            // "standup" goes on to "walk". Scenes gives the drunk's WalkGiroTo the state "walk"
            // and the end_state "stop", and the "stop" trigger here leads to "idle", the state
            // GiroWalk is given.
            c.State("standup", 1, 0, true, "walk").Event(0.1f, "endSit").Event(0.6f, "endPos");
            c.State("walk", 1, 1f, true);
            c.State("idle", 1, 0, true);
            c.State("drink", 2, 0, true, "idle").Event(0.2f, "driking").Event(1.5f, "endDriking");
            // "throw_cam" at 1.2 fires 0.05 before "throw_bottle" at 1.25, after "begin_throw" and
            // "overthrow".
            c.State("throw", 2.5f, 0, true, "idle").Event(0.3f, "begin_throw").Event(0.5f, "overthrow")
                .Event(1.2f, "throw_cam").Event(1.25f, "throw_bottle");
            c.State("laugh", 2, 0, true, "idle").Event(0.3f, "dance");
            c.State("walkoff", 1, 1f, true).Event(0.1f, "stunned");
            // "drinking" is the trigger into "drink", while "driking" is the event name. "dan"
            // leads to "laugh", and "sussan" leads to "walkoff", the name_state Scenes gives the
            // drunk's Walktopath.
            return c.On("*", "begin", "standup").On("*", "stop", "idle").On("*", "drinking", "drink")
                .On("*", "throw", "throw").On("*", "dan", "laugh").On("*", "repeat", "idle").On("*", "sussan", "walkoff");
        }

        /// <summary>The police car's skid, with the events the scene calls on Police.</summary>
        public static RuntimeAnimatorController Police()
        {
            var c = New("police");
            c.State("idle");
            // Four events at 0.5, 1, 4 and 6 on a state ten long. Scenes.Scene00 puts this
            // controller on the Animator of the police car.
            c.State("derrape", 10).Event(0.5f, "down").Event(1, "viewcar").Event(4, "notviewplayer").Event(6, "endpolice");
            return c.On("*", "derrape", "derrape");
        }

        /// <summary>
        /// Scene03 gives this controller to the Rocks object's SceneRock. "destroy" is both the
        /// trigger and the state.
        /// </summary>
        public static RuntimeAnimatorController Rocks()
        {
            var c = New("rocks");
            c.State("idle");
            c.State("destroy", 2);
            return c.On("*", "destroy", "destroy");
        }

        public static RuntimeAnimatorController Portal()
        {
            var c = New("portal");
            c.State("idle");
            // "open" is forty long, and its one event, PlayEffect2, fires halfway through at 20.
            // The trigger that leads there is "begin".
            c.State("open", 40).Event(20, "PlayEffect2");
            return c.On("*", "begin", "open");
        }
    }
}
