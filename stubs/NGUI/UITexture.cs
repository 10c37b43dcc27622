// Stand-in for NGUI's UITexture (not the toolkit itself), as the game's fork has it: a texture widget
// with the fork's sResource field (the path of the texture CUIManager loads for it).
using UnityEngine;

public class UITexture : UIWidget
{
    /// <summary>Path of the texture resource the texture's panel loads ("" when none).</summary>
    public string sResource = "";

    [SerializeField] Texture mTexture;
    [SerializeField] Material mMat;
    [SerializeField] Shader mShader;

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

    public Material material { get { return mMat; } set { mMat = value; } }

    public Shader shader { get { return mShader; } set { mShader = value; } }
}
