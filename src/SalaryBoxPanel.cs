/*
 * Builds a column of daily salary boxes for the city in CGlobalData.nCityMasterBoxAwardID and
 * keeps it current. Start calls InitDisplay once, which clones one box per configured day and then
 * fills the time label and the box states. Later "worldPrizeNotifyPrize" events call
 * UpdataDisplay, which rereads the configs and refreshes the labels and states of the boxes
 * already created. When a box reward arrives through "strActCityPrefecterBox", the reward panel is
 * shown and the world prize data is queried again, and that query's notification drives the
 * refresh. Clicking the mask or the close button destroys the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SalaryBoxPanel : MonoBehaviour
{
    private GameObject sprMask;
    private GameObject goPanel;
    private GameObject goAward;
    private GameObject goAwardItemCell;
    private UILabel m_lableTime;
    private UILabel m_labelReset;

    private List<SalaryBox> boxList = new List<SalaryBox>();

    /// <summary>
    /// Vertical spacing in local units between consecutive box clones.
    /// </summary>
    private int nItemHight = 68;

    void Awake()
    {
        sprMask = transform.FindChild("bgMask").gameObject;
        UIEventListener.Get(sprMask).onClick = onMaskClickEvent;

        goPanel = transform.FindChild("PanelMain").gameObject;
        GameObject goClose = transform.FindChild("PanelMain/btnClose").gameObject;
        UIEventListener.Get(goClose).onClick = onMaskClickEvent;

        goAward = transform.FindChild("PanelMain/AwardList").gameObject;
        goAwardItemCell = transform.FindChild("PanelMain/AwardList/ItemCell").gameObject;

        m_lableTime = transform.FindChild("PanelMain/Time").GetComponent<UILabel>();
        m_labelReset = transform.FindChild("PanelMain/Time/reset").GetComponent<UILabel>();

        // The template stays hidden; only the clones made in InitDisplay are shown.
        goAwardItemCell.SetActive(false);

        // Each handler registered here is removed in OnDestroy with the same name and method, so
        // the two lists must change together.
        EventDispatcher.GameWorld.Regist("strActCityPrefecterBox", OnBoxAwardInfo);
        EventDispatcher.GameWorld.Regist("worldPrizeNotifyPrize", OnGetWorldPrizeEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strActCityPrefecterBox", OnBoxAwardInfo);
        EventDispatcher.GameWorld.UnRegist("worldPrizeNotifyPrize", OnGetWorldPrizeEvent);
    }

    void Start()
    {
        // Runs after Awake has found every child object that InitDisplay and its helpers write to.
        InitDisplay(CGlobalData.nCityMasterBoxAwardID);
    }

    private void onMaskClickEvent(GameObject go)
    {
        CUIManager.singleton.DestroyUI(gameObject, false);
    }

    private  object OnBoxAwardInfo(params object[] objs)
    {
        List<AwardInfo> awList = EventDispatcher.GetParamValue<List<AwardInfo>>(0, objs);
        CUIPanelContral.ShowAwardPanelByCustom(awList, string.Empty);

        /// 道具 邮件 奖励数据 会在综合的 数据包 发过来 需要 重新设定一次
        CData.playerInfo.QueryWorldPrize();
        return null;
    }

    private object OnGetWorldPrizeEvent(params object[] objs)
    {
        UpdataDisplay(CGlobalData.nCityMasterBoxAwardID);
        return null;
    }

    private void InitDisplay(int nCityID)
    {
        List<AwardInfo> cityAward = new List<AwardInfo>();
        List<CAwardUnitConfig> configList = new List<CAwardUnitConfig>();
        // The loop index starts at 73 and is turned into a 1-based day, so with
        // nCityMasterOccupyAwardMax at 79, days 1 to 7 are read and seven boxes follow; a maximum
        // below 73 gives no boxes.
        for (int i = 73; i <= CConfig.Config.nCityMasterOccupyAwardMax; i++)
        {
            int nDay = i - 73 + 1;
            CAwardUnitConfig config = CConfig.Award.GetCityPrefecterAward(nCityID, nDay);
            // Added before the null check so a day with no config still keeps its slot, which
            // keeps configList index i in step with box i.
            configList.Add(config);
            if (config == null)
            {
                continue;
            }
            else
            {
                cityAward.AddRange(config.GetAwardList(false));
            }
        }
        int nBoxCount = configList.Count;

        float startX = goAwardItemCell.transform.localPosition.x;

        float startY = goAwardItemCell.transform.localPosition.y;

        for (int i = 0; i < nBoxCount; ++i)
        {
            // NGUITools.AddChild parents a copy of the hidden template under goAward, so the copy
            // starts inactive and is switched on below.
            SalaryBox itemObj = NGUITools.AddChild(goAward, goAwardItemCell).GetComponent<SalaryBox>();
            if (itemObj != null)
            {
                boxList.Add(itemObj);
                itemObj.gameObject.SetActive(true);
                // Boxes stack downward from the template position; for example, box 2 sits at
                // startY minus 136.
                itemObj.transform.localPosition = new Vector3(startX, startY - nItemHight * i);
            }
        }
        // SetTimeLabel appends to this label, so it is emptied first; otherwise each refresh would
        // add another copy of the time.
        m_lableTime.text = string.Empty;
        SetTimeLabel(nCityID);
        SetBoxAward(nCityID, configList);
    }

    /// <summary>
    /// Does the same config read as InitDisplay but reuses the existing boxes, changing only the
    /// labels and the box states.
    /// </summary>
    private void UpdataDisplay(int nCityID)
    {
        List<AwardInfo> cityAward = new List<AwardInfo>();
        List<CAwardUnitConfig> configList = new List<CAwardUnitConfig>();
        for (int i = 73; i <= CConfig.Config.nCityMasterOccupyAwardMax; i++)
        {
            int nDay = i - 73 + 1;
            CAwardUnitConfig config = CConfig.Award.GetCityPrefecterAward(nCityID, nDay);
            configList.Add(config);
            if (config == null)
            {
                continue;
            }
            else
            {
                cityAward.AddRange(config.GetAwardList(false));
            }
        }

        m_lableTime.text = string.Empty;
        SetTimeLabel(nCityID);
        SetBoxAward(nCityID, configList);
    }

    private void SetTimeLabel(int nCityID)
    {
        CCityInfoUnitData cityData = CData.cityInfo.GetCityInfoByID(nCityID);
        if (cityData != null && cityData.nOccupyTime != 0)
        {
            // Seconds elapsed since the city was taken. For example, 93780 gives 1 day (86400),
            // the remaining 7380 give 2 hours, and the remaining 180 give 3 minutes.
            int nOccupyTotalTime = Utils.GetServerTimeStamp() - cityData.nOccupyTime;
            int nDayTime = nOccupyTotalTime / (24 * 3600);
            int nHourTime = (nOccupyTotalTime - nDayTime * 24 * 3600) / 3600;
            int nMinTime = (nOccupyTotalTime - nDayTime * 24 * 3600 - nHourTime * 3600) / 60;

            // With at least one day elapsed the label shows days and hours; otherwise it shows
            // hours and minutes.
            if (nDayTime != 0)
            { 
                m_lableTime.text += nDayTime.ToString() + CConfig.CString.FormatStr("day_other");
                m_lableTime.text += nHourTime.ToString() + CConfig.CString.FormatStr("hour");
            }
            else
            { 
                m_lableTime.text += nHourTime.ToString() + CConfig.CString.FormatStr("hour");
                m_lableTime.text += nMinTime.ToString() + CConfig.CString.FormatStr("minitunes"); 
            }
        }

        m_labelReset.text = CConfig.CString.FormatStr("city_offical_base",CConfig.CString.FormatStr("city_master_box_reset"));

        // The reset text moves to 10 units past the time text only when there is a time. With no
        // city data or a zero occupy time it keeps its prefab position.
        if (m_lableTime.text.Length >0)
        {
            m_labelReset.transform.localPosition = new Vector3(m_lableTime.width + 10, 0);
        }
    }

    private void SetBoxAward(int nCityID, List<CAwardUnitConfig> lstConfig)
    {
        for (int i = 0; i < boxList.Count; ++i)
        {
            // Box indices passed to the city data are 1-based.
            bool bCanGetAward = CData.cityInfo.CheckPlayerCanGetCityMasterAwardByIndex(i + 1);
            string itemName = (i + 1).ToString();
            bool bIsGetAward = CData.cityInfo.IsCityPrefecterBoxGetAward(i + 1);
            // Guards against configList being shorter than boxList.
            if (i < lstConfig.Count)
            {
                // When the player is not master of this city, every box is shown unclaimed and not
                // claimable, whatever the per-index flags say.
                if (!CData.cityInfo.IsMasterCity(nCityID))
                {
                    boxList[i].SetInfo(itemName, false, false, lstConfig[i]);
                }
                else
                {
                    boxList[i].SetInfo(itemName, bIsGetAward, bCanGetAward, lstConfig[i]);
                }
            }
        }
    }
}
