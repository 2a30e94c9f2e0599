// Stand-in for Unity's Coroutine and yield instructions (UnityEngine), for running the game's scripts
// without Unity. The scheduler that resumes them is in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Yield instructions and the state of a running coroutine: a Coroutine runs a stack of
    /// enumerators, pushing a yielded IEnumerator and running it at once, popping one that ends and
    /// stopping when none is left; Ready then tells, per frame or at end of frame, whether the wait
    /// for the last yielded value is over, never in the frame it was yielded except for
    /// WaitForEndOfFrame.
    /// </summary>
    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime;
        float until = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public override bool keepWaiting
        {
            get
            {
                if (until < 0f)
                {
                    until = Time.realtimeSinceStartup + waitTime;
                }
                if (Time.realtimeSinceStartup < until)
                {
                    return true;
                }
                until = -1f;
                return false;
            }
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool finished;
        object waitingFor;
        float resumeAt;
        int yieldedFrame;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
            stack.Push(routine);
        }

        internal bool Runs(IEnumerator r)
        {
            return ReferenceEquals(routine, r);
        }

        internal void Stop()
        {
            finished = true;
            owner.coroutines.Remove(this);
            Scheduler.Remove(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            if (waitingFor is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || Time.frameCount <= yieldedFrame)
            {
                return false;
            }
            if (waitingFor is WaitForSeconds)
            {
                return Time.time >= resumeAt;
            }
            if (waitingFor is Coroutine other)
            {
                return other.finished;
            }
            if (waitingFor is WWW www)
            {
                www.WaitUntilDone();
                return true;
            }
            if (waitingFor is AsyncOperation operation)
            {
                return operation.isDone;
            }
            return true;
        }

        internal void Advance()
        {
            while (!finished)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop();
                    return;
                }
                if (finished)
                {
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        Stop();
                        return;
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingFor = current;
                yieldedFrame = Time.frameCount;
                if (current is WaitForSeconds wait)
                {
                    resumeAt = Time.time + wait.seconds;
                }
                return;
            }
        }
    }
}
