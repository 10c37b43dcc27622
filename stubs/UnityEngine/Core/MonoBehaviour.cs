// Stand-in for Unity's UnityEngine.MonoBehaviour (not the engine): the base of game scripts,
// with coroutines and Invoke; its messages (Awake, Start, Update ...) are sent by the stand-in's player loop.
using System.Collections;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;
        // OnEnable was sent and no OnDisable since: a walk that meets it again sends none.
        internal bool enableSent;

        public Coroutine StartCoroutine(IEnumerator routine) { return Scheduler.Start(this, routine); }

        // Starts the method of that name (returning IEnumerator) as a coroutine.
        public Coroutine StartCoroutine(string methodName) { return StartNamed(methodName, Messages.Call(this, methodName)); }

        public Coroutine StartCoroutine(string methodName, object value) { return StartNamed(methodName, Messages.Call(this, methodName, value)); }

        Coroutine StartNamed(string methodName, object started)
        {
            IEnumerator routine = started as IEnumerator;
            if (routine == null)
            {
                Host.Log("Coroutine '" + methodName + "' couldn't be started on " + name);
                return null;
            }
            Coroutine c = Scheduler.Start(this, routine);
            if (c != null)
                c.methodName = methodName;
            return c;
        }

        public void StopCoroutine(IEnumerator routine) { Scheduler.Stop(this, routine, null, null); }

        public void StopCoroutine(Coroutine routine) { Scheduler.Stop(this, null, routine, null); }

        public void StopCoroutine(string methodName) { Scheduler.Stop(this, null, null, methodName); }

        public void StopAllCoroutines() { Scheduler.StopAll(this); }

        public void Invoke(string methodName, float time) { Scheduler.AddInvoke(this, methodName, time, -1f); }

        public void InvokeRepeating(string methodName, float time, float repeatRate) { Scheduler.AddInvoke(this, methodName, time, repeatRate); }

        public void CancelInvoke() { Scheduler.CancelInvoke(this, null); }

        public void CancelInvoke(string methodName) { Scheduler.CancelInvoke(this, methodName); }

        public bool IsInvoking() { return Scheduler.IsInvoking(this, null); }

        public bool IsInvoking(string methodName) { return Scheduler.IsInvoking(this, methodName); }

    }
}
