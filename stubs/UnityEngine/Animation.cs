// Stand-in for the Unity engine (UnityEngine): Animator as a tiny state controller, StateMachineBehaviour, legacy Animation and clips.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Motion : Object { }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public sealed class AnimationClip : Motion
    {
        public AnimationClip() { }
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
        public float length { get; set; }
        public bool legacy { get; set; } = true;
        public WrapMode wrapMode { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public float normalizedTime { get; internal set; }
        public float length { get; internal set; }
        public float speed { get; internal set; }
        public int shortNameHash => Animator.StringToHash(name ?? "");
        public int fullPathHash => Animator.StringToHash("Base Layer." + name);
        public bool IsName(string n) => n == name || n == "Base Layer." + name;
        /// <summary>
        /// IsTag is always false in this stub, unlike Unity, which matches the state's tag.
        /// </summary>
        public bool IsTag(string tag) => false;
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public enum AvatarIKGoal { LeftFoot, RightFoot, LeftHand, RightHand }

    // The controller asset is the host's: it adds transitions, timed exits and state behaviours.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly List<string> triggers = new List<string>();
        readonly Dictionary<int, float> weights = new Dictionary<int, float>();
        readonly List<(string from, string trigger, string to)> transitions = new List<(string, string, string)>();
        readonly List<(string from, float length, string to)> exits = new List<(string, float, string)>();
        readonly List<(string state, StateMachineBehaviour behaviour)> behaviours = new List<(string, StateMachineBehaviour)>();
        float stateTime;

        public float speed { get; set; } = 1f;
        public bool applyRootMotion { get; set; }
        public string CurrentState { get; private set; } = "";
        /// <summary>
        /// layerCount comes from the highest layer given a weight, and is at least 1; Unity takes
        /// it from the controller.
        /// </summary>
        public int layerCount => Math.Max(1, weights.Keys.DefaultIfEmpty(0).Max() + 1);

        // ---- host setup ----
        public void AddTransition(string from, string trigger, string to) => transitions.Add((from, trigger, to));
        public void AddExit(string from, float length, string to) => exits.Add((from, length, to));
        public void AddBehaviour(string state, StateMachineBehaviour b) => behaviours.Add((state, b));
        // The bool parameters set so far, as the Animator window shows them.
        public IEnumerable<KeyValuePair<string, bool>> Bools => bools;

        public static int StringToHash(string name) { unchecked { int h = 17; foreach (var ch in name) h = h * 31 + ch; return h; } }

        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetFloat(string name, float value, float dampTime, float deltaTime) => floats[name] = dampTime > 0 ? Mathf.Lerp(GetFloat(name), value, deltaTime / dampTime) : value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.GetValueOrDefault(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetTrigger(string name) { if (!triggers.Contains(name)) triggers.Add(name); }
        public void ResetTrigger(string name) => triggers.Remove(name);
        public bool IsTriggerSet(string name) => triggers.Contains(name);
        public void SetLayerWeight(int layerIndex, float weight) => weights[layerIndex] = weight;
        public float GetLayerWeight(int layerIndex) => weights.TryGetValue(layerIndex, out var w) ? w : layerIndex == 0 ? 1 : 0;
        public void Rebind() { }
        /// <summary>
        /// The IK and look-at setters do nothing here, while Unity applies these goals to the
        /// humanoid pose during the IK pass.
        /// </summary>
        public void SetLookAtPosition(Vector3 lookAtPosition) { }
        public void SetLookAtWeight(float weight) { }
        public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition) { }
        public void SetIKPositionWeight(AvatarIKGoal goal, float value) { }
        public void SetIKRotation(AvatarIKGoal goal, Quaternion goalRotation) { }
        public void SetIKRotationWeight(AvatarIKGoal goal, float value) { }

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (stateName != CurrentState || !float.IsNegativeInfinity(normalizedTime)) ChangeState(stateName);
        }
        /// <summary>
        /// CrossFade switches state at once, with no blend, and IsInTransition is always false. In
        /// Unity a cross-fade takes time and reports a transition while it runs.
        /// </summary>
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1) => ChangeState(stateName);
        /// <summary>
        /// The layer index is ignored here: every layer reports the one current state.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => Info();
        public bool IsInTransition(int layerIndex) => false;

        AnimatorStateInfo Info()
        {
            // A state's length here is the time of its first timed exit, else 1, not a clip length
            // as in Unity: Dive gives 1, Lying gives 1 and GettingUp gives 1.5.
            float len = exits.Where(e => e.from == CurrentState).Select(e => e.length).DefaultIfEmpty(1f).First();
            return new AnimatorStateInfo { name = CurrentState, length = len, speed = speed, normalizedTime = len > 0 ? stateTime / len : 0 };
        }
        void ForState(string state, Action<StateMachineBehaviour> call)
        {
            foreach (var (s, b) in behaviours.ToArray())
                if (s == state)
                    try { call(b); } catch (Exception e) { Engine.Error(e); }
        }
        void ChangeState(string state)
        {
            var info = Info();
            if (CurrentState != "") ForState(CurrentState, b => b.OnStateExit(this, info, 0));
            CurrentState = state;
            stateTime = 0;
            info = Info();
            ForState(state, b => b.OnStateEnter(this, info, 0));
        }

        internal override void Tick(float dt)
        {
            stateTime += dt * speed;
            foreach (var (from, trigger, to) in transitions)
                if ((from == "" || from == CurrentState) && triggers.Contains(trigger))
                {
                    triggers.Remove(trigger);
                    ChangeState(to);
                    break;
                }
            foreach (var (from, length, to) in exits)
                if (from == CurrentState && stateTime >= length) { ChangeState(to); break; }
            var info = Info();
            ForState(CurrentState, b => b.OnStateUpdate(this, info, 0));
        }
    }

    public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class TrackedReference { }

    public sealed class AnimationState : TrackedReference
    {
        public AnimationClip clip { get; internal set; }
        public string name { get; set; }
        public float time { get; set; }
        public float speed { get; set; } = 1f;
        public float weight { get; set; } = 1f;
        public bool enabled { get; set; }
        public WrapMode wrapMode { get; set; }
        public float length => clip.length;
        public float normalizedTime { get => length > 0 ? time / length : 0; set => time = value * length; }
        internal bool Loops => wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever;
    }

    // Legacy animation: named clips; a clip plays until its length has passed (looping clips until stopped).
    public sealed class Animation : Behaviour, IEnumerable
    {
        readonly List<AnimationState> states = new List<AnimationState>();
        readonly List<AnimationState> queue = new List<AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }
        public bool isPlaying => states.Any(s => s.enabled);
        public AnimationState this[string name] => states.Find(s => s.name == name);
        public IEnumerator GetEnumerator() => states.ToList().GetEnumerator();
        public int GetClipCount() => states.Count;

        public void AddClip(AnimationClip clip, string newName)
        {
            states.RemoveAll(s => s.name == newName);
            states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip.wrapMode != WrapMode.Default ? clip.wrapMode : wrapMode });
            if (this.clip is null) this.clip = clip;
        }
        public void RemoveClip(string clipName) => states.RemoveAll(s => s.name == clipName);
        public AnimationClip GetClip(string name) => this[name]?.clip;

        public bool Play() => clip is not null && Play(states.Find(s => ReferenceEquals(s.clip, clip))?.name ?? "");
        public bool Play(PlayMode mode) => Play();
        public bool Play(string animation, PlayMode mode = PlayMode.StopSameLayer)
        {
            var s = this[animation];
            if (s == null) return false;
            queue.Clear();
            foreach (var o in states) if (o != s) { o.enabled = false; o.time = 0; }
            if (!s.enabled) Start(s);
            return true;
        }
        /// <summary>
        /// CrossFade here plays the clip at once with no fade, unlike Unity's legacy Animation.
        /// </summary>
        public void CrossFade(string animation, float fadeLength = 0.3f, PlayMode mode = PlayMode.StopSameLayer) => Play(animation);
        public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer)
        {
            var s = this[animation];
            if (s == null) return null;
            if (queue == QueueMode.PlayNow || !isPlaying) Start(s);
            else this.queue.Add(s);
            return s;
        }
        public bool IsPlaying(string name) => this[name]?.enabled == true;
        public void Stop() { queue.Clear(); foreach (var s in states) { s.enabled = false; s.time = 0; } }
        public void Stop(string name) { var s = this[name]; if (s != null) { s.enabled = false; s.time = 0; } }
        public void Rewind() { foreach (var s in states) s.time = 0; }
        /// <summary>
        /// Sample does nothing here; Unity applies the current states' pose at once.
        /// </summary>
        public void Sample() { }

        void Start(AnimationState s) { s.time = 0; s.enabled = true; }

        internal override void Hook(string message)
        {
            if (message == "OnEnable" && playAutomatically && !isPlaying) Play();
        }
        internal override void Tick(float dt)
        {
            foreach (var s in states.Where(s => s.enabled).ToList())
            {
                s.time += dt * s.speed;
                if (!s.Loops && s.time >= s.length) { s.enabled = false; s.time = 0; }
            }
            if (!isPlaying && queue.Count > 0) { Start(queue[0]); queue.RemoveAt(0); }
        }
    }
}
