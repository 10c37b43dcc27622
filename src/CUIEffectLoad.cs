/*
 * Data for one UI effect load request. bTop defaults to true.
 */
using UnityEngine;

public class CUIEffectLoad
{
    public GameObject goParent;
    public string strUIEffectName = string.Empty;
    public bool bTop = true;
    public int nLoadNumber;
}
