// Stand-in for NGUI's UIDragDropRoot (not the toolkit itself): the object dragged items move under
// while dragged (the last enabled one).
using UnityEngine;

public class UIDragDropRoot : MonoBehaviour
{
    public static Transform root;

    void OnEnable() { root = transform; }

    void OnDisable() { if (root == transform) root = null; }
}
