/*
 * Awake binds the name label, the first-clear cells AwardF1-3 and the auto-battle cells AwardS1-3,
 * and makes both the close button and the background close the popup. Show looks up both award
 * lists by the stage's nID and hands each one, with its cell row, to ShowAwards.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Treasure duplicate: the selected stage's name with its first-clear and auto-battle awards, up
/// to three of each.
/// </summary>
public class TreasureActiveSubSelectDuplicateAwardPanel : MonoBehaviour
{
    const int MAX_AWARD = 3;

    private UILabel m_labelName;
    private List<CommonAward> m_lstAwardFirst = new List<CommonAward>();
    private List<CommonAward> m_lstAwardAuto = new List<CommonAward>();

    void Awake()
    {
        m_labelName = transform.FindChild("txtName").GetComponent<UILabel>();
        for (int i = 1; i <= MAX_AWARD; i++)
        {
            m_lstAwardFirst.Add(transform.FindChild("AwardF" + i).GetComponent<CommonAward>());
            m_lstAwardAuto.Add(transform.FindChild("AwardS" + i).GetComponent<CommonAward>());
        }
        UIEventListener.Get(transform.FindChild("BtnClose").gameObject).onClick = OnClickClose;
        UIEventListener.Get(transform.FindChild("Bg").gameObject).onClick = OnClickClose;
    }

    public void Show(CDuplicateTypeUnitConfig dupConfig)
    {
        // A null config returns before SetActive, so the popup is not opened.
        if (dupConfig == null)
        {
            return;
        }
        gameObject.SetActive(true);
        m_labelName.text = dupConfig.strName;
        ShowAwards(m_lstAwardFirst, CConfig.Award.GetTreasureActiveFirstAwardList(dupConfig.nID));
        ShowAwards(m_lstAwardAuto, CConfig.Award.GetTreasureActiveAutoAwardList(dupConfig.nID));
    }

    void ShowAwards(List<CommonAward> cells, List<AwardInfo> awards)
    {
        for (int i = 0; i < cells.Count; i++)
        {
            // Cells past the end of the list are hidden, and all of them are hidden when the list
            // is null; any award past the third has no cell and is not shown.
            if (awards != null && i < awards.Count)
            {
                cells[i].InitAward(awards[i].awardTypeID, awards[i].awardValue, false, false, false);
                Utils.SetActiveSafety(cells[i].gameObject, true);
            }
            else
            {
                Utils.SetActiveSafety(cells[i].gameObject, false);
            }
        }
    }

    void OnClickClose(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
