/*
 * Fills the detail panel for one stage: name and boss marker, an award list, up to three style
 * texts, up to three monster faces with level and remaining health, and the required force. Awake
 * collects three slots of each kind by child name. The data setter then reads the stage info, the
 * stage's monster list and the player's per-monster life data to fill those slots. Award choice,
 * icon layout and the boss check follow the same rules as the stage list row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TreasureActiveDuplicateInfo : MonoBehaviour
{
    private GameObject goDuplicateName;
    private GameObject goDuplicateAward;
    private GameObject goDuplicateStyle;
    private GameObject goDuplicateMonster;
    private GameObject goBossFlag;

    private UILabel txtDuplicateName;
    private UILabel txtAwardTitle;
    private UILabel txtDuplicateForce;

    private CDuplicateTypeUnitConfig saveConfig;

    /// <summary>
    /// All three lists hold exactly three slots, built together in the Awake loop, so every loop
    /// below runs over three entries.
    /// </summary>
    List<CommonAward> awardList = new List<CommonAward>();
    List<UILabel> styleList = new List<UILabel>();
    List<UIRoleIconObject> monstList = new List<UIRoleIconObject>();

    void Awake()
    {
        goDuplicateName = transform.FindChild("DuplicateName").gameObject;
        goDuplicateStyle = transform.FindChild("DuplicateStyle").gameObject;
        goDuplicateAward = transform.FindChild("DuplicateAward").gameObject;
        goDuplicateMonster = transform.FindChild("DuplicateMonster").gameObject;
        goBossFlag = goDuplicateName.transform.FindChild("bosslFlag").gameObject;
        goBossFlag.SetActive(false);

        txtDuplicateName = goDuplicateName.transform.FindChild("txtName").GetComponent<UILabel>();

        txtAwardTitle = goDuplicateAward.transform.FindChild("srpTitle/txtTitle").GetComponent<UILabel>();
        for (Int32 i = 0; i < 3; ++i)
        {
            String strAward = "ItemIcon" + i;
            CommonAward tCommonAward = goDuplicateAward.transform.FindChild(strAward).GetComponent<CommonAward>();
            awardList.Add(tCommonAward);

            String strStyle = "StyleText" + i;
            UILabel text = goDuplicateStyle.transform.FindChild(strStyle).GetComponent<UILabel>();
            styleList.Add(text);

            String strMonst = "HudRoleFace" + i;
            UIRoleIconObject tIcon = goDuplicateMonster.transform.FindChild(strMonst).GetComponent<UIRoleIconObject>();
            monstList.Add(tIcon);
        }

        txtDuplicateForce = goDuplicateMonster.transform.FindChild("txtForce/value").GetComponent<UILabel>();
    }

    public CDuplicateTypeUnitConfig data
    {
        set
        {
            saveConfig = value;

            // A null value only stores null, and the panel keeps showing the last stage.
            if (saveConfig != null)
            {
                CDuplicateInfoUnitConfig duplicateInfoConfig = CConfig.DuplicateInfo.GetDuplicateInfoByID(saveConfig.nID);
                // This list is indexed in step with the entries of strBuff below: the i-th id
                // there is paired with the i-th monster config here.
                List<CMonsterTypeUnitConfig> monsterConfigList = CConfig.MonsterType.GetMonsterInDuplicateData(saveConfig.nID);

                txtDuplicateName.text = saveConfig.strName;

                goBossFlag.SetActive(CheckBossDuplicate());

                List<AwardInfo> awardInfoList = new List<AwardInfo>();
                // Uses first-clear awards when the stage id is above the highest reached id.
                // Otherwise it uses the stage's regular item ids, each only if positive.
                if (CData.duplicate.treasureActiveNowMaxDuplicateID < saveConfig.nID)
                {
                    txtAwardTitle.text = CConfig.CString.GetStr("treasure_duplicate_award_first");

                    List<AwardInfo> tAwardList = CConfig.Award.GetTreasureActiveFirstAwardList(saveConfig.nID);
                    if (tAwardList != null)
                    {
                        for (Int32 i = 0; i < tAwardList.Count; ++i)
                            awardInfoList.Add(tAwardList[i]);
                    }
                }
                else
                {
                    txtAwardTitle.text = CConfig.CString.GetStr("treasure_duplicate_award_normal");

                    if (duplicateInfoConfig != null)
                    {
                        if (duplicateInfoConfig.nItemTypeID1 > 0)
                            awardInfoList.Add(new AwardInfo(duplicateInfoConfig.nItemTypeID1, 0x01, 0));

                        if (duplicateInfoConfig.nItemTypeID2 > 0)
                            awardInfoList.Add(new AwardInfo(duplicateInfoConfig.nItemTypeID2, 0x01, 0));

                        if (duplicateInfoConfig.nItemTypeID3 > 0)
                            awardInfoList.Add(new AwardInfo(duplicateInfoConfig.nItemTypeID3, 0x01, 0));

                        if (duplicateInfoConfig.nItemTypeID4 > 0)
                            awardInfoList.Add(new AwardInfo(duplicateInfoConfig.nItemTypeID4, 0x01, 0));
                    }
                }

                // Uses the same centring as the list row: three awards at x = -75, 0 and 75, two
                // at -40 and 40, and one at 0.
                Int32 startXPosition = awardInfoList.Count >= 3 ? -75 : awardInfoList.Count == 2 ? -40 : 0;
                Int32 space = awardInfoList.Count >= 3 ? 75 : awardInfoList.Count == 2 ? 80 : 0;
                for (Int32 i = 0; i < awardList.Count; ++i)
                {
                    awardList[i].transform.localPosition = new Vector3(startXPosition + i * space, 0f, 0f);

                    if (i < awardInfoList.Count)
                    {
                        awardList[i].gameObject.SetActive(true);
                        awardList[i].InitAward(awardInfoList[i].awardTypeID, awardInfoList[i].awardValue, false, false, false);
                    }
                    else
                        awardList[i].gameObject.SetActive(false);
                }

                // Styles, monsters and the force text are refreshed only when stage info exists.
                // Otherwise they keep their previous content.
                if (duplicateInfoConfig != null)
                {
                    Int32 i = 0;

                    // strBuffInfo is split on '#'. For example, "a#b" fills the first two labels
                    // and hides the third.
                    String[] styleArray = duplicateInfoConfig.strBuffInfo.Split('#');
                    for (i = 0; i < styleList.Count; ++i)
                    {
                        if (i < styleArray.Length)
                        {
                            styleList[i].gameObject.SetActive(true);
                            styleList[i].text = styleArray[i];
                        }
                        else
                            styleList[i].gameObject.SetActive(false);
                    }

                    String[] monsterArray = duplicateInfoConfig.strBuff.Split('#');
                    for (i = 0; i < monstList.Count; ++i)
                    {
                        if (i < monsterArray.Length)
                        {
                            // Each '#'-separated part of strBuff is parsed as an integer and used
                            // as the face's role type.
                            monstList[i].roleType = Int32.Parse(monsterArray[i]);

                            CMonsterDataUnitConfig monsterDataConfig = CConfig.MonsterData.GetMonsterTypeByID(monsterConfigList[i].nMonsterID);
                            // If the monster data is missing, the slot keeps its previous level
                            // and health.
                            if (monsterDataConfig != null)
                            {
                                monstList[i].roleLevel = monsterDataConfig.nLevel;

                                Network.stGeneralLeftLife monsterLeftLife = CData.duplicate.GetMonsterLeftLife(monsterConfigList[i].nID);
                                // The life is cast to Single before dividing so the ratio keeps
                                // its fraction: 300 of 1200 gives 0.25. Missing life data or a max
                                // of zero shows full health as 1.
                                if (monsterLeftLife != null && monsterLeftLife.nMaxLife != 0)
                                    monstList[i].roleHp = (Single)monsterLeftLife.nLife / monsterLeftLife.nMaxLife;
                                else
                                    monstList[i].roleHp = 1f;
                            }
                        }
                        else
                        {
                            // Unused slots reset type and level to 0, while roleHp keeps its
                            // previous value.
                            monstList[i].roleType = 0;
                            monstList[i].roleLevel = 0;
                        }
                    }

                    // The required force comes from the stage type config, not from the stage
                    // info.
                    txtDuplicateForce.text = saveConfig.nNeedForce.ToString();
                }
            }
        }
    }

    private Boolean CheckBossDuplicate()
    {
        if (saveConfig != null)
        {
            List<CAwardUnitConfig> awardConfigList = CConfig.Award.GetAwardByTypeID(EAwardType.TreasureActiveMap);
            for (Int32 i = 0; i < awardConfigList.Count; ++i)
            {
                // As in the list row, every award entry is checked, including the first (i == 0).
                if (awardConfigList[i].data1 == saveConfig.nID)
                    return true;
            }
        }

        return false;
    }
}
