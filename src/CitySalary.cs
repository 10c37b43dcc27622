/*
 * Drives one city slot of a salary view in one of two states. ShowInfo fills it for a city the
 * player holds (city picture, office title, box, reward icons, countdown, claim and exit buttons).
 * ShowFunOpen fills an unheld slot with lock or unlock text and the go button. m_data decides the
 * state: ShowFunOpen returns at once when ShowInfo has stored data. Update counts down the time
 * set by ShowInfo and asks for fresh prize data once it drops below zero, while the buttons open
 * city, map, retreat and box panels or send claim requests from the stored m_data.
 */
using UnityEngine;

public class CitySalary : MonoBehaviour {

	UITexture m_textureCity;
	ExButton m_btnCityBG;
	ExButton m_btnBox;
	ExButton m_btnAward;
	ExButton m_btnGo;
	ExButton m_btnGoCity;		// 1.6需求，礼器，进行中，添加快速进入城市的快捷按钮
	ExButton m_btnExit;
	UILabel m_uiLabelCityName;
	UILabel m_uiLabelStateUnlock;	// 解锁信息
	UILabel m_uiLabelCityUnlock;	// 解锁信息
	UILabel m_uiLabelTipUnlock;		// 解锁信息
	UILabel m_uiLabelLeftTime;

	ItemIconObject m_itemIcon_1;
	ItemIconObject m_itemIcon_2;

	/// <summary>
	/// Prize data for the held city; it stays null for an unheld slot, which makes ShowFunOpen show
	/// the lock state and makes the box, exit and go-to-city handlers do nothing.
	/// </summary>
	CWorldPrizeData m_data;
	/// <summary>
	/// Picks which of three occupy function types ShowFunOpen checks; a value other than 1, 2 or 3
	/// matches none of them, so no lock or unlock text is shown.
	/// </summary>
	public int m_cityIndex = 1;

	/// <summary>
	/// Seconds left on the countdown, set by ShowInfo and lowered by Update; m_fDeltaTime collects
	/// frame time until more than one second has passed.
	/// </summary>
	float m_nLeftTimeBase;
	float m_fDeltaTime;

	/// <summary>
	/// Set only by ShowFunOpen; OnBtnGOTOClick opens the map only while it is true.
	/// </summary>
	bool m_isFunOpen;

