/*
 * Shows three time-gated reward slots, each with Get, delay-get and already-claimed buttons. Awake
 * builds the UI once, subscribes to events and queries the status; each status reply reaches
 * UpdateModule, and SetAwardModule then decides per slot which buttons show. Get and delay-get
 * clicks set m_isQueryOpt and m_effectStartPos before asking the server, so a later
 * "strengthPresentGetTips" event flies an effect from that slot to m_effectEndPos and shows a tip.
 * Tips are ignored until a claim from this panel has set the flag, and no code here clears it
 * afterwards.
 */
using UnityEngine;
using MyExtensionMethod;
using System.Collections.Generic;

public class WanHuaYanPanel : MonoBehaviour
{
	/// <summary>
	/// The start point is overwritten with the clicked slot's position; the end point stays fixed.
	/// </summary>
	private Vector3 m_effectStartPos = Vector3.zero;
	private Vector3 m_effectEndPos = new Vector3(-114, 330);

	/// <summary>
	/// m_shengXing is the effect that flies; m_shengXing1 plays where it lands.
	/// </summary>
	private GameObject m_shengXing;
	private GameObject m_shengXing1;

	private UILabel m_timeState;
	private UILabel m_contentDesc;

	private UILabel m_awardDesc1;
	private UILabel m_awardText1;
	private UISprite m_delayIcon1;
	private UILabel m_delayValue1;
	private GameObject m_btnGet1;
	private ExDragButton m_btnHaveAward1;
	private GameObject m_btnDelayGet1;

	private UILabel m_awardDesc2;
	private UILabel m_awardText2;
	private UISprite m_delayIcon2;
	private UILabel m_delayValue2;
	private GameObject m_btnGet2;
	private ExDragButton m_btnHaveAward2;
	private GameObject m_btnDelayGet2;

	private UILabel m_awardDesc3;
	private UILabel m_awardText3;
	private UISprite m_delayIcon3;
	private UILabel m_delayValue3;
	private GameObject m_btnGet3;
	private ExDragButton m_btnHaveAward3;
	private GameObject m_btnDelayGet3;


	bool m_isQueryOpt = false;


	/// <summary>
	/// Paths are fixed; fields numbered 1 to 3 correspond to slot indices 0 to 2 everywhere else in
	/// this class.
	/// </summary>
	private void FindObject(Transform tr)
	{
		tr.Find(ref m_shengXing1, "Effect/UI_ShengXing_1");
		tr.Find(ref m_shengXing, "Effect/UI_ShengXing");

		tr.Find(ref m_timeState, "ActiveTitleImage/Time/txtState");
		tr.Find(ref m_contentDesc, "ActiveTitleImage/Content/txtState");

		tr.Find(ref m_awardDesc1, "Bottom/Award1/Desc");
		tr.Find(ref m_awardText1, "Bottom/Award1/IconBg/Text");
		tr.Find(ref m_delayIcon1, "Bottom/Award1/BtnDelayGet/Icon");
		tr.Find(ref m_delayValue1, "Bottom/Award1/BtnDelayGet/Value");
		tr.Find(ref m_btnGet1, "Bottom/Award1/BtnGet");
		tr.Find(ref m_btnHaveAward1, "Bottom/Award1/BtnHaveAward");
		tr.Find(ref m_btnDelayGet1, "Bottom/Award1/BtnDelayGet");

		tr.Find(ref m_awardDesc2, "Bottom/Award2/Desc");
		tr.Find(ref m_awardText2, "Bottom/Award2/IconBg/Text");
		tr.Find(ref m_delayIcon2, "Bottom/Award2/BtnDelayGet/Icon");
		tr.Find(ref m_delayValue2, "Bottom/Award2/BtnDelayGet/Value");
		tr.Find(ref m_btnGet2, "Bottom/Award2/BtnGet");
		tr.Find(ref m_btnHaveAward2, "Bottom/Award2/BtnHaveAward");
		tr.Find(ref m_btnDelayGet2, "Bottom/Award2/BtnDelayGet");

		tr.Find(ref m_awardDesc3, "Bottom/Award3/Desc");
		tr.Find(ref m_awardText3, "Bottom/Award3/IconBg/Text");
		tr.Find(ref m_delayIcon3, "Bottom/Award3/BtnDelayGet/Icon");
		tr.Find(ref m_delayValue3, "Bottom/Award3/BtnDelayGet/Value");
		tr.Find(ref m_btnGet3, "Bottom/Award3/BtnGet");
		tr.Find(ref m_btnHaveAward3, "Bottom/Award3/BtnHaveAward");
		tr.Find(ref m_btnDelayGet3, "Bottom/Award3/BtnDelayGet");

	}

