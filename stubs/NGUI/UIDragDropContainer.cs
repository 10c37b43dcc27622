// Stand-in for NGUI's UIDragDropContainer (not the toolkit itself): a drop surface; items dropped
// on it move under reparentTarget (or under the container when that is not set).
using UnityEngine;

public class UIDragDropContainer : MonoBehaviour
{
    public Transform reparentTarget;
}
