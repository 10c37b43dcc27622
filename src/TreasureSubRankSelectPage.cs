/*
 * A rank filter popup of ten buttons, ClassRank_0 to ClassRank_9, whose data is the rank. Show
 * highlights the button for the given rank, and a click moves the highlight and dispatches
 * strTreasureChangeRank with that rank. The mask and the hide button close it, while picking a
 * rank leaves it open.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureSubRankSelectPage : MonoBehaviour 
{
    List<TreasureTypeSelectButton> m_lstButtons = new List<TreasureTypeSelectButton>();
    TreasureTypeSelectButton m_btnSelect;

    GameObject m_goMask;
    ExButton m_btnHidden;
    
    void Awake ()
    {
        CreateUI();
    }
	
    /// <summary>
    /// If nRank matches no button, nothing is highlighted and m_btnSelect stays null.
    /// </summary>
    public void Show(int nRank)
    {
        gameObject.SetActive(true);
        CreateUI();

        m_btnSelect = null;

        for (int i=0;i<m_lstButtons.Count;i++)
        {
            if (m_lstButtons[i].data == nRank)
            {
                m_lstButtons[i].isSelect =true;
                m_btnSelect = m_lstButtons[i];
            }
            else
            {
                m_lstButtons[i].isSelect = false;
            }
        }
    }

    public void Hidden()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Each part is built only while its field is still empty, so the calls from both Awake and
    /// Show set it up once.
    /// </summary>
    void CreateUI()
    {

        if (m_lstButtons.Count == 0)
        {
            for (int i = 0; i <= 9; i++)
            {
                string strPath = "Anchor-Top/ButtonList/ClassRank_" + i;

                TreasureTypeSelectButton btn = transform.FindChild(strPath).GetComponent<TreasureTypeSelectButton>();
                btn.data = i;
                UIEventListener.Get(btn.gameObject).onClick = OnClickButtonEvent;

                m_lstButtons.Add(btn);
            }
        }

        if (m_goMask == null)
        {
            m_goMask = transform.FindChild("sprMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
        }

        if (m_btnHidden == null)
        {
            m_btnHidden = transform.FindChild("Anchor-Top/ButtonList/BtnHidden").GetComponent<ExButton>();
            m_btnHidden.onClick.Add(new EventDelegate(OnBtnHiddenClick));
        }
    }

    void OnClickButtonEvent(GameObject go)
    {
        TreasureTypeSelectButton btn = go.GetComponent<TreasureTypeSelectButton>();
        if (btn != null)
        {
            if (m_btnSelect != null)
            {
                m_btnSelect.isSelect = false;
            }

            m_btnSelect = btn;
            m_btnSelect.isSelect = true;

            EventDispatcher.GameWorld.DispatchEvent("strTreasureChangeRank", m_btnSelect.data);
        }
    }

    void OnClickMaskEvent(GameObject go)
    {
        Hidden();
    }

    void OnBtnHiddenClick()
    {
        Hidden();
    }
}
