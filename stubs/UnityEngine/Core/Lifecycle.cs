// Part of the Unity stand-in (not the engine): Awake, OnEnable and OnDisable as objects are added,
// activated, deactivated, enabled and moved in the hierarchy, in the order Unity documents.
using System.Collections;

namespace UnityEngine.StandIn
{
    internal static class Lifecycle
    {
        // A component was added to a live object: Awake (and OnEnable) now if the object is active.
        internal static void Added(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || !c.gameObject.activeInHierarchy)
                return;
            Wake(mb);
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Messages.Call(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.isDestroyed && mb.gameObject.activeInHierarchy && !mb.enableSent)
            {
                mb.enableSent = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        internal static void ChangeActive(GameObject go, bool value)
        {
            bool wasActive = go.activeInHierarchy;
            go.activeSelfFlag = value;
            bool nowActive = go.activeInHierarchy;
            if (wasActive != nowActive)
                Walk(go, nowActive, true);
        }

        // The object moved under another parent; its subtree may have become active or inactive.
        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool nowActive = go.activeInHierarchy;
            if (wasActive != nowActive)
                Walk(go, nowActive, true);
        }

        // Sends the activation (or deactivation) messages through the part of the subtree that changed.
        // Below the root, an object inactive by itself stays as it was.
        static void Walk(GameObject go, bool activated, bool root)
        {
            if (go.isDestroyed || (!root && !go.activeSelfFlag))
                return;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.isDestroyed)
                    continue;
                if (activated)
                {
                    if (go.activeInHierarchy)
                        Wake(mb);
                }
                else
                    Disable(mb);
            }
            foreach (Transform child in go.transform.ChildrenSnapshot())
                Walk(child.gameObject, activated, false);
        }

        static void Disable(MonoBehaviour mb)
        {
            Scheduler.StopAll(mb);
            if (mb.awoken && mb.enabledFlag && mb.enableSent)
            {
                mb.enableSent = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || mb.isDestroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy)
                return;
            if (b.enabledFlag)
                Wake(mb);
            else if (mb.awoken && mb.enableSent)
            {
                mb.enableSent = false;
                Messages.Call(mb, "OnDisable");
            }
        }

        // Start (which may be a coroutine), once, before the first Update.
        internal static void Start(MonoBehaviour mb)
        {
            mb.started = true;
            IEnumerator routine = Messages.Call(mb, "Start") as IEnumerator;
            if (routine != null)
                Scheduler.Start(mb, routine);
        }

        // OnDisable (if it was enabled in an active object) and OnDestroy (if it had woken).
        internal static void Destroying(MonoBehaviour mb, bool wasActive)
        {
            if (mb.isDestroyed)
                return;
            if (wasActive && mb.awoken && mb.enabledFlag && mb.enableSent)
            {
                mb.enableSent = false;
                Messages.Call(mb, "OnDisable");
            }
            if (mb.awoken)
                Messages.Call(mb, "OnDestroy");
        }
    }
}
