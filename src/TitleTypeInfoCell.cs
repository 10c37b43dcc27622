/*
 * Draws one row of the title list for a peerage-type config: up to three functions it unlocks, the
 * promotion rewards for its next title, and up to two privileges, with each icon group centred on
 * a fixed point. CreateUI collects the slots once. SetData positions every slot, fills and shows
 * the ones it needs, and hides the rest.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 称号信息一条.
/// </summary>
public class TitleTypeInfoCell : MonoBehaviour 
{
    bool m_bCreateUI = false;

    List<CommonAward> m_awardList = new List<CommonAward>();
    List<TitleFunOpenImage> m_funOpenList = new List<TitleFunOpenImage>();
    List<TitlePrivalegeImage> m_privalegeList = new List<TitlePrivalegeImage>();

    /// <summary>
    /// Centre of the function icons, which sit 70 apart.
    /// </summary>
    Vector3 m_posFunCenter = new Vector3(70, 0, 0);
    Vector3 m_posPrivilageCenter = new Vector3(35, 0, 0);

    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    public void SetData(CPeerageTypeUnitConfig cfg)
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        if (cfg != null)
        {
            //功能解锁，根据配置自动排版.
            int nXOffset = 0;
            List<CFunOpenUnitConfig> funList = CConfig.FunOpen.GetFunOpenByPeerageTypeID(cfg.nID);
            // With the centre at 70, one icon goes to x=70, two go to 35 and 105, and three go to
            // 0, 70 and 140.
            nXOffset = funList.Count == 1 ? 0 : (funList.Count == 2 ? -35 : -70);
            for (int i = 0; i < m_funOpenList.Count; i++)
            {
                // Every slot is positioned, including the hidden ones, before it is filled.
                m_funOpenList[i].transform.localPosition = m_posFunCenter + new Vector3(nXOffset + 70 * i, 0, 0);
                if (i < funList.Count)
                {
                    Utils.SetActiveSafety(m_funOpenList[i], true);
                    m_funOpenList[i].SetData(funList[i].nID);
                }
                else
                {
                    Utils.SetActiveSafety(m_funOpenList[i], false);
                }

            }

            //称号奖励.
            CAwardUnitConfig titleAward
                = CConfig.Award.GetTitlePromotionPrizeAwardConfig(cfg.nNextID);
            // When the award config is null, the award slots keep whatever the previous SetData
            // left in them.
            if (titleAward != null)
            {
                List<AwardInfo> infoList = titleAward.GetAwardList(false);
                // Only as many rewards as there are slots are shown, so any rewards after the
                // third are dropped.
                for (int i = 0; i < m_awardList.Count; i++)
                {
                    if (i < infoList.Count)
                    {
                        Utils.SetActiveSafety(m_awardList[i], true);
                        m_awardList[i].InitAward(
                            infoList[i].awardTypeID, infoList[i].awardValue,false,false,false);
                    }
                    else
                    {
                        Utils.SetActiveSafety(m_awardList[i], false);
                    }
                }
            }

            //最高权限设置，自动排版.
            List<int> privilageList = cfg.GetPrivilegeList();
            // With the centre at 35, one privilege goes to x=35 and two go to 0 and 70. Zero
            // privileges also take the -35 offset, but then every slot is hidden.
            nXOffset = privilageList.Count == 1 ? 0 : -35;
            for (int i = 0; i < m_privalegeList.Count; i++)
            {
                m_privalegeList[i].transform.localPosition = m_posPrivilageCenter + new Vector3(nXOffset + 70 * i, 0, 0);
                if (i < privilageList.Count)
                {
                    Utils.SetActiveSafety(m_privalegeList[i], true);
                    m_privalegeList[i].SetData(privilageList[i]);
                }
                else
                {
                    Utils.SetActiveSafety(m_privalegeList[i], false);
                }
            }
        }
    }

    void CreateUI()
    {
        m_bCreateUI = true;
        for (int i = 1; i <= 3; i++)
        {
            string strAwardPath = "AwardList/Award_" + i;
            string strOpenPath = "FunIcons/imgFunIcon_"+i;
            // A slot found without its component is skipped, and the list ends up shorter.
            CommonAward award = transform.FindChild(strAwardPath).GetComponent<CommonAward>();
            TitleFunOpenImage fun = transform.FindChild(strOpenPath).GetComponent<TitleFunOpenImage>();
            if (award != null)
            {
                m_awardList.Add(award);
                Utils.SetActiveSafety(award, false);
            }
            if (fun != null)
            {
                m_funOpenList.Add(fun);
                Utils.SetActiveSafety(fun, false);
            }
            // There are only two privilege slots, for i equal to 1 and 2.
            if (i < 3)
            {
                string strPrivilagePath = "PrivilegeIcons/imgPrivilegeIcon_" + i;
                TitlePrivalegeImage privilage = transform.FindChild(strPrivilagePath).GetComponent<TitlePrivalegeImage>();
                if (privilage != null)
                {
                    m_privalegeList.Add(privilage);
                    Utils.SetActiveSafety(privilage, false);
                }
            }
        }
    }
}