	// Use this for initialization
	void Awake () {
		m_textureCity = transform.FindChild("TextureCity").GetComponent<UITexture>();
		m_btnCityBG = transform.FindChild("cityBG").GetComponent<ExButton>();
		m_btnCityBG.isEnabled = true;
		m_btnBox = transform.FindChild("box").GetComponent<ExButton>();		
		m_btnBox.gameObject.SetActive(false);
		m_btnBox.onClick.Add(new EventDelegate(OnBtnBox));
		m_btnAward = transform.FindChild("btnAward").GetComponent<ExButton>();
		m_btnAward.onClick.Add(new EventDelegate(onBtnAward));
		m_btnAward.gameObject.SetActive(false);
		m_btnGo = transform.FindChild("btnGo").GetComponent<ExButton>();
		// Both btnGo and the city background call OnBtnGOTOClick; most widgets start hidden until
		// ShowInfo or ShowFunOpen picks a state.
		Utils.UIOnClick(m_btnGo.gameObject, OnBtnGOTOClick, true);
		m_btnGo.gameObject.SetActive(false);
		m_btnGoCity = transform.FindChild("btnGoCity").GetComponent<ExButton>();
		Utils.UIOnClick(m_btnGoCity.gameObject, OnBtnGoToCity, true);
		Utils.UIOnClick(m_btnCityBG.gameObject, OnBtnGOTOClick, true);
		m_btnGoCity.gameObject.SetActive(false);
		m_btnExit = transform.FindChild("btnExit").GetComponent<ExButton>();
		m_btnExit.gameObject.SetActive(false);
		m_btnExit.onClick.Add(new EventDelegate(OnBtnExit));
		m_uiLabelCityName = transform.FindChild("cityName").GetComponent<UILabel>();
		m_uiLabelCityName.gameObject.SetActive(false);
		m_uiLabelStateUnlock = transform.FindChild ("stateUnlock").GetComponent<UILabel> ();
		m_uiLabelStateUnlock.gameObject.SetActive (false);
		m_uiLabelCityUnlock = transform.FindChild ("cityUnlock").GetComponent<UILabel> ();
		m_uiLabelCityUnlock.gameObject.SetActive (false);
		m_uiLabelTipUnlock = transform.FindChild ("tipUnlock").GetComponent<UILabel> ();
		m_uiLabelTipUnlock.gameObject.SetActive (false);
		m_uiLabelLeftTime = transform.FindChild("leftTime").GetComponent<UILabel>();
		m_itemIcon_1 = transform.FindChild("UIItemIcon_1").GetComponent<ItemIconObject>();
		m_itemIcon_1.gameObject.SetActive(false);
		m_itemIcon_2 = transform.FindChild("UIItemIcon_2").GetComponent<ItemIconObject>();
		m_itemIcon_2.gameObject.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () {
		if (m_nLeftTimeBase > 0) {
			// Frame time is collected and taken off in one step once it passes a second, so the
			// label changes about once per second: frames of 0.4 s give 0.4, 0.8, 1.2, and at 1.2
			// the whole 1.2 is subtracted and the collector resets.
			m_fDeltaTime += Time.deltaTime;
			if (m_fDeltaTime > 1) {
				m_nLeftTimeBase -= m_fDeltaTime;
			
				// The cast truncates, so 59.7 seconds left shows as 59.
				m_uiLabelLeftTime.text = Utils.FormatTimeBySec((int)m_nLeftTimeBase, ":", true, true, false);
				m_fDeltaTime = 0;

			}
		}
		// 特殊策划需求：
		// CD已结束（数据仍然未更新）时，重新查询一下数据
		else if (m_nLeftTimeBase < 0) {
			// 再次查询一次数据
			CData.playerInfo.QueryWorldPrize();
		}
	}

	public void ShowInfo(CWorldPrizeData data, int nCity)
	{
		m_data = data;

		// With no data the method returns before touching any widget, so the slot keeps whatever
		// it showed before.
		if (m_data == null)
			return;
		// A held city disables the background button; ShowFunOpen enables it again.
		if (data != null && nCity != 0)
			m_btnCityBG.isEnabled = false;
		CCityTypeUnitConfig config = CConfig.CityType.GetCityByID(nCity);
		if (config == null)
			return;

		m_textureCity.gameObject.SetActive(true);
		CResManager.singleton.LoadCityIconUIRes(m_textureCity, config.nLevel, false);
		Utils.SetActiveSafety(m_btnExit.gameObject, true);

		// The box is offered only for office index 1, the same index onBtnAward treats as the city
		// master.
		if (data.nCityOfficalIndex == 1)
			m_btnBox.gameObject.SetActive(true);
		else
			m_btnBox.gameObject.SetActive(false);

		string strOfficalName = CConfig.Officer.GetOfficerName(config.nLevel,m_data.nCityOfficalIndex);
		m_uiLabelCityName.text = config.strName + strOfficalName;
		m_uiLabelCityName.gameObject.SetActive(true);

		CAwardUnitConfig awardconfig = data.GetAwardConfig();
		if (awardconfig != null)
		{
			Utils.SetActiveSafety(m_itemIcon_1.gameObject, true);
			Utils.SetActiveSafety(m_itemIcon_2.gameObject, true);
			// The privilege bonus is in thousandths: a bonus of 200 gives 1.2, so an award value
			// of 500 becomes 600 after truncation. Only awards whose type id is 1 get it; others
			// keep the config value.
			float fPecent = 1f + (CData.playerInfo.GetPrivilegeAddOccupyCityMoney() * 0.001f);
			int nCount1 = awardconfig.award0 == 1
				? (int)(awardconfig.awardValue0 * fPecent)
					: awardconfig.awardValue0;
			int nCount2 = awardconfig.award1 == 1
				? (int)(awardconfig.awardValue1 * fPecent)
					: awardconfig.awardValue1;
			// With a positive amount each count is multiplied by it, so 600 with nAmount 3 shows
			// 1800; otherwise the single count is shown.
			if (data.nAmount > 0){
				m_itemIcon_1.SetData(awardconfig.award0, 0, nCount1 * data.nAmount, false, false, 0, false, false);
				m_itemIcon_2.SetData(awardconfig.award1, 0, nCount2 * data.nAmount, false, false, 0, false, false);
			}
			else
			{
				m_itemIcon_1.SetData(awardconfig.award0, 0, nCount1, false, false, 0, false, false);
				m_itemIcon_2.SetData(awardconfig.award1, 0, nCount2, false, false, 0, false, false);
			}
		}
		// Gray means nothing to claim; onBtnAward checks this flag and shows a tip instead of
		// sending requests.
		if (data.nAmount > 0)
			m_btnAward.isGrayModel = false;
		else
			m_btnAward.isGrayModel = true;
		// Starts the countdown that Update runs.
		m_nLeftTimeBase = CWorldPrizeData.GetLeftTime(m_data.nDrawTime);
		m_uiLabelLeftTime.text = Utils.FormatTimeBySec((int)m_nLeftTimeBase, ":", true, true, false);
		m_uiLabelLeftTime.gameObject.SetActive(true);
		m_btnGo.gameObject.SetActive(false);
		m_btnAward.gameObject.SetActive(true);
		m_btnGoCity.gameObject.SetActive(true);
		m_uiLabelCityUnlock.gameObject.SetActive(false);
	}

	void OnBtnBox()
	{
		if (m_data == null)
			return;
		CUIPanelContral.ShowLairdBoxAwardPanel( m_data.nCityID );
	}

	void OnBtnGOTOClick(GameObject go)
	{
		// The map opens only when the city garrison function is open and ShowFunOpen found this
		// slot's occupy function open; maxlv is the highest city level the player's title allows,
		// and 0 or less opens nothing.
		if(CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_CARRISON))	// 功勋之路 1.6
		{
			if(m_isFunOpen){
				int maxlv = CConfig.CityType.GetHighestLevelByPeerage(CData.playerInfo.nTitle);
				if(0 < maxlv){
					CUIPanelContral.ShowMiniMapPanelByCityLevel(maxlv);
				}
			}
		}
	}

