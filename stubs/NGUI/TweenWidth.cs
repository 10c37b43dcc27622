// Stand-in for NGUI's TweenWidth (not the toolkit itself): tweens the width of the object's widget.
using UnityEngine;

public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.width = Mathf.RoundToInt(from * (1f - factor) + to * factor);
    }
}
