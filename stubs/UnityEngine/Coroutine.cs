// Stand-in for Unity's coroutines: yield null, WaitForSeconds, WaitForEndOfFrame, WaitForFixedUpdate, nested IEnumerator and Coroutine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal enum Wake { Frame, FixedUpdate, EndOfFrame }
        readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Wake wake = Wake.Frame;
        float resumeAt;
        Coroutine waitingFor;
        internal bool done;
        int startedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            this.owner = owner; root = routine; this.methodName = methodName;
            stack.Push(routine);
        }

        internal void Stop() { done = true; owner.coroutines.Remove(this); }

        internal void Tick(Wake phase)
        {
            if (done || phase != wake) return;
            if (wake == Wake.Frame && startedFrame == Time.frameCount) return;
            if (resumeAt > 0f && Time.time + 1e-5f < resumeAt) return;
            if (waitingFor != null && !waitingFor.done) return;
            Resume();
        }

        /// <summary>Runs the routine until its next yield, then decides when it wakes.</summary>
        internal void Resume()
        {
            resumeAt = 0f; waitingFor = null; wake = Wake.Frame;
            startedFrame = Time.frameCount;
            while (!done)
            {
                if (stack.Count == 0) { Stop(); return; }
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (System.Exception e) { Debug.LogException(e); Stop(); return; }
                if (done) return;
                if (!more) { stack.Pop(); continue; }
                var y = top.Current;
                if (y is WaitForSeconds) { resumeAt = Time.time + ((WaitForSeconds)y).seconds; startedFrame = -1; if (resumeAt <= Time.time) startedFrame = Time.frameCount; }
                else if (y is WaitForEndOfFrame) { wake = Wake.EndOfFrame; startedFrame = -1; }
                else if (y is WaitForFixedUpdate) wake = Wake.FixedUpdate;
                else if (y is Coroutine) waitingFor = (Coroutine)y;
                else if (y is IEnumerator) { stack.Push((IEnumerator)y); continue; }
                return;
            }
        }
    }
}