	void OnBtnExit()
	{
		if (m_data != null)
			CUIPanelContral.ShowCityRetreatConfirmPanel ( m_data.nCityID , m_data.nCityOfficalIndex );
	}

	// 进入所在城池
	void OnBtnGoToCity(GameObject go)
	{
		if(m_data != null && m_data.nCityID != 0)
		{
			// The city id is stored in a shared global before the jump, since JumpPanel receives
			// only its two numbers.
			CGlobalData.nowAutoOpenCityID = m_data.nCityID;
			Utils.JumpPanel (6, 11);
		}
	}

	void onBtnAward()
	{
		if(m_btnAward.isGrayModel)
		{
			CUIPanelContral.ShowTipByKey("salary_award_not_time");
			return;
		}
		if( m_data.nCityOfficalIndex == 1)	//城主需要确定领取城防军的奖励
		{
			// One request per prefect award index: i runs from 73 to nCityMasterOccupyAwardMax and
			// maps 73 to index 1, 74 to 2, so a maximum of 75 gives indexes 1 to 3 and a maximum
			// below 73 sends none. Indexes with no award config are skipped.
			for(int i = 73; i <= CConfig.Config.nCityMasterOccupyAwardMax; i++)
			{
				int nIndex = i - 73 + 1;
				CAwardUnitConfig awardConfig = CConfig.Award.GetCityPrefecterAward(m_data.nCityID, nIndex);
				if(awardConfig == null)continue;
				CData.cityInfo.RequestCityPrefectDrawPrize(awardConfig.type, awardConfig.data1);
			}
		}
		// The salary claim is sent for every office, then prize data is queried again.
		CData.playerInfo.GetWorldPrize(2, m_data.nCityID );
		CData.playerInfo.QueryWorldPrize();

	}

