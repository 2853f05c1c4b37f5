// Plain stand-in for Unity's engine (UnityEngine): the Animator and an animator controller that
// the host fills with states (length, root-motion speed, IK pass, state behaviours, animation
// events) and transitions by trigger. Poses nothing: it keeps the IK and look-at values it is given.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) => this.name == name;
    }

    /// <summary>A state of the host's controller; events are (seconds into the state, method name).</summary>
    public class AnimatorState
    {
        public string name;
        public float length = 1;
        public float speed;
        public bool ikPass;
        public string next;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public List<(float time, string method)> events = new List<(float, string)>();
    }

    public class RuntimeAnimatorController : Object
    {
        public string entry;
        public readonly Dictionary<string, AnimatorState> states = new Dictionary<string, AnimatorState>();
        /// <summary>From state ("*" for any state), trigger, to state.</summary>
        public readonly List<(string from, string trigger, string to)> transitions = new List<(string, string, string)>();

        /// <summary>Adds a state; `next` is taken when the state has played once.</summary>
        public AnimatorState State(string name, float length = 1, float speed = 0, bool ikPass = false, string next = null)
        {
            var s = new AnimatorState { name = name, length = length, speed = speed, ikPass = ikPass, next = next };
            states[name] = s;
            entry ??= name;
            return s;
        }

        public RuntimeAnimatorController On(string from, string trigger, string to)
        {
            transitions.Add((from, trigger, to));
            return this;
        }
    }

    public class Animator : Behaviour
    {
        RuntimeAnimatorController controller;
        AnimatorState current;
        float timeInState;
        readonly List<string> triggers = new List<string>();
        bool stopped;
        public bool applyRootMotion;

        public Vector3 lookAtPosition { get; private set; }
        public float lookAtWeight { get; private set; }
        public readonly Dictionary<AvatarIKGoal, Vector3> ikPosition = new Dictionary<AvatarIKGoal, Vector3>();
        public readonly Dictionary<AvatarIKGoal, float> ikPositionWeight = new Dictionary<AvatarIKGoal, float>();
        public readonly Dictionary<AvatarIKGoal, Quaternion> ikRotation = new Dictionary<AvatarIKGoal, Quaternion>();
        public readonly Dictionary<AvatarIKGoal, float> ikRotationWeight = new Dictionary<AvatarIKGoal, float>();

        /// <summary>Setting a controller enters its entry state.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set
            {
                controller = value;
                triggers.Clear();
                current = null;
                if (value != null && value.entry != null) Enter(value.entry);
            }
        }

        public void SetTrigger(string name) => triggers.Add(name);
        public void Stop() => stopped = true;

        /// <summary>
        /// The layer index is ignored, so every call reads the one state machine, whereas Unity
        /// keeps a state per layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info();

        AnimatorStateInfo Info() => current == null ? new AnimatorStateInfo { name = "" } :
            new AnimatorStateInfo { name = current.name, normalizedTime = timeInState / current.length };

        public void SetLookAtPosition(Vector3 p) => lookAtPosition = p;
        public void SetLookAtWeight(float w) => lookAtWeight = w;
        public void SetIKPosition(AvatarIKGoal goal, Vector3 p) => ikPosition[goal] = p;
        public void SetIKPositionWeight(AvatarIKGoal goal, float w) => ikPositionWeight[goal] = w;
        public void SetIKRotation(AvatarIKGoal goal, Quaternion r) => ikRotation[goal] = r;
        public void SetIKRotationWeight(AvatarIKGoal goal, float w) => ikRotationWeight[goal] = w;

        void Enter(string state)
        {
            if (current != null)
                foreach (StateMachineBehaviour b in current.behaviours) b.OnStateExit(this, Info(), 0);
            current = controller.states[state];
            timeInState = 0;
            foreach (StateMachineBehaviour b in current.behaviours) b.OnStateEnter(this, Info(), 0);
        }

        /// <summary>One animator step: a set trigger's transition, time, root motion, events, IK pass.</summary>
        internal void Step(float dt)
        {
            if (current == null || stopped) return;
            RuntimeAnimatorController c = controller;
            var t = c.transitions.FirstOrDefault(x => (x.from == current.name || x.from == "*") && triggers.Contains(x.trigger));
            // Triggers that no transition used are dropped at each step; in Unity a trigger stays
            // set until a transition consumes it or it is reset.
            triggers.Clear();
            // The switch is instant, so the old state's OnStateExit and the new state's
            // OnStateEnter run in the same step; Unity blends over the transition's duration and
            // calls OnStateExit when the blend ends.
            if (t.to != null) Enter(t.to);
            else if (current.next != null && timeInState >= current.length) Enter(current.next);
            AnimatorState s = current;
            float before = timeInState;
            timeInState += dt;
            // Root motion here is a fixed forward speed per state, not the motion taken from the
            // clip as in Unity.
            if (applyRootMotion && s.speed != 0) transform.position += transform.forward * (s.speed * dt);
            foreach (var e in s.events.Where(e => e.time >= before && e.time < timeInState).ToList())
            {
                if (controller != c || current != s || destroyed) break;
                Host.Log($"{Time.time:F2} animation event {e.method} on {name}");
                gameObject.SendMessage(e.method, null, SendMessageOptions.RequireReceiver);
            }
            if (!s.ikPass || current != s || destroyed) return;
            foreach (StateMachineBehaviour b in s.behaviours) b.OnStateIK(this, Info(), 0);
            foreach (MonoBehaviour m in gameObject.components.OfType<MonoBehaviour>().ToList())
                if (m.enabled && !m.destroyed) m.Call("OnAnimatorIK", 0);
        }
    }
}
