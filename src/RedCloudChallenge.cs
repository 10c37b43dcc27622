/*
 * Popup for one expedition stage opponent. ShowChallengeBase opens it with the player details
 * hidden, and ShowChallengeInfo fills them from a stQueryExpeditionOtherPlayerInfo reply if the
 * popup is still open. The stored duplicate id then sets both the button caption and the click
 * action. When the sweep switch is on, stages up to CData.duplicate.nExpeditionSweepDuplicateID
 * are swept; otherwise the click opens the role select panel. Only the stage right after the
 * recorded expedition step shows the challenge button.
 */
using System;
using System.Collections.Generic;
using Network;
using UnityEngine;

public class RedCloudChallenge : MonoBehaviour
{
    /// <summary>
    /// Set by ShowChallengeInfo and 0 until then, which makes the challenge click do nothing.
    /// </summary>
    int m_duplicateId;
    GameObject m_goInfo;
    UILabel m_labelName;
    UILabel m_labelLevel;
    UILabel m_labelFightPoint;
    UILabel m_labelChallenge;
    GameObject m_goBtnChallenge;
    UILabel m_labelTip;
    ExButton m_btnClose;

    List<UIRoleIconObject> m_lstRoleIcon = new List<UIRoleIconObject>();

    /// <summary>
    /// Widget lookups are skipped once found, so later opens reuse them. The role icons named
    /// UIRoleIconObject_1 to _3 are collected in order and start hidden.
    /// </summary>
    void CreateUI()
    {
        if (m_labelName == null)
        {
            m_labelName = Utils.FindChildComponentByPath<UILabel>(gameObject, "PlayerInfo/LabelPlayerName");
        }
        if (m_labelLevel == null)
        {
            m_labelLevel = Utils.FindChildComponentByPath<UILabel>(gameObject, "PlayerInfo/LabelPlayerLevel");
        }
        if (m_labelFightPoint == null)
        {
            m_labelFightPoint = Utils.FindChildComponentByPath<UILabel>(gameObject, "PlayerInfo/LabelFightPoint");
        }
        if (m_goInfo == null)
        {
            m_goInfo = Utils.FindChildByPath(gameObject, "PlayerInfo");
        }

        Utils.AttachComponentByPath(ref m_labelChallenge, gameObject.transform, "PlayerInfo/BtnChallenge/Label");
        Utils.AttachGameObjectByPath(ref m_goBtnChallenge, gameObject.transform, "PlayerInfo/BtnChallenge");
        if (m_labelTip == null)
        {
            m_labelTip = Utils.FindChildComponentByPath<UILabel>(gameObject, "PlayerInfo/LabelTip");
        }

        for (int i = 1; i <= 3; i++)
        {
            string strName = "PlayerInfo/UIRoleIconObject_" + i;
            UIRoleIconObject temp = Utils.FindChildComponentByPath<UIRoleIconObject>(gameObject, strName);
            if (temp != null)
            {
                temp.gameObject.SetActive(false);
                m_lstRoleIcon.Add(temp);
            }
        }

        Utils.UIOnClick(gameObject, "ColliderMask", OnClickMask);
        Utils.UIOnClick(gameObject, "PlayerInfo/BtnChallenge", OnClickChallenge);

        Utils.AttachComponentByPath(ref m_btnClose, transform, "btnClose");
        Utils.UIOnClick(m_btnClose.gameObject, OnClickMask);
    }

    public void ShowChallengeBase()
    {
        CreateUI();
        Utils.SetActiveSafety(gameObject, true);
        Utils.SetActiveSafety(m_goInfo, false);
    }

    /// <summary>
    /// Ignored when the popup was closed before the reply arrived.
    /// </summary>
    public void ShowChallengeInfo(stQueryExpeditionOtherPlayerInfo info)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        Utils.SetActiveSafety(m_goInfo, true);
        m_duplicateId = info.nDuplicateID;
        m_labelName.text = info.strPlayerName;
        m_labelLevel.text = CConfig.CString.FormatStr("comm_level_en", info.nUserLev);
        m_labelFightPoint.text = info.nForce.ToString();
        // Example: with sweep id 12 and the switch above 0, stage 10 is captioned as a sweep while
        // stage 13 reads as a challenge.
        if (m_duplicateId <= CData.duplicate.nExpeditionSweepDuplicateID && CConfig.Config.nExpeditionSweepSwitch > 0)
        {
            m_labelChallenge.text = CConfig.CString.GetStr("militray_duplicate_saodang");
        }
        else
        {
            m_labelChallenge.text = CConfig.CString.GetStr("militray_duplicate_challenge");
        }

        // Fills at most as many slots as m_lstRoleIcon holds. Entries past that count, and entries
        // with general type 0, leave their slot unchanged. roleHp is the life fraction; for
        // example, 300 of 1200 gives 0.25.
        for (int i = 0; i < info.lstSubInfo.Count; i++)
        {
            if (i >= m_lstRoleIcon.Count)
            {
                continue;
            }        
            if (info.lstSubInfo[i].nGeneralsTypeID != 0)
            {
                m_lstRoleIcon[i].gameObject.SetActive(true);
                m_lstRoleIcon[i].roleType = info.lstSubInfo[i].nGeneralsTypeID;
                m_lstRoleIcon[i].roleLevel = info.lstSubInfo[i].nGeneralsLev;
                m_lstRoleIcon[i].roleRank = info.lstSubInfo[i].nGeneralsRank;
                m_lstRoleIcon[i].roleHp = (float)info.lstSubInfo[i].nLife / (float)info.lstSubInfo[i].nMaxLife;
            }
        }

        // At step 0 only the stage with id 660001 gets the button; otherwise only step + 1 does.
        // With step 5, stage 6 gets the button, stage 4 gets the passed tip and stage 8 gets the
        // not-passed tip.
        if ((CData.duplicate.nExpeditionDuplicateStep == 0 && m_duplicateId == 660001) || m_duplicateId == CData.duplicate.nExpeditionDuplicateStep + 1)
        {
            m_goBtnChallenge.SetActive(true);
            m_labelTip.gameObject.SetActive(false);
        }
        else
        {
            m_goBtnChallenge.SetActive(false);
            m_labelTip.gameObject.SetActive(true);
            if (m_duplicateId <= CData.duplicate.nExpeditionDuplicateStep)
            {
                m_labelTip.text = CConfig.CString.GetStr("expedition_duplicate_yes_pass");
            }
            else
            {
                m_labelTip.text = CConfig.CString.GetStr("expedition_duplicate_no_pass");
            }
        }
    }

    void OnClickMask(GameObject go)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Checks the same sweep condition as the caption, so the action matches the button text, then
    /// closes the popup.
    /// </summary>
    void OnClickChallenge(GameObject go)
    {
        if (m_duplicateId != 0)
        {
            if (m_duplicateId <= CData.duplicate.nExpeditionSweepDuplicateID && CConfig.Config.nExpeditionSweepSwitch > 0)
            {
                CData.duplicate.ExpeditionDuplicateSweep(m_duplicateId);
            }
            else
            {
                CUIPanelContral.ShowExpeditionRoleSelectPanel(m_duplicateId);
            }
            gameObject.SetActive(false);
        }
    }
}