	private void Awake()
	{
		if (!m_isCreateUI)
		{
			CreateUI();
		}

		// Only the status reply rebuilds the view; the get and repair events trigger a new query
		// instead of updating directly.
		EventDispatcher.GameWorld.Regist("strengthPresentQueryStatus", UpdateWanHuaYanStatus);
		EventDispatcher.GameWorld.Regist("strengthPresentGet", UpdateWanHuaYanData);
		EventDispatcher.GameWorld.Regist("proactivehPresentRepair", UpdateWanHuaYanData);
		EventDispatcher.GameWorld.Regist("strengthPresentGetTips", ShowTips);

		// The result arrives through "strengthPresentQueryStatus" and UpdateWanHuaYanStatus.
		CData.playerInfo.QueryPresentStrenthStatus();
	}

	private bool m_isCreateUI = false;

	private void CreateUI()
	{
		m_isCreateUI = true;

		FindObject(transform);

		// Each lambda captures a fixed slot index from 0 to 2.
		UIEventListener.Get(m_btnGet1).onClick = (GameObject go) =>
		{
			OnBtnGetAward(0);
		};
		UIEventListener.Get(m_btnGet2).onClick = (GameObject go) =>
		{
			OnBtnGetAward(1);
		};
		UIEventListener.Get(m_btnGet3).onClick = (GameObject go) =>
		{
			OnBtnGetAward(2);
		};

		// The already-claimed buttons only show a tip and send no request.
		m_btnHaveAward1.onClick.Add(new EventDelegate(() =>
		{
			CUIPanelContral.ShowTipByKey("str_wanhuayan_text3");
		}));
		m_btnHaveAward2.onClick.Add(new EventDelegate(() =>
		{
			CUIPanelContral.ShowTipByKey("str_wanhuayan_text3");
		}));
		m_btnHaveAward3.onClick.Add(new EventDelegate(() =>
		{
			CUIPanelContral.ShowTipByKey("str_wanhuayan_text3");
		}));
	}
					
