// A plain stand-in for Unity's MonoBehaviour, its Invoke calls and its coroutines; EngineHost
// runs them frame by frame.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        // A disabled behaviour gets no Update or FixedUpdate.
        public bool enabled = true;
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            EngineHost.invokes.Add(new EngineHost.Invocation { behaviour = this, method = methodName, time = Time.time + time, repeatRate = -1 });
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            EngineHost.invokes.Add(new EngineHost.Invocation { behaviour = this, method = methodName, time = Time.time + time, repeatRate = repeatRate });
        }

        public void CancelInvoke()
        {
            EngineHost.invokes.RemoveAll(i => i.behaviour == this);
        }

        // Runs at once up to the first yield, then once a frame after Update.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            EngineHost.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Yielding null waits a frame, WaitForSeconds waits in scaled time, a nested IEnumerator runs
    // to its end first, and a Coroutine is waited for.
    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal readonly MonoBehaviour owner;
        internal bool done;
        internal int steppedFrame;
        private float waitUntil;
        private Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        internal void Step()
        {
            steppedFrame = Time.frameCount;
            if (Time.time < waitUntil || (waitFor != null && !waitFor.done)) return;
            waitFor = null;
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                if (!top.MoveNext())
                {
                    stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                if (top.Current is WaitForSeconds wait) waitUntil = Time.time + wait.seconds;
                else if (top.Current is Coroutine other) waitFor = other;
                return;
            }
            done = true;
        }
    }
}
