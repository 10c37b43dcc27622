// Stand-in for NGUI's UIRoot (not the toolkit itself): the top of a UI hierarchy; every enabled
// root is in `list`. Screens are laid out pixel for pixel here, so one screen pixel is one UI unit.
using System.Collections.Generic;
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public static List<UIRoot> list = new List<UIRoot>();

    /// <summary>UI units per screen pixel.</summary>
    public float pixelSizeAdjustment { get { return 1f; } }

    void OnEnable() { if (!list.Contains(this)) list.Add(this); }

    void OnDisable() { list.Remove(this); }
}
