/*
 * Renders one stage row in a list: its name, a boss marker and up to three award icons in a panel
 * that can be expanded below the row. The data setter picks either first-clear awards or the
 * stage's regular item awards, lays out the icons, and hides the panel again if the row is
 * collapsed. isOpen controls that panel's position and visibility, and objHeight reports the row
 * height for each state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TreasureActiveDuplicateButton : MonoBehaviour
{
    private GameObject goNowFlag;
    private GameObject goAward;
    private GameObject goBossFlag;
    private UILabel txtLevel;

    private UILabel txtAwardTitle;
    private CDuplicateTypeUnitConfig saveConfig;

    /// <summary>
    /// Awake fills this with exactly three slots, ItemIcon0 to ItemIcon2, so awards beyond the
    /// third are never shown.
    /// </summary>
    private List<ItemIconObject> awardList = new List<ItemIconObject>();

    void Awake()
    {
        goNowFlag = transform.FindChild("sprSelect").gameObject;
        goAward = transform.FindChild("AwardItem").gameObject;
        goBossFlag = transform.FindChild("bosslFlag").gameObject;
        goBossFlag.SetActive(false);

        txtLevel = transform.FindChild("txtName").GetComponent<UILabel>();

        txtAwardTitle = goAward.transform.FindChild("txtTitle").GetComponent<UILabel>();
        for (Int32 i = 0; i < 3; ++i)
        {
            String str = "ItemIcon" + i;
            ItemIconObject tItemIconObject = goAward.transform.FindChild(str).GetComponent<ItemIconObject>();
            awardList.Add(tItemIconObject);
        }

        goNowFlag.SetActive(false);
        goAward.transform.localPosition = Vector3.zero;
    }

    public Boolean isOpen
    {
        get
        {
            // The open state is read back from the panel's position, so it stays correct only
            // while the setter below is the only code that moves the panel.
            return goAward.transform.localPosition.y < 0f;
        }
        set
        {
            goAward.transform.localPosition = value ? new Vector3(0f, -110f, 0f) : Vector3.zero;
            goAward.SetActive(value);
        }
    }

    public int objHeight
    {
        get
        {
            // Returns 195 when expanded and 75 when collapsed, for a caller that stacks rows.
            return isOpen ? 195 : 75;
        }
    }

    public Boolean isSelect
    {
        set
        {
            goNowFlag.SetActive(value);
        }
    }

    public CDuplicateTypeUnitConfig data
    {
        set
        {
            saveConfig = value;

            // A null value only stores null and leaves the previous display in place.
            if (saveConfig != null)
            {
                // The panel is shown while it is filled, then hidden again at the end unless the
                // row is open.
                goAward.SetActive(true);

                txtLevel.text = saveConfig.strName;

                goBossFlag.SetActive(CheckBossDuplicate());

                List<AwardInfo> awardInfoList = new List<AwardInfo>();
                // Stage ids above treasureActiveNowMaxDuplicateID get the first-clear award list.
                // Other stages get up to four item ids from the stage info, each skipped when it
                // is not positive.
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

                    CDuplicateInfoUnitConfig config = CConfig.DuplicateInfo.GetDuplicateInfoByID(saveConfig.nID);
                    if (config != null)
                    {
                        if (config.nItemTypeID1 > 0)
                            awardInfoList.Add(new AwardInfo(config.nItemTypeID1, 0x01, 0));

                        if (config.nItemTypeID2 > 0)
                            awardInfoList.Add(new AwardInfo(config.nItemTypeID2, 0x01, 0));

                        if (config.nItemTypeID3 > 0)
                            awardInfoList.Add(new AwardInfo(config.nItemTypeID3, 0x01, 0));

                        if (config.nItemTypeID4 > 0)
                            awardInfoList.Add(new AwardInfo(config.nItemTypeID4, 0x01, 0));
                    }
                }

                // Centres the icons. Three or more awards go to x = -75, 0 and 75. Two go to -40
                // and 40, with the third slot hidden. A single award sits at 0.
                Int32 startXPosition = awardInfoList.Count >= 3 ? -75 : awardInfoList.Count == 2 ? -40 : 0;
                Int32 space = awardInfoList.Count >= 3 ? 75 : awardInfoList.Count == 2 ? 80 : 0;
                for (Int32 i = 0; i < awardList.Count; ++i)
                {
                    awardList[i].transform.localPosition = new Vector3(startXPosition + i * space, 0f, 0f);

                    if (i < awardInfoList.Count)
                    {
                        awardList[i].gameObject.SetActive(true);
                        awardList[i].SetData(awardInfoList[i].awardTypeID, 0, awardInfoList[i].awardValue, false, false, 0, false, false);
                    }
                    else
                        awardList[i].gameObject.SetActive(false);
                }

                if (isOpen == false)
                    goAward.SetActive(false);
            }
        }
    }

    /// <summary>
    /// A stage counts as a boss stage when any TreasureActiveMap award entry has data1 equal to the
    /// stage id.
    /// </summary>
    private Boolean CheckBossDuplicate()
    {
        if (saveConfig != null)
        {
            List<CAwardUnitConfig> awardConfigList = CConfig.Award.GetAwardByTypeID(EAwardType.TreasureActiveMap);
            for (Int32 i = 0; i < awardConfigList.Count; ++i)
            {
                if (awardConfigList[i].data1 == saveConfig.nID)
                    return true;
            }
        }

        return false;
    }
}
