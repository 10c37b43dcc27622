// Stand-in for NGUI's UIButtonColor (not the toolkit itself): the base of buttons, holding the
// colour of their normal state.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    [SerializeField] Color mDefaultColor = Color.white;

    public Color defaultColor { get { return mDefaultColor; } set { mDefaultColor = value; } }
}
