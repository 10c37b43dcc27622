/*
 * Contracts for list items, which update from data and an index and expose a cached transform, and
 * for cells, which update from data and control their visibility.
 */
using UnityEngine;

namespace MyExtensionMethod
{
    public interface IItem<in T>
    {
        Transform CacheTransform { get; }

        void UpdateData(T data, int index);
    }

    public interface ICell<in T>
    {
        void UpdateData(T data);
        void SetVisible(bool isVisible);

        bool activeSelf { get; }
    }
}
