// Stand-in for NGUI's EventDelegate (not the toolkit itself): a callback kept in a list
// (a button's onClick, a tween's onFinished ...) and the helpers that set, add and run such lists.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;

    public EventDelegate() { }

    public EventDelegate(Callback call) { mCallback = call; }

    public bool Execute()
    {
        if (mCallback == null) return false;
        mCallback();
        return true;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return mCallback == null;
        Callback cb = obj as Callback;
        if (cb != null) return cb.Equals(mCallback);
        EventDelegate del = obj as EventDelegate;
        return del != null && Equals(mCallback, del.mCallback);
    }

    public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : 0; }

    /// <summary>Runs every delegate of the list, in order.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate del = list[i];
            if (del != null) del.Execute();
        }
    }

    /// <summary>Makes the callback the only one of the list.</summary>
    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        EventDelegate del = new EventDelegate(callback);
        list.Clear();
        list.Add(del);
        return del;
    }

    /// <summary>Adds the callback to the list unless it is there already.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        for (int i = 0; i < list.Count; ++i)
        {
            EventDelegate d = list[i];
            if (d != null && d.Equals(callback)) return d;
        }
        EventDelegate del = new EventDelegate(callback);
        list.Add(del);
        return del;
    }
}
