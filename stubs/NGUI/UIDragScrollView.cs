// Stand-in for NGUI's UIDragScrollView (not the toolkit itself): marks an object whose drags scroll
// a scroll view; no touches are read here, so it holds its scroll view only.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