	// 五个城池入口，修改满足条件时的必要数据，用于对ui做出响应，
	public void ShowFunOpen()
	{
		if (m_data != null) // 已被占领
			return;
		// Starts true; an m_cityIndex outside 1 to 3 leaves it true and funConfig null, so both
		// text branches below are skipped and btnGo keeps its previous visibility.
		m_isFunOpen = true;
		
		// 获取功能开启的结构体
		CFunOpenUnitConfig funConfig = null;
		if (m_cityIndex == 1) {
			m_isFunOpen = CData.playerInfo.IsFunOpen (CFunOpenConfig.FUN_TYPE_CITY_OCCUPY_1);
			m_btnGo.gameObject.SetActive (m_isFunOpen);
			funConfig = CConfig.FunOpen.GetFunOpenConfigUnit(CFunOpenConfig.FUN_TYPE_CITY_OCCUPY_1);
		} else if (m_cityIndex == 2) {
			m_isFunOpen = CData.playerInfo.IsFunOpen (CFunOpenConfig.FUN_TYPE_CITY_OCCUPY_2);
			m_btnGo.gameObject.SetActive (m_isFunOpen);
			funConfig = CConfig.FunOpen.GetFunOpenConfigUnit(CFunOpenConfig.FUN_TYPE_CITY_OCCUPY_2);
		} else if (m_cityIndex == 3) {
			m_isFunOpen = CData.playerInfo.IsFunOpen (CFunOpenConfig.FUN_TYPE_CITY_OCCUPY_3);
			m_btnGo.gameObject.SetActive (m_isFunOpen);
			funConfig = CConfig.FunOpen.GetFunOpenConfigUnit(CFunOpenConfig.FUN_TYPE_CITY_OCCUPY_3);
		}

		// Locked: shows the title required by nUnlockTitleLevel, hides btnGo and grays the
		// background.
		if (!m_isFunOpen && funConfig != null){

			CPeerageTypeUnitConfig lockLvConfig = CConfig.PeerageType.GetPeerageUnitConfig(funConfig.nUnlockTitleLevel);
            // Returning here also skips the reset block at the end of the method.
            if (lockLvConfig == null)
            {
                return;
            }
            m_uiLabelStateUnlock.text = CConfig.CString.FormatStr( "gongxun_tip_unlocked_no_star", lockLvConfig.GetPeerageName(true));
			m_uiLabelStateUnlock.gameObject.SetActive (true);
			m_btnGo.gameObject.SetActive (false);
			m_uiLabelTipUnlock.gameObject.SetActive (true);
			m_btnCityBG.isGrayModel = true;
		}
		if (m_isFunOpen && funConfig != null){
			CPeerageTypeUnitConfig lockLvConfig = CConfig.PeerageType.GetPeerageUnitConfig(funConfig.nUnlockTitleLevel);
            if (lockLvConfig == null)
            {
                return;
            }
            m_uiLabelCityUnlock.text = CConfig.CString.FormatStr("salary_city_laird_state_unlock", lockLvConfig.GetPeerageName(true));
			m_uiLabelCityUnlock.gameObject.SetActive (true);
			m_btnGo.gameObject.SetActive (true);
			m_uiLabelTipUnlock.gameObject.SetActive (false);
			m_btnCityBG.isGrayModel = false;
		}

		// Hides every widget of the held state and re-enables the background button that ShowInfo
		// disabled.
		m_textureCity.gameObject.SetActive(false);
		m_btnAward.gameObject.SetActive(false);
		m_btnGoCity.gameObject.SetActive(false);
		m_btnBox.gameObject.SetActive(false);
		m_uiLabelCityName.gameObject.SetActive(false);
		m_itemIcon_1.gameObject.SetActive(false);
		m_itemIcon_2.gameObject.SetActive(false);
		m_uiLabelLeftTime.gameObject.SetActive(false);
		m_btnCityBG.isEnabled = true;
		Utils.SetActiveSafety(m_btnExit.gameObject, false);
	}
}
