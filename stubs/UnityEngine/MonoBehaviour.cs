// Stands in for Unity's MonoBehaviour: coroutines, Invoke timers and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awoken, onEnabledCalled, started;

        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);
        Coroutine Run(IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (isDead || go == null || !go.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, methodName);
            EngineLoop.coroutines.Add(c);
            c.Advance();
            return c;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            var m = Messages.Find(GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
                return null;
            }
            return Run((IEnumerator)Messages.Invoke(this, m), methodName);
        }
        public void StopCoroutine(string methodName) { foreach (Coroutine c in Mine()) if (c.methodName == methodName) c.done = true; }
        public void StopAllCoroutines() { foreach (Coroutine c in Mine()) c.done = true; }
        IEnumerable<Coroutine> Mine() => EngineLoop.coroutines.Where(c => ReferenceEquals(c.owner, this));

        public void Invoke(string methodName, float time)
            => EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, due = Time.time + time });
        public void CancelInvoke() => EngineLoop.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
        public void CancelInvoke(string methodName) => EngineLoop.invokes.RemoveAll(i => ReferenceEquals(i.owner, this) && i.method == methodName);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // A running coroutine: a stack of enumerators (nested ones on top) and what the top one waits for.
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly List<IEnumerator> stack = new List<IEnumerator>();
        internal string methodName;
        internal object wait;
        internal float resumeAt;
        internal int yieldFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
            stack.Add(routine);
        }

        internal bool Ready()
        {
            if (Time.frameCount <= yieldFrame) return false;
            switch (wait)
            {
                case WaitForSeconds _: return Time.time >= resumeAt - Time.Slack;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                // Any other yielded object, null included, resumes on the next frame whatever its
                // type, whereas Unity gives some of its other yield instructions their own timing.
                default: return true;
            }
        }

        // Runs the top enumerator until it yields something to wait for or the whole stack ends.
        internal void Advance()
        {
            while (!done)
            {
                if (owner.isDead) { done = true; return; }
                IEnumerator top = stack[stack.Count - 1];
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); done = true; return; }
                if (done) return;
                if (!moved)
                {
                    stack.RemoveAt(stack.Count - 1);
                    if (stack.Count == 0) done = true;
                    continue;
                }
                object cur = top.Current;
                if (cur is IEnumerator nested) { stack.Add(nested); continue; }
                wait = cur;
                yieldFrame = Time.frameCount;
                if (cur is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }
}
