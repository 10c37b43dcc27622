// Stand-in for NGUI's UIRect (not the toolkit itself): the base of widgets and panels, with anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    /// <summary>One side's anchor: the target it follows and the offset from it, held as set.</summary>
    public class AnchorPoint
    {
        public Transform target;
        public int absolute = 0;
        internal UIRect owner;
    }

    // Anchors are plain objects, which a clone (Instantiate) would share with its original: each
    // rect takes its own copy on first use.
    AnchorPoint mLeft = new AnchorPoint();
    AnchorPoint mRight = new AnchorPoint();
    AnchorPoint mBottom = new AnchorPoint();
    AnchorPoint mTop = new AnchorPoint();

    public AnchorPoint leftAnchor { get { return Own(ref mLeft); } }
    public AnchorPoint rightAnchor { get { return Own(ref mRight); } }
    public AnchorPoint bottomAnchor { get { return Own(ref mBottom); } }
    public AnchorPoint topAnchor { get { return Own(ref mTop); } }

    AnchorPoint Own(ref AnchorPoint anchor)
    {
        if (!ReferenceEquals(anchor.owner, this))
        {
            anchor = new AnchorPoint { target = anchor.target, absolute = anchor.absolute, owner = this };
        }
        return anchor;
    }

    public GameObject cachedGameObject { get { return gameObject; } }
    public Transform cachedTransform { get { return transform; } }

    public abstract float alpha { get; set; }

    /// <summary>Corners in world space: bottom-left, top-left, top-right, bottom-right.</summary>
    public abstract Vector3[] worldCorners { get; }

    /// <summary>Whether any side follows a target.</summary>
    public bool isAnchored
    {
        get { return leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null; }
    }

    /// <summary>There is no screen layout here: anchors keep the values set on them.</summary>
    public void UpdateAnchors() { }

    public void ResetAndUpdateAnchors() { }
}
