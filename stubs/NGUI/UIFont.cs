// Stand-in for NGUI's UIFont (not the toolkit itself): a font asset, here only its dynamic font.
using UnityEngine;

public class UIFont : MonoBehaviour
{
    [SerializeField] Font mDynamicFont;

    public Font dynamicFont { get { return mDynamicFont; } set { mDynamicFont = value; } }
}
