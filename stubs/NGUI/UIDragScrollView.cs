// Stand-in for NGUI's UIDragScrollView (not the toolkit itself): on an object a finger can touch, it
// hands the touch's press and drags to a scroll view: the one set, else the nearest one the object or
// its parents hold.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    UIScrollView Target()
    {
        if (scrollView != null) return scrollView;
        for (Transform t = transform; t != null; t = t.parent)
        {
            UIScrollView[] held = t.GetComponents<UIScrollView>();
            if (held.Length > 0) return held[0];
        }
        return null;
    }

    void OnPress(bool pressed)
    {
        UIScrollView sv = Target();
        if (sv != null && enabled && NGUITools.GetActive(gameObject)) sv.Press(pressed);
    }

    void OnDrag(Vector2 delta)
    {
        UIScrollView sv = Target();
        if (sv != null && enabled && NGUITools.GetActive(gameObject)) sv.Drag(delta);
    }
}
