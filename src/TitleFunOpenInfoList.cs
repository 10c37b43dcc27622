/*
 * Shows the peerage title at which the player next unlocks functions, with up to three function
 * icons for that title, or a max-level tip when there is no such title or the player is at max
 * peerage level. Awake builds the UI once by binding the two labels and collecting the icons under
 * FunIcons. UpdateDisplay then reads the player's current title from CData and the configs from
 * CConfig, and lays out the icons. The last title ID it handled is cached, so repeated calls for
 * the same positive title do nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 称号解锁功能列表详细信息.
/// </summary>
public class TitleFunOpenInfoList : MonoBehaviour
{
    UILabel m_labelTitleName = null;
    UILabel m_labelMaxLevelTip = null;
    bool m_bCreateUI = false;
    /// <summary>
    /// Filled in CreateUI from FunIcons/imgFunIcon_1 to _3, so it holds at most three icons, and
    /// fewer if a child lacks a TitleFunOpenImage.
    /// </summary>
    List<TitleFunOpenImage> m_funList = new List<TitleFunOpenImage>();

    /// <summary>
    /// Starts at -1 so the first UpdateDisplay call never matches the current title and always
    /// draws.
    /// </summary>
    int m_saveTitleID = -1;

    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    public void UpdateDisplay()
    {
        // Skips only when the title is unchanged and positive, so a title of 0 or below is redrawn
        // on every call.
        if (m_saveTitleID == CData.playerInfo.nTitle && CData.playerInfo.nTitle > 0)
        {
            return;
        }
        m_saveTitleID = CData.playerInfo.nTitle;
        CPeerageTypeUnitConfig peerageTypeConfig = CConfig.PeerageType.GetNextFunOpenUnitByID(CData.playerInfo.nTitle);
        if (peerageTypeConfig != null && !CData.playerInfo.IsMaxPeerageLevel())
        {
            Utils.SetActiveSafety(m_labelTitleName, true);
            Utils.SetActiveSafety(m_labelMaxLevelTip, false);
            m_labelTitleName.text = peerageTypeConfig.GetPeerageName(true);

            List<CFunOpenUnitConfig> funList = CConfig.FunOpen.GetFunOpenByPeerageTypeID(peerageTypeConfig.nID);
            // Centres the icons, which sit 90 apart: one icon goes to x=90, two go to 45 and 135,
            // and three or more go to 0, 90 and 180.
            int nXOffset = funList.Count == 1 ? 90 : (funList.Count == 2 ? 45 : 0);
            // The loop runs over the icon slots, not over funList, so only the first three configs
            // are shown and any further ones are dropped.
            for (int i = 0; i < m_funList.Count; i++)
            {
                if (i < funList.Count)
                {
                    Utils.SetActiveSafety(m_funList[i], true);
                    m_funList[i].SetData(funList[i].nID);
                    m_funList[i].transform.localPosition = new Vector3(nXOffset + i * 90, 0, 0);
                }
                else
                {
                    Utils.SetActiveSafety(m_funList[i], false);
                }
            }
        }
        else
        {
            for (int i = 0; i < m_funList.Count; i++)
            {
                Utils.SetActiveSafety(m_funList[i], false);
            }
            Utils.SetActiveSafety(m_labelTitleName, false);
            Utils.SetActiveSafety(m_labelMaxLevelTip, true);
        }
    }

    void CreateUI()
    {
        m_bCreateUI = true;

        Utils.AttachComponentByPath(ref m_labelTitleName, transform, "txtTitleName");
        Utils.AttachComponentByPath(ref m_labelMaxLevelTip, transform, "txtMaxLevelTip");

        for (int i = 1; i <= 3; i++)
        {
            string strFunPath = "FunIcons/imgFunIcon_" + i;
            TitleFunOpenImage fun
                = transform.FindChild(strFunPath).GetComponent<TitleFunOpenImage>();
            // A child found without the component is skipped, and later slots move up to take its
            // place in the list.
            if (fun != null)
            {
                m_funList.Add(fun);
                Utils.SetActiveSafety(fun, false);
            }
        }

        // Both labels start hidden until UpdateDisplay chooses which one to show.
        Utils.SetActiveSafety(m_labelTitleName, false);
        Utils.SetActiveSafety(m_labelMaxLevelTip, false);
    }
}
