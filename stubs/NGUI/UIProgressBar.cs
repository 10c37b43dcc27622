// Stand-in for NGUI's UIProgressBar (not the toolkit itself): holds a value from 0 to 1 (snapped
// to numberOfSteps when set) and runs its onChange list when the value changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();

    /// <summary>How many values the bar can take (0 or 1: any value).</summary>
    public int numberOfSteps = 0;

    [SerializeField] float mValue = 1f;

    public float value
    {
        get
        {
            if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
            return mValue;
        }
        set
        {
            float before = this.value;
            mValue = Mathf.Clamp01(value);
            if (before == this.value) return;
            EventDelegate.Execute(onChange);
        }
    }
}
