/*
 * Toolbar for the chat attachment popup: it switches between a face panel and an item panel, and
 * its close button hides itself and both panels. Each time it is enabled it returns to the face
 * page. The chosen button gets the fy2 sprite and the others fy3. Opening the item page calls
 * ChatPanelSubItem.UpdateUI every time.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChatPanelSubAttach : MonoBehaviour
{
    public GameObject goFacePanel;

    public GameObject goItemPanel;
    //表情按钮
    private ExButton m_btnFace;
    private ExButton m_btnItem;
    private ExButton m_btnSystem;
    /// <summary>
    /// Buttons whose highlight UpdateBtn switches; btnClose is not one of them.
    /// </summary>
    private List<ExButton> m_lstBtns = new List<ExButton>();
    //当前索引页
    private int nCurIndexPage = 1;

    void Awake()
    {
        ExButton btnClose = transform.FindChild("btnClose").GetComponent<ExButton>();
        btnClose.onClick.Add(new EventDelegate(onBtnClose));

        m_btnFace = transform.FindChild("btnFace").GetComponent<ExButton>();
        m_btnFace.onClick.Add(new EventDelegate(onBtnFace));

        m_btnItem = transform.FindChild("btnItem").GetComponent<ExButton>();
        m_btnItem.onClick.Add(new EventDelegate(onBtnItem));

        m_btnSystem = transform.FindChild("btnSystem").GetComponent<ExButton>();
        m_btnSystem.onClick.Add(new EventDelegate(onBtnSystem));

        m_lstBtns.Add(m_btnFace);
        m_lstBtns.Add(m_btnItem);
        m_lstBtns.Add(m_btnSystem);



    }

    void OnEnable()
    {
        onBtnFace();
    }

    //关闭按钮
    private void onBtnClose()
    {
        gameObject.SetActive(false);
        if (goFacePanel != null)
        {
            goFacePanel.SetActive(false);
        }

        if (goItemPanel != null)
        {
            goItemPanel.SetActive(false);
        }


    }

    //表情按钮
    private void onBtnFace()
    {
        nCurIndexPage = 1;
        if (goFacePanel != null)
        {
            goFacePanel.SetActive(true);
        }

        if (goItemPanel != null)
        {
            goItemPanel.SetActive(false);
        }

        UpdateBtn(m_btnFace);
    }

    private void onBtnItem()
    {
        nCurIndexPage = 2;
        if (goFacePanel != null)
        {
            goFacePanel.SetActive(false);
        }

        if (goItemPanel != null)
        {
            goItemPanel.SetActive(true);
            // The GetComponent result is used directly, so goItemPanel must carry
            // ChatPanelSubItem.
            ChatPanelSubItem tmp = goItemPanel.GetComponent<ChatPanelSubItem>();
            tmp.UpdateUI();
        }

        UpdateBtn(m_btnItem);

    }

    /// <summary>
    /// Only records page 3; no panel is shown or hidden and the button highlight stays as it was.
    /// </summary>
    private void onBtnSystem()
    {
        nCurIndexPage = 3;
    }

    private void UpdateBtn(ExButton btn)
    {
        btn.normalSprite.spriteName = "fy2";
        for (int i = 0; i < m_lstBtns.Count; i++)
        {
            if (m_lstBtns[i] != btn)
            {
                m_lstBtns[i].normalSprite.spriteName = "fy3";
            }
        }
    }
}
