// Stand-in for the game's NGUI fork's TweenRotationEx (not the toolkit itself): tweens the object's
// local rotation between two rotations along the shortest arc.
using UnityEngine;

public class TweenRotationEx : UITweener
{
    public Quaternion from = Quaternion.identity;
    public Quaternion to = Quaternion.identity;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Slerp(from, to, factor);
    }

    /// <summary>Tweens the object from its rotation to `rot`.</summary>
    public static TweenRotationEx Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotationEx comp = UITweener.Begin<TweenRotationEx>(go, duration);
        comp.from = go.transform.localRotation;
        comp.to = rot;
        return comp;
    }
}
