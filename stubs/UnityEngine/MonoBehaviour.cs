// Stand-in for the Unity engine (UnityEngine): MonoBehaviour (messages, Invoke, coroutines) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout { get; set; } = true;

        internal override bool Message(string name, object[] args, bool any) => Engine.Call(this, name, args, any);

        public static void print(object message) => Engine.Record("log", message?.ToString() ?? "Null");

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            if (Engine.FindMethod(GetType(), methodName, 0) == null)
            {
                Engine.Record("warn", "Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            Engine.invokes.Add(new InvokeEntry { owner = this, name = methodName, due = Engine.time + Math.Max(time, 0), rate = repeatRate });
        }
        public void CancelInvoke() { foreach (var i in Mine()) i.cancelled = true; }
        public void CancelInvoke(string methodName) { foreach (var i in Mine()) if (i.name == methodName) i.cancelled = true; }
        public bool IsInvoking() => Mine().Any();
        public bool IsInvoking(string methodName) => Mine().Any(i => i.name == methodName);
        IEnumerable<InvokeEntry> Mine() => Engine.invokes.Where(i => ReferenceEquals(i.owner, this) && !i.cancelled);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!gameObject.activeInHierarchy)
            {
                Engine.Record("error", "Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = this, routine = routine };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            Engine.Advance(co);
            return co;
        }
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            var m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1);
            if (m == null) { Engine.Record("error", "Coroutine '" + methodName + "' couldn't be started!"); return null; }
            var co = StartCoroutine((IEnumerator)m.Invoke(this, value == null ? null : new[] { value }));
            if (co != null) co.methodName = methodName;
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
        /// <summary>
        /// Stops every coroutine whose outer routine is this enumerator, whatever behaviour started
        /// it, unlike Unity, where StopCoroutine acts only on coroutines of the behaviour it is
        /// called on.
        /// </summary>
        public void StopCoroutine(IEnumerator routine) { foreach (var co in Engine.coroutines) if (co.routine == routine) co.done = true; }
        public void StopCoroutine(string methodName) { foreach (var co in Engine.coroutines) if (ReferenceEquals(co.owner, this) && co.methodName == methodName) co.done = true; }
        public void StopAllCoroutines() { foreach (var co in Engine.coroutines) if (ReferenceEquals(co.owner, this)) co.done = true; }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string methodName;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
        internal bool Ready => frame != Time.frameCount && wait switch
        {
            WaitForSeconds _ => Engine.time >= until,
            WaitForSecondsRealtime _ => Engine.unscaledTime >= until,
            Coroutine c => c.done,
            CustomYieldInstruction c => !c.keepWaiting,
            AsyncOperation op => op.isDone,
            _ => true,
        };
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public void Reset() { }
    }
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        internal float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
        /// <summary>
        /// Always false in this stub, unlike Unity, where keepWaiting stays true until the
        /// real-time delay has passed; the wait here comes only from the WaitForSecondsRealtime
        /// case in Coroutine.Ready, so reading keepWaiting or calling MoveNext directly ends at
        /// once.
        /// </summary>
        public override bool keepWaiting => false;
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
    }
}
