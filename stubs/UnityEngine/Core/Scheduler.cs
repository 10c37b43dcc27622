// Part of the Unity stand-in (not the engine): runs coroutines and Invoke/InvokeRepeating calls
// for the player loop (StandIn.Host.Step).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.StandIn
{
    internal static class Scheduler
    {
        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeatRate;
        }

        internal enum Phase { FixedUpdate, Update, EndOfFrame }

        static readonly List<Coroutine> running = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();

        internal static void Reset()
        {
            running.Clear();
            invokes.Clear();
        }

        // Runs the routine up to its first yield; the rest follows in the frames to come.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            // Unity's StartCoroutine throws a NullReferenceException on a null routine, but this
            // stub only logs the message and returns null.
            if (routine == null)
            {
                Host.Log("StartCoroutine: routine is null on " + owner.name);
                return null;
            }
            if (owner.gameObject == null || !owner.gameObject.activeInHierarchy)
            {
                Host.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine };
            c.stack.Push(routine);
            running.Add(c);
            Advance(c);
            return c;
        }

        static void Finish(Coroutine c)
        {
            c.finished = true;
            c.stack.Clear();
            running.Remove(c);
        }

        // Moves the coroutine on until it yields something to wait for, or ends.
        static void Advance(Coroutine c)
        {
            while (!c.finished)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (System.Exception e)
                {
                    Host.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.finished)
                    return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                    {
                        Finish(c);
                        // Those waiting on it (yield return StartCoroutine(...)) go on at once.
                        foreach (Coroutine waiting in running.ToArray())
                            if (waiting.waitingFor == c && !waiting.finished)
                                Advance(waiting);
                        return;
                    }
                    continue;
                }
                object y = top.Current;
                c.waitingFor = y;
                c.resumeFrame = Time.frameCount + 1;
                if (y is WaitForSeconds)
                    c.resumeTime = Time.time + ((WaitForSeconds)y).seconds;
                else if (y is IEnumerator && !(y is CustomYieldInstruction))
                {
                    c.waitingFor = null;
                    c.stack.Push((IEnumerator)y);
                    continue;
                }
                return;
            }
        }

        static bool Ready(Coroutine c, Phase phase)
        {
            object w = c.waitingFor;
            if (w is WaitForEndOfFrame)
                return phase == Phase.EndOfFrame;
            if (w is WaitForFixedUpdate)
                return phase == Phase.FixedUpdate;
            if (phase != Phase.Update)
                return false;
            if (w is WaitForSeconds)
                return Time.time >= c.resumeTime && Time.frameCount >= c.resumeFrame;
            if (w is Coroutine)
                return ((Coroutine)w).finished;
            if (w is CustomYieldInstruction)
                return !((CustomYieldInstruction)w).keepWaiting;
            if (w is AsyncOperation)
                return ((AsyncOperation)w).isDone;
            return Time.frameCount >= c.resumeFrame;
        }

        // Resumes the coroutines whose wait is over in this phase of the frame.
        internal static void Resume(Phase phase)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (c.finished)
                    continue;
                if (!Object.IsAlive(c.owner) || c.owner.gameObject == null || !c.owner.gameObject.activeInHierarchy)
                {
                    Finish(c);
                    continue;
                }
                if (Ready(c, phase))
                    Advance(c);
            }
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine, Coroutine coroutine, string methodName)
        {
            foreach (Coroutine c in running.ToArray())
            {
                if ((object)c.owner != owner)
                    continue;
                if ((routine != null && c.root == routine) || (coroutine != null && c == coroutine)
                    || (methodName != null && c.methodName == methodName))
                    Finish(c);
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine c in running.ToArray())
                if (c.owner == (object)owner)
                    Finish(c);
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeatRate)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + delay, repeatRate = repeatRate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invokes.Exists(e => e.owner == (object)owner && (method == null || e.method == method));
        }

        // Calls the invokes that are due (once, or again every repeatRate seconds).
        internal static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e) || Time.time < e.time)
                    continue;
                if (!Object.IsAlive(e.owner))
                {
                    invokes.Remove(e);
                    continue;
                }
                if (e.repeatRate > 0f)
                    e.time += e.repeatRate;
                else
                    invokes.Remove(e);
                Messages.Call(e.owner, e.method);
            }
        }
    }
}
