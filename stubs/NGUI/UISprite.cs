// Stand-in for NGUI's UISprite (not the toolkit itself), as the game's fork has it: a sprite widget
// with the fork's sResource field (the name of the atlas asset CUIManager loads for it).
using UnityEngine;

public class UISprite : UIWidget
{
    /// <summary>Name of the atlas resource the sprite's panel loads ("" when none).</summary>
    public string sResource = "";

    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName = "";
    [SerializeField] float mFillAmount = 1f;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}
