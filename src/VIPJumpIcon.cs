/*
 * Shows a "V" level label and loads the icon texture for a given index; vipLevel returns the level
 * last passed to SetData.
 */
using UnityEngine;

public class VIPJumpIcon : MonoBehaviour
{
    private UITexture imgIcon;
    private UILabel txtVIPLevel;

    private int m_saveVIPLevel;

    private void Awake()
    {
        imgIcon = transform.FindChild("Image").GetComponent<UITexture>();
        txtVIPLevel = transform.FindChild("sprVIPLevel/txtValue").GetComponent<UILabel>();
        txtVIPLevel.text = string.Empty;
    }

    public void SetData(int nVIPLevel, int nIconIndex)
    {
        m_saveVIPLevel = nVIPLevel;
        txtVIPLevel.text = Utils.FormatString("V", nVIPLevel);
        CResManager.singleton.LoadSpecialVIPJumpIconUIRes(imgIcon, nIconIndex, string.Empty, false, false);
    }

    public int vipLevel
    { 
        get
        {
            return m_saveVIPLevel;
        }
    }
}
