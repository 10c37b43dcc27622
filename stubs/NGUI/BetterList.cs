// Stand-in for NGUI's BetterList<T> (not the toolkit itself): a list with a public item count `size`.
using System.Collections.Generic;

public class BetterList<T>
{
    readonly List<T> mList = new List<T>();

    public int size { get { return mList.Count; } }

    public T this[int i]
    {
        get { return mList[i]; }
    }

    public void Add(T item) { mList.Add(item); }

    public bool Remove(T item) { return mList.Remove(item); }

    public bool Contains(T item) { return mList.Contains(item); }

    /// <summary>Empties the list, keeping its storage.</summary>
    public void Clear() { mList.Clear(); }

    /// <summary>Empties the list and lets its storage go.</summary>
    public void Release()
    {
        mList.Clear();
        mList.TrimExcess();
    }
}
