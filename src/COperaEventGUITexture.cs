/*
 * Rescales a GUITexture's pixel inset on every enable by Screen.width / 1136, always starting from
 * the inset captured in Awake.
 */
using UnityEngine;

public class COperaEventGUITexture : MonoBehaviour 
{
    private GUITexture m_guiTexture;
    private Rect m_pixelInsetInit;

    void Awake()
    {
        m_guiTexture = gameObject.GetComponent<GUITexture>();
        m_pixelInsetInit = m_guiTexture.pixelInset;
    }

    void OnEnable()
    {
        InitGUISize();
    }

    void InitGUISize()
    {
        float fScale = Screen.width / 1136.0f;
        m_guiTexture.pixelInset = new Rect(fScale * m_pixelInsetInit.xMin, fScale * m_pixelInsetInit.yMin, 
            fScale * m_pixelInsetInit.width, fScale * m_pixelInsetInit.height);
    }
}
