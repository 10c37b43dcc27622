/*
 * Shows the fate entries of the currently selected role on up to six labels and opens the marriage
 * panel from a button. CreateUI looks up the child objects lazily and runs from both Awake and
 * UpdateDisplay, so UpdateDisplay also works before Awake. Each UpdateDisplay reads the role again
 * through CGlobalData.nowSelectRoleID and picks each label's color tag by whether that fate is
 * satisfied.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleGrowUpSubFateList : MonoBehaviour
{
    private ExButton m_btnFate;
    /// <summary>
    /// Filled once with children txtFate1 to txtFate6 in that order; label i shows fate entry i of
    /// the role.
    /// </summary>
    private List<UILabel> m_fateList = new List<UILabel>();
	
	private void Awake()
    {
        this.CreateUI();
    }

    private void CreateUI()
    {
        // The Count check keeps repeated calls from adding the same six labels twice.
        if (m_fateList.Count == 0)
        {
            for (var i = 1; i <= 6; i++)
            {
                var str = "txtFate" + i.ToString();
                var item = this.transform.FindChild(str).GetComponent<UILabel>();
                m_fateList.Add(item);
            }
        }

        // The null guard registers the click handler only once, although CreateUI runs on every
        // UpdateDisplay.
        if (m_btnFate == null)
        {
            m_btnFate = this.transform.FindChild("btnFate").GetComponent<ExButton>();
            m_btnFate.onClick.Add(new EventDelegate(OnBtnFateClick));
        }
    }

    private void OnBtnFateClick()
    {
        // If the marriage feature is still locked for the player, a tip panel opens instead of the
        // marriage panel.
        if (CData.playerInfo.IsFunOpen(CConfig.FunIDOpenLvTab.emFun_RoleMarriageInfo))
        {
            CSoundManager.singleton.PlayMenuChangeEffect();
            var nowSelectRole = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
            if (null != nowSelectRole)
            {
                CUIPanelContral.ShowRoleMarriagePanel(nowSelectRole.RoleType, false);
            }
        }
        else
        {
            CUIPanelContral.ShowFunOpenTipPanel(CConfig.FunIDOpenLvTab.emFun_RoleMarriageInfo);
        }
    }

    public void UpdateDisplay()
    {
        CreateUI();
        var nowSelectRole = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (null != nowSelectRole)
        {
            var fateList = CData.role.GetAllFateComposeByID(nowSelectRole.RoleType);
            // Labels past the number of fates are blanked: with four fates, labels 5 and 6 get
            // empty text. Fates past the sixth are not shown. If no role is found, the labels keep
            // their old text.
            for (var i = 0; i < m_fateList.Count; i++)
            {
                if (i < fateList.Count)
                {
                    // isSatisfy(0) chooses which of two color tags goes before the fate name.
                    if (fateList[i].isSatisfy(0))
                    {
                        m_fateList[i].text = Utils.FormatString("[ffd97d]", fateList[i].strName);
                    }
                    else
                    {
                        m_fateList[i].text = Utils.FormatString("[747474]", fateList[i].strName);
                    }
                }
                else
                {
                    m_fateList[i].text = string.Empty;
                }
            }
        }
    }
}