	private void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("strengthPresentQueryStatus", UpdateWanHuaYanStatus);
		EventDispatcher.GameWorld.UnRegist("strengthPresentGet", UpdateWanHuaYanData);
		EventDispatcher.GameWorld.UnRegist("proactivehPresentRepair", UpdateWanHuaYanData);
		EventDispatcher.GameWorld.UnRegist("strengthPresentGetTips", ShowTips);
	}

	private object UpdateWanHuaYanData(object[] objs)
	{
		CData.playerInfo.QueryPresentStrenthStatus();

		return null;
	}

	private object ShowTips(object[] objs)
	{
		if (m_isQueryOpt)
		{
			// 特效
			m_shengXing.transform.localPosition = m_effectStartPos;
			m_shengXing.SetActive(true);
			// A one-second tween from the slot to the end point. On finish, the landing effect is
			// moved to where the flyer stopped and toggled off then on to restart it, then hidden
			// after 0.6 s; Invoke looks up DisalbeShengXing1 by its string name, so renaming that
			// method breaks this silently.
			TweenPosition tween = TweenPosition.Begin(m_shengXing, 1, m_effectEndPos);
			tween.method = UITweener.Method.EaseInOut;
			tween.SetOnFinished(() =>
			{
				m_shengXing.SetActive(false);
				m_shengXing1.transform.localPosition = m_shengXing.transform.localPosition;
				m_shengXing1.SetActive(false);
				m_shengXing1.SetActive(true);
				Invoke("DisalbeShengXing1", 0.6f);
			});
			tween.PlayForward();

			// Parameter 0 is the number shown in the tip.
			int n = EventDispatcher.GetParamValue<int>(0, objs);
			CUIPanelContral.ShowTipByKey("str_wanhuayan_text5", n);
		}

		return null;
	}

	private void DisalbeShengXing1()
	{
		m_shengXing1.SetActive(false);
	}

	/// <summary>
	/// The cost is compared with nEMoney; btnIdx arrives 1-based from SetAwardModule, so slot 0
	/// sends 1. With too little money, only the pay tips panel opens.
	/// </summary>
	private void OnBtnDelayGet(int btnIdx, int cost, Vector3 pos)
	{
		if (CData.playerInfo.nEMoney >= cost)
		{
			m_isQueryOpt = true;
			m_effectStartPos = pos;
			CData.playerInfo.GetDelayPresentStrengthAsk((byte)btnIdx);
		}
		else
		{
			CUIPanelContral.ShowPayTipsPanel(string.Empty);
		}
	}

	private void OnBtnGetAward(int btnIdx)
	{
		// Set before the checks, so even a click that sends nothing enables later tips.
		m_isQueryOpt = true;

		// Checks run in order: the current open slot, if unclaimed, sends a request; a claimed
		// slot shows text3; an unopened slot shows text4; an opened, unclaimed slot that is not
		// current does nothing.
		if (btnIdx == CData.playerInfo.wanHuaYanData.currOpenIndex
			&& CData.playerInfo.wanHuaYanData.awardStateList[btnIdx] == false)
		{
			// The request carries no slot; the index only picks where the effect starts.
			m_effectStartPos = m_posDic.GetValue(btnIdx, Vector3.zero);
			CData.playerInfo.GetPresentStrengthAsk();
		}
		else if (CData.playerInfo.wanHuaYanData.awardStateList[btnIdx])
		{
			CUIPanelContral.ShowTipByKey("str_wanhuayan_text3");
		}
		else if (CData.playerInfo.wanHuaYanData.openStateList[btnIdx] == false)
		{
			CUIPanelContral.ShowTipByKey("str_wanhuayan_text4");
		}
	}

	private object UpdateWanHuaYanStatus(object[] objs)
	{
		UpdateModule();
		return null;
	}

	public void UpdateModule()
	{
		if (!m_isCreateUI)
		{
			CreateUI();
		}

		CActivityTypeUnitConfig config = CConfig.ActivityType.GetActiveConfigByTypeID((int)ACTIVE_TYPE.ACTIVE_WANHUAYAN);
		// Without the activity config, labels and buttons keep their previous state.
		if (config == null)
		{
			return;
		}

		m_timeState.text = CConfig.CString.GetStr("activeTimeTypePermanent");
		m_contentDesc.text = config.strDesc;

		// Each slot's config id pairs with slot index 0, 1 and 2 in that order.
		SetAwardModule(m_awardDesc1, m_awardText1, m_btnGet1, m_btnDelayGet1,
			m_btnHaveAward1, m_delayIcon1, m_delayValue1, (int)CONFIG_ID.Acitve_Present_Stenth_Config_OpenMin1, 0);
		SetAwardModule(m_awardDesc2, m_awardText2, m_btnGet2, m_btnDelayGet2,
			m_btnHaveAward2, m_delayIcon2, m_delayValue2, (int)CONFIG_ID.Acitve_Present_Stenth_Config_OpenMin2, 1);
		SetAwardModule(m_awardDesc3, m_awardText3, m_btnGet3, m_btnDelayGet3,
			m_btnHaveAward3, m_delayIcon3, m_delayValue3, (int)CONFIG_ID.Acitve_Present_Stenth_Config_OpenMin3, 2);
	}

	private void SetAwardModule(UILabel desc, UILabel value, GameObject btnGet, GameObject btnDelayGet, 
		ExDragButton btnHaveAward, UISprite delayGetIcon, UILabel delayGetValue, int activeTypeID, int idx)
	{
		CConfigUnitConfig config = CConfig.Config.GetConfigUnit(activeTypeID);
		// A missing config unit leaves that slot untouched, including its delay-get handler.
		if (config == null)
		{
			return;
		}

		// nData1 is in seconds and shown as hours rounded up: 5400 gives 1.5, shown as 2. nData3
		// is the award amount, nData4 the delay-get cost, and nData5 == 1 picks the first icon.
		desc.text = CConfig.CString.FormatStr("str_wanhuayan_text1", Mathf.CeilToInt(config.nData1 / 3600f));
		value.text = CConfig.CString.FormatStr("str_wanhuayan_text2", config.nData3);
		delayGetValue.text = config.nData4.ToString();
			
		delayGetIcon.spriteName = (config.nData5 == 1) ? "sIcon3" : "sIcon4";

		var wanHuaYanData = CData.playerInfo.wanHuaYanData;
		bool isGeting = wanHuaYanData.awardStateList[idx];
		// Claimable means unclaimed and either not yet opened or the current open slot. Claimed
		// shows only the claimed button; claimable and not past time shows Get; an opened,
		// unclaimed non-current slot, or any unclaimed slot past nData2, shows delay-get.
		bool isCanGet = (!wanHuaYanData.openStateList[idx] || idx == wanHuaYanData.currOpenIndex)
			&& isGeting == false;
		bool isPassTime = IsPassTime(config);

		btnGet.SetActive(isCanGet && !isPassTime);
		btnHaveAward.gameObject.SetActive(isGeting);
		ExButton btn = btnGet.GetComponent<ExButton>();
		// Grayed when the slot is unopened or claimed; since Get is hidden once claimed, in
		// practice this marks unopened slots.
		btn.isGrayModel = wanHuaYanData.openStateList[idx] == false || wanHuaYanData.awardStateList[idx];
		btn.label = GetBtnDesc(idx, wanHuaYanData);
		btnDelayGet.SetActive((!isCanGet || isPassTime) && !isGeting);
		Vector3 pos = m_posDic.GetValue(idx, Vector3.zero);
		// The handler is replaced on every refresh, so it uses the current cost and slot position
		// and sends the 1-based index.
		UIEventListener.Get(btnDelayGet).onClick = (GameObject go) =>
		{
			OnBtnDelayGet(idx + 1, config.nData4, pos);
		};
	}

	private bool IsPassTime(CConfigUnitConfig config)
	{
		if (config != null)
		{
			int serverTime = Utils.GetServerTotalSecBaseFive();
			// Server seconds strictly greater than nData2 count as passed; equal does not.
			if (serverTime > config.nData2)
			{
				return true;
			}
		}

		return false;
	}

	private string GetBtnDesc(int idx, CPlayerInfoData.WanHuaYanData wanHuaYanData)
	{
		if (wanHuaYanData.awardStateList[idx])
		{
			return CConfig.CString.GetStr("str_wanhuayan_btn2");
		}
		else if (wanHuaYanData.openStateList[idx])
		{
			return CConfig.CString.GetStr("str_wanhuayan_btn1");
		}
		
		return CConfig.CString.GetStr("str_wanhuayan_btn1");
	}

	/// <summary>
	/// Effect start positions per slot; lookups fall back to Vector3.zero for any other index.
	/// </summary>
	private static readonly Dictionary<int, Vector3> m_posDic = new Dictionary<int, Vector3>()
	{
		{ 0, new Vector3(-235, -160) },
		{ 1, new Vector3(-20, -160) },
		{ 2, new Vector3(200, -160)}
	};

	float m_effectPalyTime = 0;

	/// <summary>
	/// HidePanel and ShowPanel only toggle the object; the first ShowPanel triggers Awake.
	/// </summary>
	public void HidePanel()
	{
		gameObject.SetActive(false);
	}

	public void ShowPanel()
	{
		gameObject.SetActive(true);
	}
}
