/*
 * Shows the final page of the seven-carnival activity: a title texture, a countdown label, a
 * progress label and two rows of reward icons. Awake builds seven icon clones per row from a
 * hidden template and looks up the config of the SEVEN_CARNIVAL_FINAL type. When
 * "strSevenCanivalPanelSelectPage" is dispatched, OnUpdatePage shows or hides the page by
 * comparing activity types and then calls Show to refill every widget. Show loads the remaining
 * seconds, which LateUpdate counts down about once per second and announces with
 * "strSevenCanivalTimeUp" when it reaches zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class SevenCarnivalFinalPage : MonoBehaviour
{
	/// <summary>
	/// Icon slots built per row; awards past this count in the config have no slot and are never
	/// shown.
	/// </summary>
	private const int MAX_AWARD_ITEM_AMOUNT = 7;
	/// <summary>
	/// Horizontal step between slots in local units: slot i sits at posBase.x + i * 85, so slot 3
	/// is 255 to the right of the template.
	/// </summary>
	private const int AWARD_ITEM_WIDTH = 85;

	private UITexture imgTitle;
	private UILabel m_uiLabelLeftTime;
	private UILabel m_uiLabelCurProcess;

	private GameObject curAwardList;
	private GameObject finalAwardList;

	private ItemIconObject curItem;
	private ItemIconObject finalItem;

	private List<ItemIconObject> lstCurAward = new List<ItemIconObject>();
	private List<ItemIconObject> lstFinalAward = new List<ItemIconObject>();

	private Vector3 posBase = Vector3.zero;

	/// <summary>
	/// Whole seconds shown on the label; LateUpdate only ticks while this is above zero.
	/// </summary>
	private int m_nLeftTimeSec = 0;
	/// <summary>
	/// Frame time gathered since the last one-second step.
	/// </summary>
	private float fTime = 0f;
	/// <summary>
	/// Float copy of the remaining time, which is reduced by the exact time gathered so fractions
	/// of a second are not lost.
	/// </summary>
	private float fValueTime = 0f;

	private CActivityTypeUnitConfig m_activityType;

	void Awake()
	{
		imgTitle = transform.FindChild("Texture").GetComponent<UITexture>();
		m_uiLabelLeftTime = transform.FindChild("leftTime").GetComponent<UILabel>();
		m_uiLabelCurProcess = transform.FindChild("curProcess").GetComponent<UILabel>();

		curAwardList = transform.FindChild("curAwardList").gameObject;
		finalAwardList = transform.FindChild("finalAwardList").gameObject;

		curItem = curAwardList.transform.FindChild("ItemPrefab").GetComponent<ItemIconObject>();
		curItem.gameObject.SetActive(false);
		// Both rows are laid out from this position of the current-row template, so the final row
		// lines up with it horizontally.
		posBase = curItem.transform.localPosition;

		finalItem = finalAwardList.transform.FindChild("ItemPrefab").GetComponent<ItemIconObject>();
		finalItem.gameObject.SetActive(false);

		for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            var awardItemGO = NGUITools.AddChild(curAwardList, curItem.gameObject);
            ItemIconObject awardItem = awardItemGO.GetComponent<ItemIconObject>();
            if (awardItem != null)
            {
                awardItem.transform.localScale = curItem.transform.localScale;
				awardItem.transform.localPosition = new Vector3(posBase.x + i * AWARD_ITEM_WIDTH, posBase.y, posBase.z);
                lstCurAward.Add(awardItem);
            }
        }

		for (int i = 0; i < MAX_AWARD_ITEM_AMOUNT; i++)
        {
            var awardItemGO = NGUITools.AddChild(finalAwardList, finalItem.gameObject);
            ItemIconObject awardItem = awardItemGO.GetComponent<ItemIconObject>();
            if (awardItem != null)
            {
                awardItem.transform.localScale = finalItem.transform.localScale;
				awardItem.transform.localPosition = new Vector3(posBase.x + i * AWARD_ITEM_WIDTH, posBase.y, posBase.z);
                lstFinalAward.Add(awardItem);
            }
        }

		// May be null; Show and OnUpdatePage check it before use.
		m_activityType = CConfig.ActivityType.GetActiveConfigByTypeID((int)VActiveType.SEVEN_CARNIVAL_FINAL);
        EventDispatcher.GameWorld.Regist("strSevenCanivalPanelSelectPage", OnUpdatePage);
	}

	void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strSevenCanivalPanelSelectPage", OnUpdatePage);
    }

	void LateUpdate()
    {
        if (m_nLeftTimeSec > 0)
        {
            fTime += Time.deltaTime;
            // Subtracts the whole gathered time, not one second: with fValueTime 100 and fTime
            // 1.02, fValueTime becomes 98.98 and the label shows 98.
            if (fTime > 1f)
            {
                fValueTime -= fTime;
                m_nLeftTimeSec = (int)fValueTime;
                m_uiLabelLeftTime.text = Utils.FormatTimeBySec(m_nLeftTimeSec, ":");
                fTime = 0;

                // Lets the activity config decide whether this remaining value should trigger a
                // fresh activity query.
                if (CConfig.ActivityType.isTimeUpData(m_nLeftTimeSec))
                {
                    CData.active.QueryActiveInfo();
                }

                // Dispatched once, because with m_nLeftTimeSec at or below zero the outer check
                // stops further ticks.
                if (m_nLeftTimeSec <= 0)
                {
					EventDispatcher.GameWorld.DispatchEvent("strSevenCanivalTimeUp");
                }
            }
        }
    }

	private object OnUpdatePage(params object[] objs)
    {
        int index = EventDispatcher.GetParamValue<int>(0, objs);
        CActivityTypeUnitConfig config = EventDispatcher.GetParamValue<CActivityTypeUnitConfig>(1, objs);

		// If either config is null, visibility is left as it was, but Show still runs.
		if (m_activityType != null && config != null)
		{
			if(m_activityType.nActivityType != config.nActivityType)
			{
				gameObject.SetActive(false);
			}
			else 
			{
				gameObject.SetActive(true);
			}
		}

		Show();
        return null;
    }

	private void Show()
	{
		if(m_activityType != null)
		{
			CResManager.singleton.LoadSpecialActiveUIRes(imgTitle, m_activityType.nPicture);
		}

		bool isDateOver = false;
        int nMinLevel = 0;
        int nMaxLevel = 0;
        if (m_activityType != null)
        {
            // m_nLeftTimeSec is passed by ref and overwritten here; with no config it keeps its
            // previous value.
            CData.active.GetActivityInfo(m_activityType.nID, ref isDateOver, ref nMinLevel, ref nMaxLevel, ref m_nLeftTimeSec);
        }

        if (m_nLeftTimeSec > 0)
        {
            // Reseeds the float countdown from the fresh server value so LateUpdate counts down
            // from it.
            fValueTime = m_nLeftTimeSec;
            m_uiLabelLeftTime.text = Utils.FormatTimeBySec(m_nLeftTimeSec, ":");
            m_uiLabelLeftTime.gameObject.SetActive(true);
        }
        else
        {
            m_uiLabelLeftTime.gameObject.SetActive(false);
        }

		int nAllCount = CData.active.m_nAllSevenCarnivalCount;
		int nCurProcess = CData.active.m_nFinishSevenCarnivalCount;
		m_uiLabelCurProcess.text = CConfig.CString.FormatStr("active_current_process", nCurProcess, nAllCount);

		CAwardUnitConfig awardUnitConfig = CConfig.ActivityType.GetFinalAwardUnitConfig();
        if (awardUnitConfig != null)
        {
            var awardList = awardUnitConfig.GetAwardList(false);
			for (int i = 0; i < lstCurAward.Count; i++)
			{
				if (i < awardList.Count)
                {
                    lstCurAward[i].gameObject.SetActive(true);
              		// The current row scales each award by finished activities: an award value of
              		// 10 with 3 finished shows 30.
              		lstCurAward[i].SetData(awardList[i].awardTypeID, 0, awardList[i].awardValue * nCurProcess);
					int effectType = CConfig.ItemEffect.GetEffectByItemTypeID(awardList[i].awardTypeID);
					lstCurAward[i].SetIconEffect(effectType);
                }
                else
                {
                    lstCurAward[i].gameObject.SetActive(false);
                }
			}
        }

		if (awardUnitConfig != null)
        {
            var awardList = awardUnitConfig.GetAwardList(false);
			for (int i = 0; i < lstFinalAward.Count; i++)
			{
				if (i < awardList.Count)
                {
                    lstFinalAward[i].gameObject.SetActive(true);
              		// The final row scales by the total activity count, showing what completing
              		// every activity would give.
              		lstFinalAward[i].SetData(awardList[i].awardTypeID, 0, awardList[i].awardValue * nAllCount);
					int effectType = CConfig.ItemEffect.GetEffectByItemTypeID(awardList[i].awardTypeID);
					lstFinalAward[i].SetIconEffect(effectType);
                }
                else
                {
                    lstFinalAward[i].gameObject.SetActive(false);
                }
			}
        }
	}
}
