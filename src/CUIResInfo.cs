/*
 * Holds a named UI resource's atlas, font and a float time value.
 */
using UnityEngine;

public class CUIResInfo
{
    public UIAtlas uiAtlas;
    public UIFont uiFont;
    public string strResName = string.Empty;
    public float fTime;
}
