/*
 * Drives one cell of the title class list: its icon, name, locked or unlocked look, highlight and
 * click. SetData takes a class type, reads that class's first config and compares its type with
 * the player's current title class to pick the colours. The showLight property toggles the
 * selection sprite and the new effect, and a click opens the info panel for the stored class type.
 * CreateUI fills the child references lazily and is called again at the start of SetData.
 */
using UnityEngine;
using System.Collections.Generic;

public class TitleViewListCell : MonoBehaviour
{

    //gui
    private GameObject m_goSelect;
    private UITexture m_imgPeerageIcon;
    private UILabel m_labelPeerageName;
    private GameObject m_goEffectSelect;
    private GameObject m_goEffectNew;
    private ExButton m_exButton;
    //////////////////////////////////////////////////////////////////////////
    private bool m_isLightModel;
    private int m_savePeerageTypeIndex;
    /// <summary>
    /// Icon ID currently loaded; -1 forces the first SetData to load an icon.
    /// </summary>
    private int m_savePeerageLookFace = -1;
    private string m_strPeerageName = string.Empty;

    void Awake()
    {
        CreateUI();
    }

    public void SetData(int nPeerageTypeIndex, bool isOpen = false)
    {
        // The null guards in CreateUI make repeat calls cheap, and calling it here lets SetData
        // work even if Awake has not run yet.
        CreateUI();
        m_savePeerageTypeIndex = nPeerageTypeIndex;

        List<CPeerageTypeUnitConfig> configList = CConfig.PeerageType.GetClassConfigsByType(m_savePeerageTypeIndex);
        // A class with no configs leaves the cell as it was.
        if (configList.Count <= 0)
            return;

        CPeerageTypeUnitConfig config = configList[0];

        if (config != null)
        {
            // The texture is cleared and reloaded only when the icon ID changes, so refreshing the
            // same class does not reload it.
            if (m_savePeerageLookFace != config.nIcon)
            {
                m_savePeerageLookFace = config.nIcon;
                m_imgPeerageIcon.mainTexture = null;
                CResManager.singleton.LoadPeerageIconUIRes(m_imgPeerageIcon, m_savePeerageLookFace);
            }

            m_strPeerageName = config.strName;
            m_labelPeerageName.text = config.strName;



            if (m_exButton != null)
            {
                //如果获得专职
                CPeerageTypeUnitConfig nowConfg = CConfig.PeerageType.GetPeerageUnitConfig(CData.playerInfo.nTitle);
                // A class counts as unlocked when the player's class type is at or above it: with
                // a current type of 2, classes 0 to 2 look normal and 3 upward show grey and dim.
                if(nowConfg != null && nowConfg.peerageType >= config.peerageType)//满足解锁
                {
                    m_exButton.isGrayModel = false;
                    m_imgPeerageIcon.color = Color.white;
                    m_imgPeerageIcon.alpha = 1.0f;
                    m_labelPeerageName.text = config.strName;
                    m_labelPeerageName.gradientTop = CommonDefine.COL_FONT_NORMAL;
                    m_labelPeerageName.gradientBottom = CommonDefine.COL_FONT_TIP;

                }
                else
                {
                    m_exButton.isGrayModel = true;
                    m_imgPeerageIcon.color = Color.black;
                    m_imgPeerageIcon.alpha = 0.7f;
                    m_labelPeerageName.text = config.strName;
                    m_labelPeerageName.gradientTop = CommonDefine.COL_FONT_GRAY;
                    m_labelPeerageName.gradientBottom = CommonDefine.COL_FONT_GRAY;

                }

                // Class type 0 gets its button disabled, so its info panel cannot be opened.
                if (m_savePeerageTypeIndex == 0)//如果是最低级的按钮点不开
                {
                    m_exButton.isEnabled = false;
                }


            }
        }
    }

    public bool showLight
    {
        get
        {
            return m_isLightModel;
        }
        set
        {
            //有状态变化的时候才开启特效
            if (!m_isLightModel && value)
            {
                m_goEffectNew.SetActive(true);
            }
            else
            {
                m_goEffectNew.SetActive(false);
            }

            m_isLightModel = value;
            m_goSelect.gameObject.SetActive(value);
            m_labelPeerageName.text = m_strPeerageName;
            if (m_exButton != null && m_exButton.isGrayModel)
            {
                m_labelPeerageName.text = m_strPeerageName;
            }
        }
    }
    //////////////////////////////////////////////////////////////////////////

    private void CreateUI()
    {
        if (m_goSelect == null)
        {
            m_goSelect = transform.FindChild("sprSelect").gameObject;
            m_goSelect.gameObject.SetActive(false);
        }
        if (m_imgPeerageIcon == null)
        {
            m_imgPeerageIcon = transform.FindChild("imgPeerageIcon").GetComponent<UITexture>();
            m_imgPeerageIcon.mainTexture = null;
        }
        if (m_labelPeerageName == null)
        {
            m_labelPeerageName = transform.FindChild("txtPeerageName").GetComponent<UILabel>();
            m_labelPeerageName.text = string.Empty;
        }

        if (m_exButton == null)
        {
            // The button starts grey and its click handler is added once, since this block runs
            // only while m_exButton is null.
            m_exButton = GetComponent<ExButton>();
            if (m_exButton != null)
            {
                m_exButton.isGrayModel = true;
                m_exButton.onClick.Add(new EventDelegate(OnBtnClickEvent));
            }
        }

        if (m_goEffectSelect == null)
        {
            m_goEffectSelect = transform.FindChild("sprSelect/UI_DaJiangJun_01").gameObject;
            NGUITools.RegisterUIEffect(m_goEffectSelect);
        }

        if (m_goEffectNew == null)
        {
            m_goEffectNew = transform.FindChild("UI_DaJiangJun").gameObject;
            m_goEffectNew.SetActive(false);
            NGUITools.RegisterUIEffect(m_goEffectNew);
        }
    }

    private void OnBtnClickEvent()
    {
        // Opens the info panel for the class type stored by the last SetData.
        CUIPanelContral.ShowTitleTypeInfoPanel(m_savePeerageTypeIndex);
    }

    //////////////////////////////////////////////////////////////////////////
}
