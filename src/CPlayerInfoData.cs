/*
 * Keeps the logged-in player's state in one singleton and runs the client side of login, relogin,
 * heartbeat, day rollover, chat buffering and many one-way server requests. A normal login goes
 * like this: LoginServer or ReLoginServer opens a socket, and ConnectResult calls OnLoginServer on
 * success to send the login string. SetPlayerInfo then clears the other data stores and copies the
 * server's player packet into the public fields, and QueryDataByLogin sends the follow-up queries.
 * The caller must drive OnTimer regularly; it saves settings on a repeating timer and sends a
 * heartbeat query about every 15 seconds, forcing a disconnect after repeated unanswered ones.
 * Incoming packets land in the Sync/Update/Deal methods, which either overwrite fields or add
 * deltas, and Clear resets session state between logins.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

public class CPlayerInfoData : Singleton<CPlayerInfoData>
{
	////login server
	public enum NETMSG_CONNECT_RESULT
	{
		NETMSG_CONNSUCC = 0,
		NETMSG_CONNFAILED = 1,
		NETMSG_DISCONN = 2
	}
	////gift
	public enum GIFT_FIAL_CODE
	{
		ACT_GIFT_CODE_CODE_NOCODE = 1,
		ACT_GIFT_CODE_CODE_PAST = 2,
		ACT_GIFT_CODE_CODE_USED = 3,
		ACT_GIFT_CODE_CODE_SYSTEM = 4,
		ACT_GIFT_CODE_CODE_REPEATED = 5
	}
	////world salary
	public enum WORLD_PRIZE_TYPE
	{
		PRIZE_TYPE_NORMAL = 1,
		PRIZE_TYPE_GARRISON = 2,
		PRIZE_TYPE_HISTROY = 3,
		PRIZE_TYPE_CORP = 4		////军团历史最高排名奖励
	}
	////wan hua yan 
	public class WanHuaYanData
	{
		/// <summary>
		/// The two lists always hold three entries and are read in parallel by slot index;
		/// currOpenIndex stays -1 until an update with operate type 3 arrives, and HasAward treats
		/// -1 as no award.
		/// </summary>
		public List<bool>	openStateList;
		public List<bool>	awardStateList;
		public int			currOpenIndex;
		
		public WanHuaYanData()
		{
			openStateList = new List<bool>() { false, false, false };
			awardStateList = new List<bool>() { false, false, false };
			
			currOpenIndex = -1;
		}
		
		/// <summary>
		/// Only operate type 3 changes anything: ucData1 is the number of opened slots and ucData2
		/// a bitmask where bit i marks slot i's award as taken. Example: ucData1 = 2, ucData2 = 1
		/// gives open [true, true, false], awards [true, false, false] and currOpenIndex 1, so
		/// HasAward is true. With ucData1 = 0, every slot is closed and currOpenIndex becomes -1.
		/// </summary>
		public void Update( Network.stStrengthOpt opt )
		{
			if ( opt.ucOperateType == 3 )
			{
                // The mask is read once before the loop; each pass tests one bit with a shift, so
                // slot 0 uses bit 0, slot 1 bit 1 and slot 2 bit 2.
                byte tmp = opt.ucData2;
				currOpenIndex = opt.ucData1 - 1;
				for ( int i = 0; i < openStateList.Count; ++i )
				{
					openStateList[i] = ( i < opt.ucData1 );
					awardStateList[i] = ( ( tmp & ( 1 << i ) ) > 0 );
				}
			}
		}

		/// <summary>
		/// True only when the most recently opened slot (currOpenIndex) is open and its award bit
		/// is still clear; earlier slots with unclaimed awards are not considered.
		/// </summary>
		public bool HasAward
		{
			get
			{
				if ( currOpenIndex == -1 )
				{
					return false;
				}

				return openStateList[currOpenIndex] && !awardStateList[currOpenIndex];
			}
		}

        /// <summary>
        /// Replaces both lists with new ones instead of clearing them in place, so any caller still
        /// holding the old public lists keeps the old values.
        /// </summary>
        public void Clear()
        {
            openStateList = new List<bool>() { false, false, false };
            awardStateList = new List<bool>() { false, false, false };
            currOpenIndex = -1;
        }
	}
	
	////consts define
	////
	const int 	SHOW_CONTINUE_LOGIN_BYTE 	= 9;
	const float CHECK_NEW_DAY_TIME 			= 30f;		// 检查跨天的间隔时间
	/// <summary>
	/// Interval passed to timerSaveSetting.Startup in LoginServerSuccess as a repeating timer;
	/// OnTimer saves the local settings each time it expires.
	/// </summary>
	const float SAVE_SETTING_TIME			= 20f;	// 配置文件存储时间
	
	//login server
	private int		nLoginCheck; ///登录验证因子
	private bool	bDisconnect; ///是否发生了断线
	private bool	bLoginServering; ///是否发出了登录包判断是否正在登陆服务器
	private bool	bReLoginServer; ///是否是重连服务器
	private int		nHeartBeatCount; ///有无心跳包的次数
	/// <summary>
	/// Set when QueryActionHeartBeat forces a disconnect, so the forced disconnect happens at most
	/// once; only Clear and RegisterSuccess reset it.
	/// </summary>
	private bool	bDisconnectNotifyByHeartBeat;

	//basic
	private string	strAccountName = string.Empty;
	/// <summary>
	/// Stored by LoginServer together with the account name; ReLoginServer does not touch either
	/// value, so a relogin keeps the last ones.
	/// </summary>
	private string	strAccountSession = string.Empty;
	/// <summary>
	/// The full query string last built by OnLoginServer; RegisterUser resends it, so registration
	/// only works after a login packet has been built in this session.
	/// </summary>
	private string	strLoginInfo = string.Empty;
	public long		nAccountID;
	public int		nLev;
	public int		nExp;
	public int		nFace;
	public int		nCorpsDonate;
	public int		nMoney;
	public int		nEMoney;
	public int		nEMoneyPay;
	public int		nVip;
	public int		nArenaScore;
	public int		nStrength;
	public int		nProactivePoint;
	public int		nSignTimes;
	public int		nSkillPoint;
	public int		nDrawItemFreeTime;
	public int		nDrawGeneralsFreeTime;
	public int		nArmySciencePoint;
	public int		nEnsureGeneralsFlag;
	public int		nMapID;
	public long		nCorpsID;
	public int		nCorpFireMapID;
	public string	strPlayerName = string.Empty;
	public string	strCorpName = string.Empty;
	public int		nBlessValue;
	public int		nWonderPoint;
	public int		nFriendLev;
	public int		nFriendExp;
	public int		nAutoBattle;
	public int		nTitle;
	public int		nTitleStateExp;
	public int		nOfficalMoney;
	public int		nAchievementCompleteTimes;
	public int		nWorldGeneralsTypeID;
	public int		nWorldSkin;
	public int		nGeneralsPoint;
	public int		nExpeditionScore;
	/// <summary>
	/// Both gold heart fields come from one packed value: SyncPlayerInfo and UpdateGoldHeartData
	/// split it as value / 1000 and value % 1000.
	/// </summary>
	public int		nGoldHeartRank; ///金心id/1000
	public int		nGoldHeartLevel; ///金心id%1000
	public int		nGoldHeartEXP;
	public int		nTalent;
	public int		nTalentLastRecoverTime;
	private bool	bNewChatMessage;
	
	/// <summary>
	/// Bitmask where bit (level - 1) set means the VIP reward for that level was already taken;
	/// written by DealVipLevOptReturn and read by CanGetVipLevReward.
	/// </summary>
	private int		nVipLevReward;	//bit是否
	public int		nPeerageBuffed;
	public int		nPeerageGongxunRank;
	public int		nPeeragePrivilageID;
	/// <summary>
	/// nowPeerageInfo holds the requirement progress from the latest peerage packet, while
	/// savePeerageInfo is an earlier snapshot that SyncPeerageInfo refreshes by copy; both are
	/// rebuilt for the new nTitle when the title rises.
	/// </summary>
	public CPeerageInfoUnitData nowPeerageInfo;
	public CPeerageInfoUnitData savePeerageInfo;
	/// <summary>
	/// Active privilege IDs, replaced wholesale by UpdatePrivilageList and scanned in order by the
	/// privilege bonus lookups.
	/// </summary>
	public List<int>	lstPrivilage = new List<int>();
	
	//action hearbeat
	private int		nTodaySign;
	/// <summary>
	/// Bitmask of monthly sign awards; CheckSignMothTodaySign tests bit nDay directly, not nDay -
	/// 1.
	/// </summary>
	private int		m_nSignAward;
	private int		nRunningDays;
	/// <summary>
	/// Bitmask of cumulative-login awards where bit (day - 1) set means claimed; the eight-day and
	/// continue-login checks all read it.
	/// </summary>
	private int		nRuninngDaysAward;
	/// <summary>
	/// -1 means not loaded yet; CheckNewDay fills it lazily from config as seconds after midnight
	/// at which a new day starts.
	/// </summary>
	private int		nNewDayTime 			= -1;
	/// <summary>
	/// Time.time when the last heartbeat query was sent; Clear sets it to 0, so the first OnTimer
	/// after login sends a query as soon as Time.time passes 15.
	/// </summary>
	public float		fSecondHeartBeatCur;
	public int		nServerTime;
	/// <summary>
	/// Seconds elapsed since the last heartbeat query, truncated to int and recomputed on every
	/// OnTimer call while logged in.
	/// </summary>
	public int		nServerTimeAdd;
	public int		nServerRunDay;
	public int		nCreateRoleTime;
	public int		nServerRunTime;
	/// <summary>
	/// Server timestamps of the last strength and proactive point change; set on the first
	/// heartbeat if still 0 and again on each change reported through SyncPlayerInfo.
	/// </summary>
	public int		nSPReversionLastTime;
	public int		nEPReversionLastTime;
	private bool	m_bLoginBattleing;
	
	//fun open
	public List<int>				lstFunOpenID = new List<int>();
	public List<int>				lstNewFunOpenID = new List<int>();
	/// <summary>
	/// Usage counters per server-side type ID; GetFunTimesByFunOpenID reads specific type IDs from
	/// it to build free, bought and used counts.
	/// </summary>
	private Dictionary<int, int>	dictFunUser = new Dictionary<int, int>();
	
	//chat
	private List<CChatUnitData>	lstChat				= new List<CChatUnitData>();
    /// <summary>
    /// Newest message first, because AddChatBroadcast inserts at index 0.
    /// </summary>
    private List<CChatUnitData>	lstFriendChat		= new List<CChatUnitData>();
    /// <summary>
    /// Queue of broadcast notices kept sorted by nNoticeType; GetTopNotice and GetLastNotice remove
    /// the entry they return.
    /// </summary>
    private List<CChatUnitData>	lstNoticeChat		= new List<CChatUnitData>();
    /// <summary>
    /// Show flags per chat channel; SetChatShowChannel only changes keys already present, so every
    /// channel needs seeding in both the constructor and Clear.
    /// </summary>
    private Dictionary<byte, bool> lstChatHudMainShowChanel = new Dictionary<byte, bool>();
    
    //user shield
    HashSet<long> setShieldUserID = new HashSet<long>();
    
    //腾讯平台直接购买点券的
    private Dictionary<int, CChargeShopUnitData> disChargeShop = new Dictionary<int, CChargeShopUnitData>();
	
	//vip
	public int		nCorpLevel;
	
	//sign and get back award
	public int m_nCanAwardPrizeCount;
	
	/// <summary>
	/// The six honor amounts are set absolutely by UpdateHonor and SyncPlayerInfo; GetHonorByAreaID
	/// maps area IDs 1 to 6 to them in this declaration order.
	/// </summary>
	public int nHonorLand;
    public int nHonorWater;
    public int nHonorSea;
    public int nHonorWine;
    public int nHonorMountain;
    public int nHonorCloud;

    ////////////
    private Dictionary<int, byte> dictArmyInfo = new Dictionary<int, byte>();
    private Dictionary<int, int> dictArmyScience = new Dictionary<int, int>();
	
	/// <summary>
	/// Rebuilt from scratch by UpdateWorldPrize; GetSalaryPrizeByType searches it linearly.
	/// </summary>
	public List<CWorldPrizeData> lstWorldPrize = new List<CWorldPrizeData>();
	
	////奖励时间相关数据
	private Dictionary<int, int> dicActivityTime = new Dictionary<int, int>();
	
	////成就数据
	private Dictionary<int, int> dicUserAchievement = new Dictionary<int, int>();
	
	//timer
	CTimer timerSaveSetting = new CTimer();
    /// <summary>
    /// Seeds the chat channels shown on the main HUD; Clear re-seeds the same four, so the two sets
    /// must be changed together.
    /// </summary>
    public CPlayerInfoData()
    {
        lstChatHudMainShowChanel.Clear();
        lstChatHudMainShowChanel.Add(1, true); ////default show local chenel
        lstChatHudMainShowChanel.Add(2, true);
        lstChatHudMainShowChanel.Add(3, true);
        lstChatHudMainShowChanel.Add(6, true);
    }
    
	/// <summary>
	/// Must be called regularly by the owner. When the repeating save timer has expired it saves
	/// settings at once, then runs the heartbeat check every time.
	/// </summary>
	public void OnTimer()
	{
        if (timerSaveSetting.TimeOver())
        {
            CLocalDataManager.singleton.SaveSettingRightNow();
        }

        ////
        CheckActionHeartBeat();
	}
	
	/// <summary>
	/// The parameter shadows the field of the same name, so the field keeps its value here. Only
	/// session fields are reset: level, money and most public stats survive until SetPlayerInfo
	/// overwrites them, which is why CheckActionHeartBeat relies on nAccountID being 0 to stop.
	/// Privilege, charge shop, activity time and honor data are also left untouched.
	/// </summary>
	public void Clear( bool bReLoginServer )
	{
		nAccountID				= 0;
		nVipLevReward			= 0;
		nTodaySign				= 0;
        m_nSignAward 			= 0;
		nRunningDays			= 0;
		nRuninngDaysAward		= 0;
		fSecondHeartBeatCur		= 0f;
		nServerTime				= 0;
		nServerTimeAdd			= 0;
		bLoginServering			= false;
		bNewChatMessage			= false;
        lstChat.Clear();
        lstFriendChat.Clear();
        lstNoticeChat.Clear();
        // The dictionary is cleared before re-seeding because Dictionary.Add throws on a key that
        // is already present.
        lstChatHudMainShowChanel.Clear();
        lstChatHudMainShowChanel.Add(1, true);
        lstChatHudMainShowChanel.Add(2, true);
        lstChatHudMainShowChanel.Add(3, true);
        lstChatHudMainShowChanel.Add(6, true);
		
		nArmySciencePoint 	    = 0;
		nAutoBattle		 	    = 0;
		nPeerageBuffed	 	    = 0;
		nPeerageGongxunRank	    = 0;
		nTitle				    = 0;
        dictArmyInfo.Clear();
        lstFunOpenID.Clear();
        dictFunUser.Clear();
        dictArmyScience.Clear();
        setShieldUserID.Clear();
		lstWorldPrize.Clear();
		nHeartBeatCount			= 0;
		bDisconnectNotifyByHeartBeat = false;
		// wanHuaYanData is a readonly field set at construction, so Clear resets its contents
		// rather than replacing it.
		wanHuaYanData.Clear();

		savePeerageInfo    = null;
		nowPeerageInfo	   = null;
		dicUserAchievement.Clear();

        // On a relogin, pending new-function prompts are kept so the player still sees them after
        // reconnecting.
        if (!bReLoginServer)
        {
            lstNewFunOpenID.Clear();
        }
	}

	/// <summary>
	/// nowPeerageInfo is rebuilt from scratch for every packet, while savePeerageInfo is created
	/// only if missing, so it keeps the older snapshot for comparison until SyncPeerageInfo
	/// overwrites it. Requirement entries with nReqType 0 or less are skipped.
	/// </summary>
	public void	UpdatePeerageData( Network.stPeerage opt )
	{
		nPeerageBuffed = opt.nData1;
		nPeerageGongxunRank = opt.nData2;
		nPeeragePrivilageID = opt.nData3;
		if( savePeerageInfo == null )
		{
			savePeerageInfo = new CPeerageInfoUnitData(nTitle);
		}
		nowPeerageInfo = new CPeerageInfoUnitData(nTitle);
		for( int i = 0; i < opt.subList.Count; ++i )
		{
			if( opt.subList[i].nReqType > 0 )
			{
				nowPeerageInfo.UpdateCondition( opt.subList[i].nReqType , opt.subList[i].nCurrentData );
			}
		}
	}
	
	/// <summary>
	/// Handles a successful privilege activation: it records the ID, opens the privilege panel for
	/// it and notifies listeners, in that order.
	/// </summary>
	public void UpdatePeeragePrivilage( int nPrivilageID )
	{
		nPeeragePrivilageID = nPrivilageID;
		CUIPanelContral.ShowPeerageActivePrivilegePanel( nPrivilageID );
		EventDispatcher.GameWorld.DispatchEvent( "actPeeragePrivilegeActiveSuccess" );
	}

	/// <summary>
	/// Called only when the title rises. It discards both snapshots so requirement progress starts
	/// empty for the new title, then re-queries peerage data from the server.
	/// </summary>
	private void UpdatePeerageID()
	{
		savePeerageInfo = new CPeerageInfoUnitData(nTitle);
		nowPeerageInfo = new CPeerageInfoUnitData(nTitle);
		QueryPeerage();
		EventDispatcher.GameWorld.DispatchEvent( "strPeerageUpgradeLevel" );
	}

	/// <summary>
	/// Makes savePeerageInfo an independent copy of nowPeerageInfo by replaying each requirement
	/// into a new object; it does nothing while nowPeerageInfo is null.
	/// </summary>
	public void	SyncPeerageInfo()
	{
		if( nowPeerageInfo != null )
		{
			savePeerageInfo = new CPeerageInfoUnitData(nowPeerageInfo.nPeerageTypeID);
			foreach(KeyValuePair<int,int> pair in nowPeerageInfo.dicReqs)
			{
				savePeerageInfo.UpdateCondition(pair.Key,pair.Value);
			}
		}
	}

	public string GetAccountName()
	{
		return strAccountName;
	}
	
	public string GetAccountSession()
	{
		return strAccountSession;
	}
	
	/// <summary>
	/// The SDK login event is sent before the guard, so it fires even when a login is already in
	/// progress. A second call during a login returns without changing the account.
	/// </summary>
	public void LoginServer( string strName, string strSession, int nServerIDCur ) ////sdkinterface 使用
	{
		CSDKInterface.singleton.SyncLoginEvent( CSDKInterface.LOGIN_EVENT.LOGIN_EVENT_LOGINSERVER );

		if ( bLoginServering )
		{
			return;
		}

		// Name and session are stored before the server lookup, so if the ID is unknown they stay
		// updated but no connection starts and bLoginServering stays false.
		strAccountName		= strName;
		strAccountSession	= strSession;
		
		CSDKInterface.singleton.SetServerID( nServerIDCur );

		ServerList curServer = CSDKInterface.singleton.GetServerByID( nServerIDCur );
		if ( curServer == null )
		{
			return;
		}

		// Any existing connection is closed first so that ConnectServer starts a fresh socket
		// whose result arrives through ConnectResult.
		if( Network.NetworkMgr.singleton.IsConnect() )
		{
			Network.NetworkMgr.singleton.Close();
		}

		// A fresh login makes OnLoginServer draw a new check value and send login type 0.
		bReLoginServer 	  = false;
		bLoginServering   = true;

		Network.NetworkMgr.singleton.ConnectServer( curServer.strIP, curServer.nPort );
	}
    
    /// <summary>
    /// Clears both data stores completely, tells the SDK about the logout and then closes the
    /// connection.
    /// </summary>
    public void ClearDataByLogoutServer()
    {
        CData.Clear( false );
        CGlobalData.Clear( false );
		CSDKInterface.singleton.SyncLogoutServer();
        Network.NetworkMgr.singleton.Close();
    }
	
	/// <summary>
	/// Reconnects to the server the SDK reports as current instead of taking an ID. It sets
	/// bReLoginServer, so OnLoginServer reuses the previous check value and sends type 5, and
	/// SetPlayerInfo passes true to the store clears. If no current server exists, nothing changes.
	/// </summary>
	public void ReLoginServer() ////重连服务器
	{
		if( Network.NetworkMgr.singleton.IsConnect() )
		{
			Network.NetworkMgr.singleton.Close();
		}

		ServerList curServer = CSDKInterface.singleton.GetCurServer();
		if ( curServer == null )
		{
			return;
		}

		bReLoginServer 	  = true;
		bLoginServering	  = true;

		Network.NetworkMgr.singleton.ConnectServer( curServer.strIP, curServer.nPort );
	}

	/// <summary>
	/// Each known outcome ends the in-progress login. Only success goes on to send the login
	/// packet; a disconnect sets the flag polled by CheckDisconnectServer, and a failure raises a
	/// general login-failed event. Other values are ignored.
	/// </summary>
	public void ConnectResult( NETMSG_CONNECT_RESULT nResult, string strError )
	{
		if ( nResult == NETMSG_CONNECT_RESULT.NETMSG_CONNSUCC )
		{
			bDisconnect = false;
			bLoginServering = false;
			OnLoginServer();
		}
		else if ( nResult == NETMSG_CONNECT_RESULT.NETMSG_DISCONN )
		{
			bDisconnect = true;
			bLoginServering = false;
		}
		else if ( nResult == NETMSG_CONNECT_RESULT.NETMSG_CONNFAILED )
		{
			bDisconnect = false;
			bLoginServering = false;
			EventDispatcher.GameWorld.DispatchEvent("loginFailByCommon");
		}
	}

	public bool CheckDisconnectServer()
	{
		return bDisconnect;
	}
	
	/// <summary>
	/// Only lowers the disconnect flag, so CheckDisconnectServer returns false until ConnectResult
	/// reports another disconnect.
	/// </summary>
	public void TryToReConnectServer()
	{
		bDisconnect = false;
	}
	
	/// <summary>
	/// After a reconnect, the UI is told to resync and the login query batch is sent again. The
	/// player is then re-entered into the map, or, when in a fight, the fight is resolved according
	/// to newbie-guide state.
	/// </summary>
	public void ReConnectServerSuccess() ////断线重连成功
	{
		//同步界面
		EventDispatcher.GameWorld.DispatchEvent("ReConnectServerSuccess");
		CNewbieGuideManager.singleton.CheckNewbieGuide();
		QueryDataByLogin();
        if (Singleton<CSceneManager>.singleton.IsInSocialScene())
        {
            if (CData.social.IsInMinMap())
            {
                CData.social.QueryMinInfo();
				CData.social.EnterMap(CData.social.GetCurrentMapID(), 0);
            }
			else if ( CData.social.IsInWorldMap() )
			{
				// Outside small maps and guild war maps, the world map is re-entered with the
				// default world map ID rather than the stored current map ID.
				CData.social.EnterMap(CSocialData.DEFAULT_WORLD_MAP_ID, 0);
			}
			else if ( CData.social.IsInGuildWarMap() )
			{
				CData.social.EnterMap(CData.social.GetCurrentMapID(), 0);
			}
        }
        else if (Singleton<CSceneManager>.singleton.IsInFightScene())
        {
				// For a duplicate type 0, the SDK is told about a failed duplicate with reason 2
				// before any scene handling.
				int nDuplicateType = CData.fight.GetDuplicateType();
				if ( nDuplicateType == 0 )
				{
					CSDKInterface.singleton.SyncDuplicateFail(CData.fight.GetDuplicateID(), 2);
				}
				////服务端在战斗中重连，返回的结果在副本中和野外中都提示中途退出
				////在新手引导战役重连，与服务端协定，重新进入关卡
				if( CNewbieGuideManager.singleton.IsNewbieGuide() )
				{
					if( CNewbieGuideManager.singleton.GetStepDisconnect() != CNewbieGuideManager.singleton.GetStep() ) ////断线步骤和重连步骤不一致, 需要重新下发NewbieGuideStepReport
					{
						CData.social.EnterMapByDisconnect(CData.social.GetCurrentMapID());
						CNewbieGuideManager.singleton.RecoverNewbieStepByDisconnect();
						Singleton<CSceneManager>.singleton.SwitchSceneByFightOver( );
					}
					else
					{
						CData.social.EnterMapByDisconnect(CData.social.GetCurrentMapID());
						CNewbieGuideManager.singleton.RecoverNewbieStepByDisconnect();
						CData.duplicate.EnterDuplicate(CData.fight.GetDuplicateID());
					}
				}
				else
				{
					CData.social.EnterMapByDisconnect(CData.social.GetCurrentMapID());
					
					// Outside the newbie guide, the fight scene is left when a battle check
					// message was already sent or when the server did not flag a login battle
					// through SyncLoginBattleFlag; otherwise the player stays in the fight scene.
					bool bDataClear = false;
					if ( CData.fight.HaveSendBattleCheckMsg() )
					{
						bDataClear = true;
					}
	
					if ( !CData.playerInfo.IsLoginBattleFlag() )
					{
	                    bDataClear = true;
					}
	
					if ( bDataClear )
					{
	                    Singleton<CSceneManager>.singleton.SwitchSceneByFightOver();
					}
				}
        }
	}
	
	////此函数依据登录发到服务端的字符串顺序排列
	private void OnLoginServer() ////发送登陆包
	{
        // Without a current server no packet is sent and the in-progress flag is lowered so that a
        // later LoginServer call is not blocked.
        ServerList curServer = CSDKInterface.singleton.GetCurServer();
		if ( curServer == null )
		{
			bLoginServering = false;
			return;
		}

		// The result has the form
		// device=A.R.D&platform=P&channel=C&serverId=S&account=N&isAdult=X&timestamp=T&check=K,
		// with no trailing separator because check is appended last.
		string msgStr = string.Empty;		

		msgStr += "device=";
		msgStr += string.Format("{0}.{1:d}.{2}", CVersionManager.singleton.GetAppVersion(), CVersionManager.singleton.GetResVersion(), CSDKInterface.singleton.GetDevice());
		msgStr += "&";
		msgStr += "platform=";
		msgStr += string.Format("{0:d}", CSDKInterface.singleton.GetRealPlatform());
		msgStr += "&";
		msgStr += "channel=";
		msgStr += CSDKInterface.singleton.GetChannel();
		msgStr += "&";
		msgStr += "serverId=";
		msgStr += curServer.nID;
		msgStr += "&";
		msgStr += "account=";
		msgStr += strAccountName;
		msgStr += "&";
		msgStr += "isAdult=";
		msgStr += string.Format("{0:d}", CSDKInterface.singleton.GetAdultCode());
		msgStr += "&";
		msgStr += "timestamp=";
		msgStr += Utils.ConvertDateTimeInt(DateTime.Now).ToString();
		msgStr += "&";
		// Four random bytes become a uint; taking it mod 1999999999 and adding 1 gives a value
		// from 1 to 1999999999 that fits a positive int. Example: 4000000000 mod 1999999999 = 2,
		// so the check is 3. A relogin keeps the value from the earlier login.
		if (!bReLoginServer) {
			byte[] checkBytes = new byte[4];
			RandomNumberGenerator.Create().GetBytes(checkBytes);
			nLoginCheck = (int)(BitConverter.ToUInt32(checkBytes, 0) % 1999999999u) + 1;
		}
		msgStr += "check=";
		msgStr += nLoginCheck.ToString();

		// Kept so RegisterUser can send exactly the same parameters when a new role is created.
		strLoginInfo = msgStr;
		
		Network.CMsgLogin msg = new Network.CMsgLogin();
		// The second Create argument tells the two cases apart: 0 for a first login and 5 for a
		// relogin.
		if (!bReLoginServer) {
			msg.Create( 0, 0, msgStr );	
		} else {
			msg.Create( 0, 5, msgStr );
		}
	    Network.NetworkMgr.singleton.SendMsg( msg );
        // The server ID is saved locally only after the login packet has been handed to the
        // network layer.
        CLocalDataManager.singleton.SaveServerIDChange(curServer.nID);
	}
	
	/// <summary>
	/// Sends the role choice together with strLoginInfo; if no login string was built yet this
	/// session, an empty string goes out.
	/// </summary>
	public void RegisterUser( byte bType, int nRoleType, int nFace, string strName )
	{
	    Network.CMsgRegister msg = new Network.CMsgRegister();

        msg.Create( bType, nRoleType, nFace, strName, strLoginInfo ); ////此函数依据登录发到服务端的字符串顺序排列

        Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	/// <summary>
	/// Reports the new role's sex and name to the SDK and sends the device ID. It then resets the
	/// heartbeat counters so that earlier missed heartbeats cannot force a disconnect, runs the
	/// login query batch and raises the events that drive newbie-guide checks.
	/// </summary>
	public void RegisterSuccess()
	{
        CSDKInterface.singleton.SyncSex(CData.playerInfo.nFace);
        CSDKInterface.singleton.SyncCreateRole(CData.playerInfo.strPlayerName);
		CData.playerInfo.SyncDeviceID();
        nHeartBeatCount = 0;
        bDisconnectNotifyByHeartBeat = false;
		
		QueryDataByLogin();
		EventDispatcher.GameWorld.DispatchEvent("strRegisterUserSucess");
		EventDispatcher.GameWorld.DispatchEvent("syncNewbieGuideGeneralsRecruitFlag");
		EventDispatcher.GameWorld.DispatchEvent("syncNewbieGuideChooseNameFlag");
		EventDispatcher.GameWorld.DispatchEvent("syncPlayerInfoSync");
        CNewbieGuideManager.singleton.CheckNewbieGuide();
        ////直接判断是否是新手引导再设定更为明确
        CNewbieGuideManager.singleton.CheckAndShowNewbieGuideWidget();
	}
	
	public void LoginServerWithNewRole()
	{
		CNewbieGuideManager.singleton.Init( string.Empty, 0 );
	}

	public void LoginServerFail()
	{
		CSDKInterface.singleton.ClearLoginState();
	}
	
	/// <summary>
	/// Starts the repeating settings-save timer and clears the login battle flag so that a later
	/// SyncLoginBattleFlag decides it, then adds the local welcome line to chat.
	/// </summary>
	public void LoginServerSuccess()
	{
		EventDispatcher.GameWorld.DispatchEvent("loginSuccess");
        CSDKInterface.singleton.SyncLoginServer();
        timerSaveSetting.Startup(SAVE_SETTING_TIME, true);
        ClearLoginBattleFlag();
		
		ShowWelcomeWords();
	}
	
	/// <summary>
	/// Clears the other data stores first, passing bReLoginServer so that a relogin keeps what a
	/// relogin clear keeps, and only then lowers both login flags and copies the packet fields. It
	/// ends by loading local data for the current server, creating peerage snapshots if missing and
	/// sending the device ID.
	/// </summary>
	public void SetPlayerInfo( Network.stPlayerInfo playerInfo )
	{
		CData.Clear( bReLoginServer );
		CGlobalData.Clear( bReLoginServer );

		bReLoginServer  = false;
		bLoginServering = false;

		nAccountID 			= playerInfo.nAccountID;
		nLev 				= playerInfo.nLev;
		nExp 				= playerInfo.nExp;
		nFace				= playerInfo.nFace;
		nCorpsDonate 		= playerInfo.nCorpsDonate;
		nMoney				= playerInfo.nMoney;
		nEMoney				= playerInfo.nEmoney;
		nEMoneyPay			= playerInfo.nEMoneyPay;
		nVip				= playerInfo.nVip;				
		nArenaScore			= playerInfo.nArenaScore;
		nStrength			= playerInfo.nStrength;
		nSignTimes			= playerInfo.nSignTimes;				
		nSkillPoint			= playerInfo.nSkillPoint;
		nDrawItemFreeTime 		= playerInfo.nDrawItemFreeTime;
		nDrawGeneralsFreeTime	= playerInfo.nDrawGeneralsFreeTime;
		nProactivePoint		= playerInfo.nProactivePoint;				
		nEnsureGeneralsFlag	= playerInfo.nEnsureGeneralsFlag;
		nMapID				= playerInfo.nMapID;
		nCorpsID			= playerInfo.nCorpsID;
		nCorpFireMapID		= playerInfo.nCorpFireMapID;
		strPlayerName		= playerInfo.strPlayerName;
		nBlessValue			= playerInfo.nBlessValue;
		nWonderPoint		= playerInfo.nWonderPoint;
		nFriendLev			= playerInfo.nFriendLev;
		nFriendExp			= playerInfo.nFriendExp;
		nArmySciencePoint	= playerInfo.nArmySciencePoint;
		nAutoBattle			= playerInfo.nAutoBattle;	
		nTitle				= playerInfo.nTitle;	
		nTitleStateExp		= playerInfo.nTitleStateExp;
		nOfficalMoney		= playerInfo.nOfficalMoney;
		nAchievementCompleteTimes	= playerInfo.nAchievementCompleteTimes;
		nWorldGeneralsTypeID = playerInfo.nWorldGeneralsTypeID;
		nWorldSkin			= playerInfo.nWorldSkin;
		nGeneralsPoint		= playerInfo.nGeneralsPoint;
		nExpeditionScore	= playerInfo.nExpeditionScore;

        // Seeding the server time here gives the first heartbeat a non-zero previous time, so
        // CheckNewDay can already detect a day change on that first reply.
        nServerTime			= playerInfo.nServerTime;

        CNewbieGuideManager.singleton.Init(playerInfo.strNewGuideProcess, playerInfo.nNewbieGuideFlag);
		
		CLocalDataManager.singleton.ChangeLoginServerID(CSDKInterface.singleton.GetServerID());
		CLocalDataManager.singleton.ExtractLocalData();
		
		if( savePeerageInfo == null )
		{
			savePeerageInfo = new CPeerageInfoUnitData(nTitle);
		}

		if( nowPeerageInfo == null )
		{
			nowPeerageInfo = new CPeerageInfoUnitData(nTitle);
		}
		SyncDeviceID();
	}
	
	/// <summary>
	/// Sends the locally stored device code; it is sent after SetPlayerInfo and again after
	/// RegisterSuccess.
	/// </summary>
	public void SyncDeviceID()
	{
		Network.CMsgSetClientOpt msg = new Network.CMsgSetClientOpt();
		msg.Create( CLocalDataManager.singleton.GetDeviceCode() );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}

	////galgame剧情数据相关
	public int nGeneralsFragmentAmount
	{
		get
		{
			return CData.item.GetAmountByTypeID(CommonDefine.SPECIAL_TYPE_ROLE_FRAGMENT);
		}
	}
	////副本总星数
	public int nTotalDuplicateStar
	{
		get
		{
			////"itemid [400624] 副本星"
			return CData.item.GetAmountByTypeID(400624);
		}
	}
    
	/// <summary>
	/// Builds a chat packet locally and feeds it through AddChatBroadcast as if it came from the
	/// server. Channel 6 skips the sensitive-word filter and, since it is not 4, 5 or 7, goes to
	/// the normal chat history.
	/// </summary>
	private void ShowWelcomeWords()
	{
		Network.stChatBroadcast chatMsg = new Network.stChatBroadcast();
		chatMsg.ucChannel = 6;
		chatMsg.nChatTwist = 1;
		chatMsg.strPlayerName = string.Empty;
		chatMsg.strCorpsName = string.Empty;
		chatMsg.strChatWords = CConfig.CString.FormatStr("welcomeWords");
		CData.playerInfo.AddChatBroadcast(chatMsg);
	}
	
	/// <summary>
	/// Schedules at most one local strength notification per server day. The day index is timestamp
	/// / 86400, and the stored day is saved before the delay is computed. The delay is recover time
	/// per point multiplied by missing points, at least 60. Example: base 60 plus level 30 gives a
	/// cap of 90 (if the max limit is higher), strength 80 means 10 missing, and 360 per point
	/// gives 3600 seconds.
	/// </summary>
	public void NotificationMessageByStrengthLimit()
	{
		if (nAccountID == 0)
		{
			return;
		}

		if ( !CConfig.Config.IsNotificationMessageStrengthLimit() )
		{
			return;
		}
		
		// A server timestamp below 86400, such as 0, gives day index 0 and schedules nothing.
		int nServerTimeStamp = Utils.GetServerTimeStamp() / 86400;
		if (nServerTimeStamp == 0)
		{
			return;
		}

		int nStrengthLimitTime = CLocalDataManager.singleton.GetStrengthLimitTime();
		if (nStrengthLimitTime != 0)
		{
			int nStrengthLimitTimestamp = nStrengthLimitTime / 86400;
			if (nServerTimeStamp == nStrengthLimitTimestamp)
			{
				return;
			}
		}
		
		CLocalDataManager.singleton.SaveStrengthLimitTime(nServerTimeStamp * 86400);
		
        int nNowStrength = CData.playerInfo.nStrength;
        // The cap grows by one per player level but never exceeds the configured maximum; a
        // current value above the cap counts as 0 missing, which then takes the 60 second floor.
        int nMaxStrength = CConfig.Config.strengthBaseLimit + CData.playerInfo.nLev;
        nMaxStrength = Mathf.Min(nMaxStrength, CConfig.Config.strengthMaxLimit);
        int nLostStrength = nMaxStrength - nNowStrength;
        if (nLostStrength < 0)
        {
            nLostStrength = 0;
        }
        int delaySecondUnit = CConfig.Config.strengthRevoverTime * nLostStrength;
        if (delaySecondUnit < 60)
        {
            delaySecondUnit = 60;
        }
		string strAppName = CConfig.CString.FormatStr( "appName" );
		string strMessage = CConfig.CString.FormatStr("notificationMsgStrengthLimit");
		
		CGameApp.singleton.NotificationMessageWithDelay( strAppName, strMessage, delaySecondUnit );
	}
	
	/// <summary>
	/// Same once-per-server-day scheme as the strength notification, applied to proactive points
	/// with its own stored day and config limits.
	/// </summary>
	public void NotificationMessageByProactivePointLimit()
	{
		if (nAccountID == 0)
		{
			return;
		}
		
		if ( !CConfig.Config.IsNotificationMessageProactivePointLimit() )
		{
			return;
		}
		
		int serverTimeStamp = Utils.GetServerTimeStamp() / 86400;
		if (serverTimeStamp == 0)
		{
			return;
		}
		
		int proactivePointLimitTime = CLocalDataManager.singleton.GetProactivePointLimitTime();
		if (proactivePointLimitTime != 0)
		{
			int proactivePointLimitTimestamp = proactivePointLimitTime / 86400;
			if (serverTimeStamp == proactivePointLimitTimestamp)
			{
				return;
			}
		}
		
		CLocalDataManager.singleton.SaveProactivePointLimitTime(serverTimeStamp * 86400);
		
        int nNowProactivePoint = CData.playerInfo.nProactivePoint;
        int nMaxProactivePoint = CConfig.Config.proactiveBaseLimit + CData.playerInfo.nLev;
        nMaxProactivePoint = Mathf.Min(nMaxProactivePoint, CConfig.Config.proactiveMaxLimit);
        int nLostProactivePoint = nMaxProactivePoint - nNowProactivePoint;
        if (nLostProactivePoint < 0)
        {
            nLostProactivePoint = 0;
        }
        int delaySecondUnit = CConfig.Config.proactiveRevoverTime * nLostProactivePoint;
        if (delaySecondUnit < 60)
        {
            delaySecondUnit = 60;
        }
		string strAppName = CConfig.CString.FormatStr( "appName" );
		string strMessage = CConfig.CString.FormatStr("notificationMsgProactivePointLimit");
		
		CGameApp.singleton.NotificationMessageWithDelay( strAppName, strMessage, delaySecondUnit );
	}
	
	/// <summary>
	/// Schedules a notification for the next boss start, today or tomorrow, provided the boss
	/// function is both unlocked in config and opened for the player. bossBeginTime is seconds
	/// after midnight; the hour is clamped to 0..23 and the minute is taken from the remainder.
	/// </summary>
	public void NotificationMessageByBossBegin()
	{
		if (nAccountID == 0)
		{
			return;
		}
		
		if ( !CConfig.Config.IsNotificationMessageBossBegin() )
		{
			return;
		}
		
		if ( CConfig.FunOpen.IsLocked(CFunOpenConfig.FUN_TYPE_ROLE_BOSS) || !CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_BOSS) )
		{
			return;
		}
		
		int delaySecondTime = 0;
		
		int bossBeginTime = CConfig.Config.GetBossBeginTime();

		int bossBeginTimeHour = bossBeginTime / 3600;
		bossBeginTimeHour = Mathf.Clamp(bossBeginTimeHour, 0, 23);
		DateTime currServerTime = Utils.GetServerTime();
		// Example: a begin time of 72000 gives 20:00 today; at 21:30 the start has passed, so one
		// day is added and the delay is 22.5 hours, 81000 seconds.
		DateTime compareServerTime = new DateTime(currServerTime.Year, currServerTime.Month, currServerTime.Day, bossBeginTimeHour, bossBeginTime % 3600 / 60, 0);
		if (currServerTime > compareServerTime)
		{
			// 864000000000 ticks is 24 hours at 100 nanoseconds per tick, and dividing by 10000000
			// turns ticks into seconds.
			delaySecondTime = Convert.ToInt32((compareServerTime.Ticks + 864000000000 - currServerTime.Ticks) / 10000000);
		}
		else
		{
			delaySecondTime = Convert.ToInt32((compareServerTime.Ticks - currServerTime.Ticks) / 10000000);
		}
		
		if (delaySecondTime < 60)
		{
			delaySecondTime = 60;
		}
		
		string strAppName = CConfig.CString.FormatStr( "appName" );
		string strMessage = CConfig.CString.FormatStr("notificationMsgBossBegin");
		CGameApp.singleton.NotificationMessageWithDelay( strAppName, strMessage, delaySecondTime );
	}
	
	/// <summary>
	/// A negative value from the guild war data means no upcoming activity, so nothing is
	/// scheduled; delays under 60 seconds are raised to 60.
	/// </summary>
	public void NotificationMessageByGuildWarActivity()
	{
		if(nAccountID == 0)
		{
			return;
		}
		
		if(!CConfig.Config.IsNotificationMessageGuildWarActivity())
		{
			return;
		}
		
		int delaySecondTime = CData.guildwar.GetNextGuildWarActivityOpenSeconds();
		if(delaySecondTime < 0)
		{
			return;
		}
		
		if(delaySecondTime < 60)
		{
			delaySecondTime = 60;
		}
		
		string strAppName = CConfig.CString.FormatStr( "appName" );
		string strMessage = CConfig.CString.FormatStr("notificationMsgGuildWarActivity");
		CGameApp.singleton.NotificationMessageWithDelay( strAppName, strMessage, delaySecondTime );
	}
	
	/// <summary>
	/// Schedules one notification for every configured push entry with a positive time of day, each
	/// at its next occurrence.
	/// </summary>
	public void NotificationMessageByPushInformation()
	{
		if(nAccountID == 0)
		{
			return;
		}
		
		string strAppName = CConfig.CString.FormatStr( "appName" );
		
		List <CPushInformationUnitConfig> pushInformationList = CConfig.PushInformation.GetPushInformation();
		for(int i = 0 ; i < pushInformationList.Count; ++i)
		{
			if(pushInformationList[i].nNotifyTime > 0)
			{
				CGameApp.singleton.NotificationMessageWithDelay( strAppName, pushInformationList[i].strNotifyContent, GetNextPushInformationTime(pushInformationList[i].nNotifyTime) );
			}
		}

	}
	
	/// <summary>
	/// Both values are seconds into the current server day. Example: at 36000 (10:00) with a notify
	/// time of 32400 (09:00), the countdown is 86400 - 36000 + 32400 = 82800; an equal time waits a
	/// full 86400.
	/// </summary>
	private int GetNextPushInformationTime(int nNotifyTime)
	{
		int nCountdown = 0;
		int nTime = Utils.GetServerTotalSec();
		
		if(nTime >= nNotifyTime)
		{
			nCountdown = 86400 - nTime + nNotifyTime;
		}
		else
		{
			nCountdown = nNotifyTime - nTime;
		} 
		
		return nCountdown;
	}
	
	/// <summary>
	/// A heartbeat reply resets the unanswered counter. The previous server time is read before it
	/// is overwritten, so CheckNewDay can compare the two.
	/// </summary>
	public void SyncActionHeartBeat( int nTime ) ////心跳包(发过来的时间是服务器报时)
	{
		nHeartBeatCount = 0;
		
		int nServerTimeLast  = CData.playerInfo.nServerTime;
		CData.playerInfo.nServerTime = nTime;
		
		if (nSPReversionLastTime == 0)
		{
			nSPReversionLastTime = Utils.GetServerTimeStamp();
		}
		if (nEPReversionLastTime == 0)
		{
			nEPReversionLastTime = Utils.GetServerTimeStamp();
		}
		CheckNewDay(nServerTimeLast, CData.playerInfo.nServerTime);
	}
	
	/// <summary>
	/// Sends a heartbeat query once more than 15 seconds have passed since the last one, and only
	/// while an account with a level is loaded.
	/// </summary>
	private void CheckActionHeartBeat() ////心跳包时间相关判断
	{
		if( nAccountID == 0 || nLev == 0 ) ////未登录或未创建角色
		{
			return;
		}

		float fSecondHeartBeatLast = Time.time;
		nServerTimeAdd = (int)(fSecondHeartBeatLast - fSecondHeartBeatCur);
		if ((fSecondHeartBeatLast - fSecondHeartBeatCur) > 15f)
		{
			QueryActionHeartBeat();
			fSecondHeartBeatCur = fSecondHeartBeatLast;
		}
	}
	
	/// <summary>
	/// Fires OnNewDay when the day boundary on the earlier timestamp's calendar date lies in [last,
	/// now). Example: with a boundary at 05:00, last 04:59:50 and now 05:00:05, it fires. Only the
	/// boundary on the earlier date is checked, and a previous time of 0 is skipped.
	/// </summary>
	private void CheckNewDay( int nServerTimeLast, int nServerTime )
	{
		if (nServerTimeLast == 0)
		{
			return;
		}

		if ( nNewDayTime < 0 )
		{
			nNewDayTime = CConfig.Config.GetNewDayTime();
		}

		DateTime timeLast = Utils.GetTime( nServerTimeLast );
		DateTime time = Utils.GetTime( nServerTime );
		
		int nSecondBegin = nNewDayTime;
		DateTime timeNewDay = new DateTime( timeLast.Year, timeLast.Month, timeLast.Day, nSecondBegin / 3600, (nSecondBegin % 3600) / 60, (nSecondBegin % 60) );
	    if ( timeLast <= timeNewDay && timeNewDay < time )
	    {
	        OnNewDay();
	    }
	}
	
	/// <summary>
	/// On a new day, cached buy data is cleared, usage counters and active info are re-queried from
	/// the server, and listeners are notified.
	/// </summary>
	private void OnNewDay()
	{
        CData.buyData.Clear();
		QueryFunUsersInfo();
		CData.active.QueryActiveInfo();

        EventDispatcher.GameWorld.DispatchEvent("event_on_new_day");
	}
	
	/// <summary>
	/// Sends every query a session needs after login, registration or reconnect; the corps queries
	/// are sent only when nCorpsID is not 0. The login-query-end action goes out last, after every
	/// other request in the batch.
	/// </summary>
	public void	QueryDataByLogin() //玩家登录成功查询的东西
	{
		QueryServerConfig();
		QueryFunOpen();
		CData.role.QueryRoleList();
		CData.role.QueryDuplicateEstablish();
		CData.role.QueryRoleFragmentList();
		CData.role.QueryMilitrayEstablish();
		CData.role.QueryPhalanx();
		CData.role.QueryTeamBossEstablish();
		CData.role.QueryTalentPoint();
        CData.role.QueryArenaDefinedEstablish();
        CData.role.QueryPhalanxForce();
        CData.item.QueryItemList();
		
		CData.mail.QueryMailList();
		CData.shop.QueryShopUsers(9);
		////军团
		if ( nCorpsID != 0 )
		{
			CData.corps.QueryCorpDetail( nCorpsID );
			////查询世界军团副本最新状态
			CData.duplicate.QueryCorpBossStatus();
			CData.duplicate.QueryCorpBossInfo();
            ////
            CData.corps.QueryCorpResBossAppear();
            CData.corps.QueryCorpResBossLifeInfo();
		}
		////副本
		CData.duplicate.QueryNormalDuplicateStep();
		CData.duplicate.QueryEssenseDuplicateStep();
		CData.duplicate.QueryMilitrayDuplicateStep();
		CData.duplicate.QueryMilitrayDuplicateHighestLevel();
        CData.duplicate.QueryExpeditionDuplicateStep();
		CData.duplicate.QueryMyBossDamage();
		CData.duplicate.QueryTeamBossMyTeamID();
		CData.duplicate.QueryWorldBossStatus();
		CData.duplicate.QueryWorldBossInfo();
		CData.duplicate.QueryTreasureActive();
		CData.duplicate.QueryTreasureActiveScore();
		////章节星数
		CData.duplicate.QueryNormalChapterStarAndAwardInfo();
		CData.duplicate.QueryEssenceChapterStarAndAwardInfo();
		CData.duplicate.QueryAllNormalDuplicateChapterAward();
		////任务
		CData.taskData.QueryTaskList(0);
        CData.taskData.QueryTaskIntergarl();
		CData.taskData.QueryProactivePoint();
		CData.userRelation.GetUserRelationList();
		CData.userRelation.GetBlackRelationList();
		CData.cityInfo.QueryCityGuardRoles();
		CData.cityInfo.QueryCityInfoList();
		CData.cityInfo.QueryCityTradeInfo();
		CData.cityInfo.QueryDrunkeryInfo();
		CData.rankData.QueryEmoneySpendRank();
		CData.active.QueryActiveInfo();
		CData.active.QueryUserGetBackAward();
		////武学相关
		CData.martialArts.QueryLeagueBase();
		CData.martialArts.QueryLeagueEstablish();
		////购买体力相关
		CData.playerInfo.QueryPresentStrenthStatus();
		////神秘商店数据下发
		CData.shop.QueryMysteryShopInfo();
        ////体力回复时间查询
        CData.playerInfo.QueryStrenthTimes();
        CData.playerInfo.QueryProactiveTimes();
		CData.artifact.QueryArtifact();
		CData.worldMonster.QueryWorldMonsterCDTime();

		// This heartbeat query also counts toward the unanswered heartbeat limit, just like the
		// ones sent from OnTimer.
		QueryActionHeartBeat();
        QueryUserAchievementTimes();
        QueryWorldPrize();
        QuerySignInfo();
        QueryVipRewardGetStatus();
		QueryChargeShopInfo();
		QueryActionServerRunDay();
		
        QueryFunUsersInfo();
        QueryActivityTime();
		////查询金心数据
		QueryGoldHeartInfo();
		QueryGoldHeartEXP();
        QueryCorpsBattleQueryOnce();
        QueryHonorAsk();
        QueryPeerage();
		QueryPrivilageList();
		CData.mount.SendMsgToQueryMountInfo();
        CData.taskData.QueryCityTaskPublish(0);
        CData.taskData.QueryPublishCityTaskList();
        CData.arena.QueryArenaRedPoint();
        CData.corps.QueryMyRedPacket();
        CData.corps.QueryCorpRedPacket();
        CData.corps.QueryAuctionItemLst();

		QueryActionLoginQueryEnd();
	}
	
	private void QueryActionLoginQueryEnd()
	{
		Network.CMsgAction msg = new Network.CMsgAction();
        msg.Create(11, 0, 0);
        Network.NetworkMgr.singleton.SendMsg(msg);
	}

	/// <summary>
	/// Registers with the loading manager the same event name that SyncActionLoginQueryEnd
	/// dispatches, so loading can wait for the end of the login batch.
	/// </summary>
	public void RegisterActionLoginQueryEndEvent()
	{
		CLoadingManager.singleton.AddOccupiedLoadEvent("queryLoginMSGComplete");
	}

	public void SyncActionLoginQueryEnd()
	{
		EventDispatcher.GameWorld.DispatchEvent("queryLoginMSGComplete", "queryLoginMSGComplete");
        CData.role.InitRoleFate();
	}

	/// <summary>
	/// Any non-zero flag counts as being in a login battle; ReConnectServerSuccess reads this to
	/// decide whether to leave the fight scene.
	/// </summary>
	public void SyncLoginBattleFlag( int nBattleFlag )
	{
		m_bLoginBattleing = ( ( nBattleFlag == 0 ) ? false : true );
	}
	
	public void ClearLoginBattleFlag()
	{
		m_bLoginBattleing = false;
	}

	public bool IsLoginBattleFlag()
	{
		return m_bLoginBattleing;
	}

	/// <summary>
	/// Shows the timeout tip, closes the reconnect panel and logs out through the SDK, which ends
	/// the session instead of retrying.
	/// </summary>
	public void ReconnectServerTimeOut()
	{
		CUIPanelContral.ShowTipByKeyWithSceneLoaded("loginServerReLoginTimeOut");

		CUIManager.singleton.DestroyUIByID( CUIIDDefine.UI_RECONNECTSERVER_PANEL_ID, false );
        CSDKInterface.singleton.LogoutSuccess( string.Empty );
	}
	
	/// <summary>
	/// The counter is incremented after each send and reset by SyncActionHeartBeat. The check
	/// happens before incrementing, so the disconnect is forced on the third send in a row without
	/// a reply: counts 0 and 1 pass, and at 2 it disconnects.
	/// </summary>
	private void QueryActionHeartBeat() ////查
	{
		Network.CMsgAction msg = new Network.CMsgAction();
		msg.Create( 2, 0, 0 );
		Network.NetworkMgr.singleton.SendMsg( msg );

		if ( ( nHeartBeatCount >= 2 ) && ( !bDisconnectNotifyByHeartBeat ) )
        {
            bDisconnectNotifyByHeartBeat = true;
            Network.NetworkMgr.singleton.DisConnect();
        }
        nHeartBeatCount++;
	}
    
	/// <summary>
	/// Builds a signature string from a native SDK call fed with the device sign, a server
	/// timestamp and the account ID, reads the returned pointer as an ANSI string, and sends it
	/// with the timestamp.
	/// </summary>
	private void QueryCorpsBattleQueryOnce() ////查询战队战战况(一次)
    {
        string time = Utils.GetServerTimeStamp().ToString();
        string device = CSDKInterface.singleton.GetDeviceSign();
        string strAddedZipMd5 = string.Empty;
        IntPtr zipMd5Ptr = CSDKInterface.LTHD_GetZipMD5(device, time, nAccountID.ToString());
        strAddedZipMd5 = Marshal.PtrToStringAnsi(zipMd5Ptr);
		
		Network.CMsgCorpsBattleQueryOnce msg = new Network.CMsgCorpsBattleQueryOnce();
		msg.Create( Utils.GetServerTimeStamp(), strAddedZipMd5 );
		Network.NetworkMgr.singleton.SendMsg( msg );
    }
    
	public void QueryActionServerRunDay() ////查服务器已运行天数
	{
		Network.CMsgAction msg = new Network.CMsgAction();
		msg.Create( 5, 0, 0 );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	/// <summary>
	/// Works out the server start as today's server midnight minus (days - 1) days. Example: with
	/// nData 3 and today's midnight at T, nServerRunTime becomes T - 172800. The SDK is then asked
	/// to submit data that depends on the creation time.
	/// </summary>
	public void UpdateServerRunDay( int nData, int nDataAddition ) ////查服务器已运行天数---01
	{
		CData.playerInfo.nServerRunDay = nData;
		CData.playerInfo.nCreateRoleTime = nDataAddition;
		DateTime dtServerNow = Utils.GetServerTime();
		DateTime dtServerNowStartSec = new DateTime( dtServerNow.Year, dtServerNow.Month, dtServerNow.Day, 0, 0, 0 );
		int nServerRunTimeNowStartSec = Utils.ConvertDateTimeInt( dtServerNowStartSec );
		nServerRunTimeNowStartSec = nServerRunTimeNowStartSec - ((nData-1)*86400);
		DateTime dtServerRunTimeNowStartSec = Utils.GetTime( nServerRunTimeNowStartSec );
		nServerRunTime = Utils.ConvertDateTimeInt( dtServerRunTimeNowStartSec );
		CSDKInterface.singleton.CheckSubmitDataAfterQueryCreateTime();
	}

	/// <summary>
	/// Config unit 300 holds a level and a VIP threshold; a player is blocked only when below both.
	/// Example: with limits 20 and 3, level 10 with VIP 4 may post. Without that config unit there
	/// is no restriction. World chat is channel 1.
	/// </summary>
	public void SendWorldChat( string strChat ) ////聊天相关
	{
		CConfigUnitConfig worldChatLimitConfig = CConfig.Config.GetConfigUnit(300);
		if (worldChatLimitConfig != null)
		{
			int levLimit = worldChatLimitConfig.nData1;
			int vipLimit = worldChatLimitConfig.nData2;
			if (CData.playerInfo.nLev < levLimit && CData.playerInfo.nVip < vipLimit)
			{
				string tips = CConfig.CString.FormatStr("world_chat_not_allowed", levLimit, vipLimit);
				CUIPanelContral.ShowTip(tips);
				return ;
			}
		}

		// The last talk time is recorded only when a message is actually sent, not when the limit
		// check rejects it.
		CGlobalData.fLastTalkTime = Time.time;
		Network.CMsgChatSend msg = new Network.CMsgChatSend();
		msg.Create( 1, string.Empty, strChat );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	/// <summary>
	/// Corps chat uses channel 2 and has no level or VIP check.
	/// </summary>
	public void SendCorpsChat( string strChat )
	{
        CGlobalData.fLastTalkTime = Time.time;
		Network.CMsgChatSend msg = new Network.CMsgChatSend();
		msg.Create( 2, string.Empty, strChat );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	/// <summary>
	/// Private chat uses channel 3. When the config disallows chatting with non-friends, the target
	/// name must be in the friend list. This path does not update the last talk time.
	/// </summary>
	public void SendPrivateChat( string strPlayerName, string strChat )
	{
		if (CConfig.Config.isCanUnFriendChat == 0 && !CData.userRelation.CheckFriendByName(strPlayerName))
		{
			string tips = CConfig.CString.FormatStr("private_chat_not_allowed");
			CUIPanelContral.ShowTip(tips);
			return ;
		}

		Network.CMsgChatSend msg = new Network.CMsgChatSend();
		msg.Create( 3, strPlayerName, strChat );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	/// <summary>
	/// Friend chat uses channel 5, the channel AddChatBroadcast routes into lstFriendChat.
	/// </summary>
	public void SendFriendChat( string strPlayerName, string strChat )
	{
        CGlobalData.fLastTalkTime = Time.time;
		Network.CMsgChatSend msg = new Network.CMsgChatSend();
		msg.Create( 5, strPlayerName, strChat );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
    
    public void ClearNewChatMessage()
    {
        bNewChatMessage = false;
    }
	
	/// <summary>
	/// Converts a packet into a chat entry and routes it. Channel 5 goes to the front of the friend
	/// list. Channels 4 and 7 go to the notice queue when the broadcast flag is set, and channel 4
	/// with the chat flag is also copied into the main history. Every other channel goes straight
	/// to the history. Listeners get the original entry either way.
	/// </summary>
	public void AddChatBroadcast( Network.stChatBroadcast opt )
	{
		CChatUnitData newChat = new CChatUnitData();
		newChat.ucChannel = opt.ucChannel;
		newChat.nSendAccountID = opt.nSendAccountID;
		newChat.nRecvAccountID = opt.nRecvAccountID;
		newChat.nFace = opt.nFace;
		newChat.nNoticeType = opt.nNoticeType;
        newChat.nServiceFlag = opt.nServiceFlag;
		newChat.nLev = opt.nLev;
		newChat.nVip = opt.nVip;
		newChat.nBroadCastTwist = opt.nBroadCastTwist;
		newChat.nChatTwist = opt.nChatTwist;
		newChat.nShowLine = opt.nShowLine;
		newChat.strPlayerName = opt.strPlayerName;
		newChat.strCorpsName = opt.strCorpsName;
        string chatContent = opt.strChatWords;
        // Only channels 4 and 6 keep their text unfiltered; all others pass through the
        // sensitive-word filter and then the face-code conversion.
        if (opt.ucChannel != 6 && opt.ucChannel != 4)
        {
            chatContent = CConfig.SensitiveWords.FilterStr(opt.strChatWords);
            chatContent = Utils.TransferredFaceStr(chatContent);
        }
		newChat.strChatWords = chatContent;
		newChat.dtTime = Utils.GetServerTime();

		// A message addressed to this player adds the sender as a visible relation, so the sender
		// shows up even if not a friend.
		if (newChat.nRecvAccountID == CData.playerInfo.nAccountID)
		{
			CData.userRelation.AddVisualRelation(newChat.nSendAccountID, newChat.strPlayerName, newChat.nFace, newChat.nLev, newChat.nVip);
		}
		
		if (newChat.ucChannel == 5)
		{
			lstFriendChat.Insert(0, newChat);
		}
		else if (newChat.ucChannel == 4 || newChat.ucChannel == 7)
		{
			if (newChat.nBroadCastTwist != 0)
			{
				lstNoticeChat.Add(newChat);
				lstNoticeChat.Sort(SortSystemNotice);
			}

			if( newChat.nChatTwist != 0 && newChat.ucChannel == 4 )
			{
				// A deep copy is made so that remapping the channel for the chat panel leaves the
				// entry in the notice queue unchanged. nShowLine 1, 2 and 3 map to channels 6, 1
				// and 2; any other value keeps channel 4.
				CChatUnitData cSysChatUnit = Utils.DeepCopy<CChatUnitData>(newChat);
				////公告类消息，在左下角聊天面板显示的消息所属的/区域
				if( newChat.nShowLine == 1 )
				{
					cSysChatUnit.ucChannel = 6;
				}
				else if( newChat.nShowLine == 2 )
				{
					cSysChatUnit.ucChannel = 1;
				}
				else if( newChat.nShowLine == 3 )
				{
					cSysChatUnit.ucChannel = 2;
				}
				AddChatBroadcastNormal( cSysChatUnit );
			}
		}
		else
		{
			AddChatBroadcastNormal(newChat);
		}
		
		EventDispatcher.GameWorld.DispatchEvent( "chatBroadcast", newChat );
	}
	
	/// <summary>
	/// Messages from shielded senders are dropped. The first entry found on the same channel is the
	/// oldest there, since new ones are appended. It is removed only when more than 30 already
	/// exist, so a channel settles at 31 entries: 30 present plus one gives 31, and the next
	/// message removes one and adds one.
	/// </summary>
	private void AddChatBroadcastNormal( CChatUnitData newChat )
	{
		if (newChat == null)
        {
            return ;
        }

        if (IsShieldUser(newChat.nSendAccountID))
        {
            return ;
        }

		int iCount = 0;
		CChatUnitData chatTemp = null;
		foreach ( CChatUnitData chat in lstChat )
		{
			if (chat == null)
			{
				continue;
			}
			
			if (chat.ucChannel == newChat.ucChannel)
			{
				if (chatTemp == null)
				{
					chatTemp = chat;
				}
				iCount++;
			}
		}
		
        bNewChatMessage = true;
        if (iCount > 30)
		{
			if (chatTemp != null)
			{
			    lstChat.Remove(chatTemp);
            }
		}
        lstChat.Add(newChat);
	}
    
    /// <summary>
    /// Channels never seeded into the dictionary read as hidden.
    /// </summary>
    public bool IsMainHudShowByChannel(byte ucChannel)
    {
        if (lstChatHudMainShowChanel.ContainsKey(ucChannel))
        {
            return lstChatHudMainShowChanel[ucChannel];
        }
        return false;
    }
    
    public void SetChatShowChannel(byte ucChannel, bool value)
    {
        if (lstChatHudMainShowChanel.ContainsKey(ucChannel))
        {
            lstChatHudMainShowChanel[ucChannel] = value;
        }
    }
	
	/// <summary>
	/// Returns a new list in history order, oldest first; CHAT_CHANNEL_TYPE_ALL returns every
	/// non-null entry, and other values match the channel byte.
	/// </summary>
	public List<CChatUnitData> GetChatByChannel( CommonDefine.CHAT_CHANNEL_TYPE nChannel )
	{
		List<CChatUnitData> lstResultChat = new List<CChatUnitData>();
		for ( int i = 0; i < lstChat.Count; ++i )
		{
			CChatUnitData chat = lstChat[i];
			if (chat == null)
			{
				continue;
			}

			if (nChannel == CommonDefine.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_TYPE_ALL)
			{
				lstResultChat.Add(chat);
			}
			else if (chat.ucChannel == (byte)nChannel)
			{
				lstResultChat.Add(chat);
			}
		}
		return lstResultChat;
	}
	
	public bool isHasNotice
	{
		get
		{
			return lstNoticeChat.Count > 0;
		}
	}
	
	//取得顶端CHAT
	public CChatUnitData GetTopNotice()
	{
		// Consumes the entry: the notice is removed from the queue as it is returned, so each
		// notice is handed out once.
		if (lstNoticeChat.Count > 0)
		{
			CChatUnitData chat = lstNoticeChat[0];
			lstNoticeChat.RemoveAt(0);
			return chat;
		}
		return null;
	}
	
	//取得末端CHAT
	public CChatUnitData GetLastNotice()
	{
		if (lstNoticeChat.Count > 0)
		{
			CChatUnitData chat = lstNoticeChat[lstNoticeChat.Count - 1];
			lstNoticeChat.RemoveAt(lstNoticeChat.Count - 1);
			return chat;
		}
		return null;
	}
	
	/// <summary>
	/// Orders notices by ascending nNoticeType, so GetTopNotice yields the lowest type first.
	/// </summary>
	private int SortSystemNotice( CChatUnitData c1, CChatUnitData c2 )
	{
		return c1.nNoticeType < c2.nNoticeType ? -1 : 1;
	}
	
	/// <summary>
	/// Collects messages sent by or to the friend, newest first because of how lstFriendChat is
	/// filled.
	/// </summary>
	public List<CChatUnitData> GetFriendChatData( long friendID )
	{
		List<CChatUnitData> friendChatList  = new List<CChatUnitData>();
		foreach ( CChatUnitData unit in lstFriendChat )
		{
			if ( null == unit )
			{
				continue;
			}
			
			if ( unit.nSendAccountID == friendID || unit.nRecvAccountID == friendID )
			{
				friendChatList.Add( unit );
			}
		}
		return friendChatList;
	}

	/// <summary>
	/// Adds one sender ID per unread message, so an ID appears as often as that sender has unread
	/// messages.
	/// </summary>
	public List<long> GetUnReadFriendChat()
	{
		List<long> list = new List<long>(); 
		int iCountTotal = lstFriendChat.Count;
		for (int i = 0; i < iCountTotal; ++i)
		{
			if (!lstFriendChat[i].isHaveRead)
			{
				list.Add(lstFriendChat[i].nSendAccountID);
			}
		}
		return list;
	}

    public bool isHaveFirendChat( long lFriend )
    {
        int iCountTotal = lstFriendChat.Count;
		for (int i = 0; i < iCountTotal; ++i)
		{
			if (!lstFriendChat[i].isHaveRead && lstFriendChat[i].nSendAccountID == lFriend)
			{
                return true;
			}
		}
        return false;
    }
    
    /// <summary>
    /// ID 0 and the player's own ID are ignored. The sync event fires even when the ID was already
    /// shielded, and shielding only affects messages that arrive afterwards.
    /// </summary>
    public void ShieldUser(long nUserID)
    {
        if (nUserID == 0 || nUserID == nAccountID)
        {
            return ;
        }
        
        if (!setShieldUserID.Contains(nUserID))
        {
            setShieldUserID.Add(nUserID);
        }

        EventDispatcher.GameWorld.DispatchEvent("strUserShieldInfoSync");
    }
    
    /// <summary>
    /// Same guards as ShieldUser; the event fires whether or not the ID was shielded.
    /// </summary>
    public void UnShieldUser(long nUserID)
    {
        if (nUserID == 0 || nUserID == nAccountID)
        {
            return ;
        }

        if (setShieldUserID.Contains(nUserID))
        {
            setShieldUserID.Remove(nUserID);
        }

        EventDispatcher.GameWorld.DispatchEvent("strUserShieldInfoSync");
    }
    
    public void ClearAllShieldUser()
    {
        setShieldUserID.Clear();
    }
    
    public bool IsShieldUser(long nUserID)
    {
        return setShieldUserID.Contains(nUserID);
    }

	public void LuckyDrawOpt( int nLuckyDrawType,int nData )
	{
		Network.CMsgLuckyDrawOpt msg = new Network.CMsgLuckyDrawOpt();
		msg.Create( nLuckyDrawType,nData );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	/// <summary>
	/// Some attribute types carry a delta that is added (coin, cash, strength, proactive points,
	/// scores, friend stats, generals point and similar), while others carry the new absolute value
	/// (level, exp, VIP, title, honors, gold heart, talent). The change event is dispatched for
	/// every type, including ones not handled here.
	/// </summary>
	public void SyncPlayerInfo( Network.stPlayerAttribChange playerAttribChange )
	{
		switch( (ushort)playerAttribChange.usAttribType )
		{
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_COIN:
			{
				nMoney += playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_CASH:
			{
				nEMoney += playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_STRENGTH:
			{
				int nBackupStrength = nStrength;
				nStrength += playerAttribChange.nData;
				EventDispatcher.GameWorld.DispatchEvent("strengthPresentGetTips", playerAttribChange.nData );
                // A strength change restarts the recovery clock at the current server time;
                // proactive changes do the same for their own clock.
                nSPReversionLastTime = Utils.GetServerTimeStamp();
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_CORPSDONATE:
			{
				nCorpsDonate += playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_LEVL:
			{
				// Only a real level increase saves the old level, flags the level-up and notifies
				// the SDK and newbie guide; an equal or lower value is still written to nLev.
				if( playerAttribChange.nData > nLev )
				{
					CGlobalData.savePlayerLevel = nLev;
					CGlobalData.bUpdateLevel = true;
					
					CSDKInterface.singleton.SyncLevel( playerAttribChange.nData );
					CNewbieGuideManager.singleton.NewbieGuideSoftTriggerByLev( playerAttribChange.nData, nLev );
				}
                
				nLev = playerAttribChange.nData;
				////升级时检查可以开启的地方
				CUIManager.singleton.CheckFunTip();
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_EXP:
			{
				nExp = playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_EMONEYPAY:
			{
				nEMoneyPay += playerAttribChange.nData;
				EventDispatcher.GameWorld.DispatchEvent("playEmoneyChange");
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_VIP:
			{
				int nVipOld = nVip;
				nVip = playerAttribChange.nData;
				if(nVip > nVipOld)
				{
					CUIPanelContral.ShowVIPLevelUpPanel(nVipOld, nVip);
					EventDispatcher.GameWorld.DispatchEvent("playVipLvUp");
				}
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_ARENASCORE:
			{
				nArenaScore += playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_ACTION:
			{
				int nProactivePointBackup = nProactivePoint;
				nProactivePoint += playerAttribChange.nData;
                nEPReversionLastTime = Utils.GetServerTimeStamp();
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_REIGN:
			{
				nWonderPoint += playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_FRIENDLEVEL:
			{
				nFriendLev += playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_FRIENDEXP:
			{
				nFriendExp += playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_ARMYSCIENCE:
			{
				nArmySciencePoint += playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_BLESS:
			{
				nBlessValue += playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_ACHIEVEMENTCOMPLETETIMES:
			{
				nAchievementCompleteTimes = playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_TITLE:
			{
				// The delta is taken before overwriting. A rise rebuilds both peerage snapshots
				// and re-queries through UpdatePeerageID, while a drop only changes nTitle.
				int nDeltaTitle = playerAttribChange.nData - nTitle;
				nTitle = playerAttribChange.nData;
				if( savePeerageInfo == null )
				{
					savePeerageInfo = new CPeerageInfoUnitData(nTitle);
				}
				if(nDeltaTitle > 0)
				{
					////有变化
					UpdatePeerageID();
				}
				CUIManager.singleton.CheckFunTip();
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_OFFICALMONEY:
			{
				nOfficalMoney += playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_GENERALSPOINT:
			{
				nGeneralsPoint += playerAttribChange.nData;
				EventDispatcher.GameWorld.DispatchEvent("LotteryGeneralExchangeGeneralMoney");
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_EXPEDITION_SCORE:
			{
				nExpeditionScore += playerAttribChange.nData;
				EventDispatcher.GameWorld.DispatchEvent("event_expedition_score_change");
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_TITLE_STATE_EXP:
			{
				nTitleStateExp = playerAttribChange.nData;
				EventDispatcher.GameWorld.DispatchEvent("change_title_value");
				Utils.UpdatePeerageFlag();
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_HONOR_LAND:
			{
                nHonorLand = playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_HONOR_WATER:
			{
                nHonorWater = playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_HONOR_SEA:
			{
                nHonorSea = playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_HONOR_WINE:
			{
                nHonorWine = playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_HONOR_MOUNTAIN:
			{
                nHonorMountain = playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_HONOR_CLOUD:
			{
                nHonorCloud = playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_GOLDHEART_LEVEL:
			{
				 // The packed value splits into rank and level; for example 3012 gives rank 3 and
				 // level 12.
				 nGoldHeartRank = playerAttribChange.nData/1000;
				 nGoldHeartLevel = playerAttribChange.nData % 1000;		
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_GOLDHEART_EXP:
			{
				nGoldHeartEXP = playerAttribChange.nData;	
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_TALENT:
			{
                nTalent = playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_TALENT_LAST_RESUME:
			{
                nTalentLastRecoverTime = playerAttribChange.nData;
			}
			break;
		case (ushort)CommonDefine.PLAYER_INFO_CHANGE_TYPE.PLAYER_INFO_CHANGE_TYPE_TOTAL_FORCE:
			{
				CData.role.UpdateTotalForceChange(playerAttribChange.nData);
			}
			break;
		default:
			break;
		}
		
		EventDispatcher.GameWorld.DispatchEvent("playerInfoAttribChange", playerAttribChange);
	}
    
    ////胞心运势
    public void UpdateGoldHeartData(int nData, int nExp = -1)
    {
        // Same split as the attribute packet. The default exp of -1 leaves nGoldHeartEXP
        // unchanged, and any value of 0 or above replaces it.
        nGoldHeartRank = nData/1000;
        nGoldHeartLevel = nData%1000;
		if (nExp >= 0)
		{
        	nGoldHeartEXP = nExp;
		}
    }

    /// <summary>
    /// Looks up the config for the current rank and level pair and returns 0 when no such config
    /// exists.
    /// </summary>
    public int GetGoldHeartID()
    {
        CGoldHeartUnitConfig pGoldHeartConfig = CConfig.GoldHeart.GetUnitConfig(nGoldHeartRank, nGoldHeartLevel);
        if (pGoldHeartConfig != null)
        {
            return pGoldHeartConfig.nID;
        }
        
        return 0;
    }
	
	////天赋恢复相关
    public void UpdateTalengData(int nData1, int nData2)
    {
        nTalent = nData1;
        nTalentLastRecoverTime = nData2;
    }

	////购买体力相关
	public void BuyStrenthOpt()
	{
		////"购买体力"
		Network.CMsgStrengthOpt msg = new Network.CMsgStrengthOpt();
		msg.Create(0);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	public void QueryStrenthTimes()
	{
		Network.CMsgStrengthOpt msg = new Network.CMsgStrengthOpt();
		msg.Create(6);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}

	public void BuyProactiveOpt()
	{
		////"购买精力"
		Network.CMsgStrengthOpt msg = new Network.CMsgStrengthOpt();
		msg.Create(7);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}	
	
	public void QueryProactiveTimes()
	{
		Network.CMsgStrengthOpt msg = new Network.CMsgStrengthOpt();
		msg.Create(8);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	////购买金币相关
	public void BuyCoinOpt( int nTime = 1 )
	{
		Network.CMsgCoinBuyOpt msg = new Network.CMsgCoinBuyOpt();
		msg.Create(1, nTime);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	public void QueryCoinBuyTimes()
	{
		Network.CMsgCoinBuyOpt msg = new Network.CMsgCoinBuyOpt();
		msg.Create(0, 1);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}

	public void OpenMidasChest()
	{
		Network.CMsgCoinBuyOpt msg = new Network.CMsgCoinBuyOpt();
		msg.Create(2, 1);
		Network.NetworkMgr.singleton.SendMsg( msg );	
	}

    public void DrawTreasureOpt(int nTime)
    {
        Network.CMsgDrawTreasureOpt msg = new Network.CMsgDrawTreasureOpt();
        msg.Create(0, nTime);
        Network.NetworkMgr.singleton.SendMsg(msg);
    }

    public void DrawTreasureRefresh()
    {
        Network.CMsgDrawTreasureOpt msg = new Network.CMsgDrawTreasureOpt();
        msg.Create(1, 0);
        Network.NetworkMgr.singleton.SendMsg(msg);
    }

    public void DrawTreasureQuery()
    {
        Network.CMsgDrawTreasureOpt msg = new Network.CMsgDrawTreasureOpt();
        msg.Create(2, 0);
        Network.NetworkMgr.singleton.SendMsg(msg);
    }

	public void NewSvrShopQuery(int nShopType)
	{
		Network.CMsgQueryNewSvrShopOpt msg = new Network.CMsgQueryNewSvrShopOpt();
		msg.Create(nShopType);
		Network.NetworkMgr.singleton.SendMsg(msg);
	}

	//成长基金
	public void SyncFunUserData(int nFunUserTypeID)
	{
		Network.CMsgAction msg = new Network.CMsgAction();
		msg.Create(9, nFunUserTypeID, 0);
		Network.NetworkMgr.singleton.SendMsg(msg);
	}
	
	////VIP等级礼包
	public void QueryVipRewardGetStatus() ////查可领VIP礼包
	{
		Network.CMsgVipLevOpt msg = new Network.CMsgVipLevOpt();
		msg.Create(0, 0);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	public void GetVipRewardAsk( int nVipLev ) ////领VIP礼包
	{
		Network.CMsgVipLevOpt msg = new Network.CMsgVipLevOpt();
		msg.Create(1, nVipLev);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}

	public void DealVipLevOptReturn(Network.stVipOpt opt)
	{
        nVipLevReward = opt.VipLevAward;
	}

	/// <summary>
	/// Shift binds tighter than &amp;, so this tests bit (level - 1). Example: with a mask of 5
	/// (binary 101), level 2 tests bit 1, which is 0, so it returns true; level 3 tests bit 2 and
	/// returns false.
	/// </summary>
	public bool CanGetVipLevReward(int nVipLev)
	{
		bool bResult = true;
		
		if ((nVipLevReward >> (nVipLev - 1) & 1) == 1)
		{
			bResult = false;
		}
		
		return bResult;
	}
    
    /// <summary>
    /// Checks levels 1 up to the current VIP level, so a player with VIP 0 never has a reward.
    /// </summary>
    public bool IsHasVIPReward()
    {
        for (int i = 1; i <= CData.playerInfo.nVip; ++i )
        {
            if(CanGetVipLevReward(i))
            {
                return true;
            }
        }
        
        return false;
    }
	
	/// <summary>
	/// True when any VIP level from 0 to the maximum has a shop item the player can afford in both
	/// currencies, has bought fewer times than its limit, and meets with their own VIP level.
	/// </summary>
	public bool CanBuyGift()
	{
		int maxVIPLevel = CConfig.VIP.GetMaxVIPLevel();
		for (int vipLevel = 0; vipLevel <= maxVIPLevel; vipLevel++)
		{
			CShopItemUnitConfig vipShopItem = CConfig.ShopItem.GetVIPShopItem(vipLevel);
			if (vipShopItem != null)
			{
				bool bMoneyEnough = CData.playerInfo.nEMoney >= vipShopItem.nEMoney
									&& CData.playerInfo.nMoney >= vipShopItem.nMoney;
				bool bEnoughVipLev = CData.playerInfo.nVip >= vipLevel;
				int nCurBuyTimes = CData.shop.GetShopItemBuyTimes(vipShopItem.nShopType, vipShopItem.nID);
				if (bMoneyEnough && nCurBuyTimes < vipShopItem.nUseLimitNum && bEnoughVipLev)
				{
					return true;
				}
			}
		}
		
		return false;
	}
    
	////七日福利---登录礼包
    public void QuerySignInfo()
	{
		Network.CMsgQuerySignInDays msg = new Network.CMsgQuerySignInDays();
		msg.Create();
		Network.NetworkMgr.singleton.SendMsg( msg );
	}

	/// <summary>
	/// Replaces all four sign values at once with the server's view.
	/// </summary>
	public void UpdateSignInfo( Network.stSignInfo st )
	{
		nTodaySign = st.nTodaySign;
        m_nSignAward = st.nSignAward;
		nRunningDays = st.nRunningDays;
		nRuninngDaysAward = st.nRuninngDaysAward;
	}

	public void DaysSign( byte nSignDay )
	{
		Network.CMsgSignInDays msg = new Network.CMsgSignInDays();
		msg.Create( 1, nSignDay );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}

	//补签
	public void DaysReplenishSign( byte replenish_day )
	{
		Network.CMsgSignInDays msg = new Network.CMsgSignInDays();
		msg.Create( 3, replenish_day );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}

	//全勤领取
	public void DaysContinueSign( byte sign_day )
	{
		Network.CMsgSignInDays msg = new Network.CMsgSignInDays();
		msg.Create( 2, sign_day );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
    
	//每日签到成功消息
	public void DealSignToday()
	{
		nTodaySign = 1;
	}

	//签到奖励成功消息 
	public void DealDaySign(int nSignAward)
	{
		m_nSignAward = nSignAward;
	}
    
    //累计签到奖励成功
    public void DealDayContinueSign( int iRuninngDaysAward )
    {
        nRuninngDaysAward = iRuninngDaysAward;
    }
	
	/// <summary>
	/// Unlike the cumulative checks, this tests bit nDay itself: day 1 reads bit 1, so bit 0 is
	/// never consulted by this method.
	/// </summary>
	public bool CheckSignMothTodaySign( int nDay )
	{
		if ( (( m_nSignAward >> nDay ) & 1 ) == 0 )
		{
		    return false;
		}
		return true;
	}

	public bool SignMonthToday()
	{
		if ( nTodaySign == 1 )
		{
            return true;
		}
		return false;
	}

	/// <summary>
	/// Tests bit (day - 1); example: a mask of 3 marks days 1 and 2 as claimed, so day 3 returns
	/// false.
	/// </summary>
	public bool CheckSignContinueDays(int nSignContinueDay)
	{
		if ( ((nRuninngDaysAward >> (nSignContinueDay - 1)) & 1) == 0 )
		{
			return false;
		}
		return true;
	}
	
	//获取本月真实日期
	private int GetSignMothMaxDay()
	{
		// Before 18000 seconds into the server day the previous day still counts, so the sign day
		// rolls over at 05:00; on the first of a month before then the result is 0.
		int iDay = Utils.GetServerTime().Day;
		
		if( Utils.GetServerTotalSec() < 18000 )
		{
			iDay -= 1;
		}
		
		return iDay;
	}
	
	public void GetSignMothRealDay( ref int nMonth, ref int nDay )
	{
        // For the 0 case, the date 18000 seconds earlier is used instead, which falls on the last
        // day of the previous month. Example: 1 March at 03:00 becomes 28 or 29 February, giving
        // month 2.
        if (GetSignMothMaxDay() == 0)
        {
			DateTime date = Utils.GetTime(Utils.GetServerTimeStamp() - 18000);
			nMonth = date.Month;
	        nDay = date.Day;
        }
        else
        {
            nMonth = Utils.GetServerTime().Month;
            nDay = GetSignMothMaxDay();
        }
	}

	/// <summary>
	/// Walks the low bits of the award mask, one per configured award, and returns true at the
	/// first clear bit. Example: with three awards and a mask of 3 (binary 011), the third bit is
	/// clear, so it returns true.
	/// </summary>
	public bool CheckShowEightDaysLogin()
	{
		List<AwardInfo> awardList = CConfig.Award.GetFirstContinueLoginAwardList();
		int iRemaindReward = nRuninngDaysAward;
		for (int i = 0; i < awardList.Count; i++)
		{
			if  (iRemaindReward % 2 == 0) 
			{
				return true;
			}
			iRemaindReward = iRemaindReward / 2;
		}			
		return false;
	}

	/// <summary>
	/// Like CheckShowEightDaysLogin, but only the first min(nRunningDays, award count) bits are
	/// checked. Example: with two running days and a mask of 3, both checked bits are set, so it
	/// returns false.
	/// </summary>
	public bool CheckOpenEightDaysLogin()
	{
		List<AwardInfo> awardList = CConfig.Award.GetFirstContinueLoginAwardList();
		int iRemaindReward = nRuninngDaysAward;
		int iLastDayCount = nRunningDays;
		if (iLastDayCount > awardList.Count) 
		{
			iLastDayCount = awardList.Count;
		}
		
		for (int i = 0; i < iLastDayCount; i++)
		{
			if  (iRemaindReward % 2 == 0) 
			{
				return true;
			}
			iRemaindReward = iRemaindReward / 2;
		}
		return false;
	}
	
	
	/// <summary>
	/// Tests bit 8 of the award mask, because SHOW_CONTINUE_LOGIN_BYTE is 9 and the shift uses that
	/// value minus one.
	/// </summary>
	public bool CheckShowContinueLogin()
	{
		if (((nRuninngDaysAward >> (SHOW_CONTINUE_LOGIN_BYTE - 1)) & 1) == 1)
		{
			return true;
		}
        return false;
	}

	/// <summary>
	/// Counts clear bits among the first nRunningDays bits; example: three running days with a mask
	/// of 5 (binary 101) leaves one unclaimed day.
	/// </summary>
	public int GetCanSignDays()
	{
		int iResult = 0;
		for (int i = 1; i <= nRunningDays; i++)
		{
			if ((nRuninngDaysAward >> (i - 1) & 1) == 0) 
			{
                iResult++;
			}
		}
		return iResult;
	}
    
    public int GetSignContinueDay()
    {
        return nRunningDays;
    }
	
	public int GetRuninngDaysAward()
	{
		return nRuninngDaysAward;
	}

	public void QueryCDInfo( List<int> cd_type_list ) ////CD时间相关
	{
		Network.CMsgUserCDTimeOpt msg = new Network.CMsgUserCDTimeOpt();
		msg.Create( 1, cd_type_list );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}

	public void ClearCDAsk( List<int> cd_type_list )
	{
		Network.CMsgUserCDTimeOpt msg = new Network.CMsgUserCDTimeOpt();
		msg.Create( 2, cd_type_list );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}

	public void QueryServerConfig() ////服务端基本配置配置项下发
	{
		Network.CMsgQueryConfig msg = new Network.CMsgQueryConfig();
		msg.Create();
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	/// <summary>
	/// Appends each received entry to the client config in order, stopping at nAmount; a null
	/// packet is ignored.
	/// </summary>
	public void SyncServerConfig( Network.stConfigInfo configInfo )
	{
		if ( null == configInfo )
		{
			return;
		}
		
		for ( int i = 0; i < configInfo.nAmount; ++i )
		{
			Network.stServerConfig info = configInfo.m_lstConfig[i];
			if ( null == configInfo )
			{
				continue;
			}
            
            CConfig.Config.AppendConfigDataByServer(info.nType, info.nData1, info.nData2, info.nData3, info.nData4, info.nData5);
		}
	}
	
	public void QueryFunOpen()
	{
		Network.CMsgFunOpen msg = new Network.CMsgFunOpen();
		msg.Create( 0 );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}

	/// <summary>
	/// Replaces the opened-function list, skipping duplicates by linear search. An ID is also added
	/// to the new-function queue only when it has a newbie-guide entry that is not done yet and its
	/// config has the show flag set.
	/// </summary>
	public void SyncFunOpenList( Network.stFunOpenOpt opt )
	{
		lstFunOpenID.Clear();
		for( int i = 0; i < opt.fun_open_list.Count; ++i )
		{
			bool bContain = false;
			foreach (int nID in lstFunOpenID)
			{
				if (nID == opt.fun_open_list[i])
				{
					bContain = true;
					break;
				}
			}
			if (!bContain)
			{
				int nFunOpenID = opt.fun_open_list[i];
				lstFunOpenID.Add( nFunOpenID );
				if( CNewbieGuideManager.singleton.IsExistNewbieGuideFunOpen( nFunOpenID ) )
				{
					if( !CNewbieGuideManager.singleton.IsNewbieGuideFunOpenDone( nFunOpenID ) )
					{
						CFunOpenUnitConfig funOpenConfig = CConfig.FunOpen.GetFunOpenConfigUnit(nFunOpenID);
						if (funOpenConfig != null && funOpenConfig.nShowTwist != 0)
						{
							lstNewFunOpenID.Add(nFunOpenID);
						}
					}
				}
			}
		}
        
		// Both lists are sorted ascending, so GetLastNewFunOpenID hands out the lowest pending ID
		// first.
		CData.playerInfo.lstFunOpenID.Sort();
        CData.playerInfo.lstNewFunOpenID.Sort();
	}
	
	/// <summary>
	/// Adds only IDs not already opened; unlike SyncFunOpenList, any newly opened ID with the show
	/// flag joins the new-function queue without a newbie-guide check.
	/// </summary>
	public void UpdateFunOpenList( Network.stFunOpenOpt opt )
	{
		for( int i = 0; i < opt.fun_open_list.Count; ++i )
		{
			bool bContain = false;
			int nFunOpenID = opt.fun_open_list[i];
			foreach (int nID in lstFunOpenID)
			{
				if (nID == nFunOpenID)
				{
					bContain = true;
					break;
				}
			}
			
			if (!bContain)
			{
				lstFunOpenID.Add(nFunOpenID);
                CFunOpenUnitConfig funOpenConfig = CConfig.FunOpen.GetFunOpenConfigUnit(nFunOpenID);
				if (funOpenConfig != null && funOpenConfig.nShowTwist != 0)
				{
					lstNewFunOpenID.Add(nFunOpenID);
				}
			}
		}
        
		CData.playerInfo.lstFunOpenID.Sort();
        CData.playerInfo.lstNewFunOpenID.Sort();
	}
	
	/// <summary>
	/// Adds without sorting and without queuing a new-function prompt, so the list may be out of
	/// order until the next sync.
	/// </summary>
	public void AddFunOpenID( int nFunID )
	{
        foreach ( int nID in lstFunOpenID )
        {
            if ( nID == nFunID )
            {
                return ;
            }
        }
		
        lstFunOpenID.Add( nFunID );
	}
	
	public bool IsFunOpen( int nFunID )
	{
		foreach ( int nID in lstFunOpenID )
		{
			if ( nID == nFunID )
			{
				return true;
			}
		}
		return false;
	}
    
    /// <summary>
    /// Pops the front of the queue and returns 0 when it is empty, so callers should treat 0 as no
    /// pending prompt.
    /// </summary>
    public int GetLastNewFunOpenID()
    {
        int nFunOpenID = 0;
        if (lstNewFunOpenID.Count > 0)
        {
            nFunOpenID = lstNewFunOpenID[0];
            lstNewFunOpenID.RemoveAt(0);
        }

        return nFunOpenID;
    }
    
    public bool  IsNewFunOpen()
    {
        return lstNewFunOpenID.Count > 0;
    }
	
	/// <summary>
	/// Sorts the config list by required title level and returns the first entry not yet opened for
	/// the player, or null if all are open.
	/// </summary>
	public CFunOpenUnitConfig GetNextFunOpenConfig()
	{
		List<CFunOpenUnitConfig> configList = CConfig.FunOpen.GetGongXunFunOpenList();
		configList.Sort(SortFunOpenConfigByPeerage);
		for (int i = 0; i < configList.Count; ++i)
		{
			if (!IsFunOpen(configList[i].nID)) {
				return configList[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Null entries and equal levels compare as 0; List.Sort is not stable, so entries with the
	/// same level may come out in any order.
	/// </summary>
	private int SortFunOpenConfigByPeerage( CFunOpenUnitConfig f1, CFunOpenUnitConfig f2 )
	{
		if ( f1 != null && f2 != null ) {
			if ( f1.nUnlockTitleLevel < f2.nUnlockTitleLevel ) {
				return -1;
			} else if ( f1.nUnlockTitleLevel > f2.nUnlockTitleLevel ) {
				return 1;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// True when any one of the seven challenge-type functions is open.
	/// </summary>
	public bool IsFunOpenChallenge()
	{
		if ( IsFunOpen(CFunOpenConfig.FUN_TYPE_ARENA) ) {
			return true;
		} else if ( IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_BOSS) ) {
			return true;
		} else if ( IsFunOpen(CFunOpenConfig.FUN_TYPE_EXPEDITION) ) {
			return true;
		} else if ( IsFunOpen(CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE) ) {
			return true;
		} else if ( IsFunOpen(CFunOpenConfig.FUN_TYPE_ROLE_SOUL_DUPLICATE) ) {
			return true;
		} else if ( IsFunOpen(CFunOpenConfig.FUN_TYPE_FIGHT_BACKROOM) ) {
			return true;
		} else if ( IsFunOpen(CFunOpenConfig.FUN_TYPE_TREASURE_DUPLICATE) ) {
			return true;
		}
		return false;
	}

	////爵位相关
	public void QueryPeerage()
	{
		Network.CMsgQueryTitleOpt msg = new Network.CMsgQueryTitleOpt();
		msg.Create(1, -1);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	public void UpgradePeerage()
	{
		Network.CMsgQueryTitleOpt msg = new Network.CMsgQueryTitleOpt();
		msg.Create(4, -1);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	public void ActivePrivilege( int nPrivilegeTypeID )
	{
		Network.CMsgQueryTitleOpt msg = new Network.CMsgQueryTitleOpt();	////"激活爵位特权"
		msg.Create(5, nPrivilegeTypeID);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	public void UpgradePrivilege()
	{
		Network.CMsgQueryTitleOpt msg = new Network.CMsgQueryTitleOpt();	////"升级爵位特权"
		msg.Create(5, -1);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	/// <summary>
	/// The local map is emptied before the query is sent, so entries the reply no longer lists
	/// disappear; GetChargeShopInfo refills it.
	/// </summary>
	public void QueryChargeShopInfo()
	{
		disChargeShop.Clear();
		Network.CMsgQueryUserRecharge msg = new Network.CMsgQueryUserRecharge();
		msg.Create();
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	//  每日充值
	public void GetChargeShopInfo( Network.stChargeShop opt )
	{
		for( int i = 0; i < opt.charge_shop_list.Count; ++i)
		{
			CChargeShopUnitData chargeShopUnitData = new CChargeShopUnitData();
			chargeShopUnitData.nShoppItemID = opt.charge_shop_list[i].nItemID;
			chargeShopUnitData.nAmount = opt.charge_shop_list[i].nCount;
			chargeShopUnitData.nEndTime = opt.charge_shop_list[i].nEndTime;

			if (disChargeShop.ContainsKey(chargeShopUnitData.nShoppItemID))
			{
				disChargeShop[chargeShopUnitData.nShoppItemID] = chargeShopUnitData;
			}
			else
			{
				disChargeShop.Add(chargeShopUnitData.nShoppItemID, chargeShopUnitData);
			}
		}
	}
	
	public List<CChargeShopUnitData> GetChargeShopList()
	{
		List<CChargeShopUnitData> chargeShopList = new List<CChargeShopUnitData>();
		foreach (KeyValuePair<int, CChargeShopUnitData> chargeShop in disChargeShop)
		{
			chargeShopList.Add(chargeShop.Value);
		}
		return chargeShopList;
	}
	
	/// <summary>
	/// True when any record with a positive amount belongs to a recharge config of type 1 and card
	/// type 0.
	/// </summary>
	public bool IsHaveEveryDayCard()
	{
		foreach (KeyValuePair<int, CChargeShopUnitData> chargeShop in disChargeShop)
		{
			if (chargeShop.Value != null && chargeShop.Value.nAmount > 0)
			{
				CRechargeUnitConfig rechargeConfig = CConfig.Recharge.GetRechargeConfigByID(chargeShop.Value.nShoppItemID);
				if (rechargeConfig != null && rechargeConfig.nType == 1 && rechargeConfig.nCardType == 0)
				{
					return true;
				}
			}
		}
		
		return false;
	}
	
	public CChargeShopUnitData GetChargeShopInfoByID( int nShopItemTypeID )
	{
		if (disChargeShop.ContainsKey(nShopItemTypeID))
		{
			return disChargeShop[nShopItemTypeID];
		}
		
		return null;
	}	
	
	public int GetRechargeShopItemBuyAmount( int nShopItemID )
	{
		if (disChargeShop.ContainsKey(nShopItemID))
		{
			return disChargeShop[nShopItemID].nAmount;
		}
		
		return 0;
	}
	
	public void QueryFunUsersInfo()
	{
		Network.CMsgCommonFunUser msg = new Network.CMsgCommonFunUser();
		msg.Create();
		Network.NetworkMgr.singleton.SendMsg( msg );
	}

	/// <summary>
	/// Adds or overwrites counters but never removes types missing from the packet, so a stale
	/// counter stays until Clear.
	/// </summary>
	public void UpdateFunUsers( Network.stFunUsers st )
	{
		for (int i = 0; i < st.subList.Count; ++i)
		{
			int funUserTypeID = st.subList[i].ucType;
			int funUserTimes = st.subList[i].usTimes;
            UpdateFunUserTimes(funUserTypeID, funUserTimes);
		}
	}
    
    public void UpdateFunUserTimes(int nFunUserTypeID, int nTimes)
    {
        if (dictFunUser.ContainsKey(nFunUserTypeID))
		{
            dictFunUser[nFunUserTypeID] = nTimes;
		}
		else
		{
            dictFunUser.Add(nFunUserTypeID, nTimes);
		}
    }
    
	/// <summary>
	/// For each supported function, free times are the configured base plus any activity bonus, and
	/// bought and used times come from dictFunUser type IDs. An unsupported function returns an
	/// object with only funOpenID set.
	/// </summary>
	public CFunTimesData GetFunTimesByFunOpenID( int nFunOpenID )
	{
		CFunTimesData result = new CFunTimesData();
		result.funOpenID = nFunOpenID;
		switch (nFunOpenID)
		{
		case CFunOpenConfig.FUN_TYPE_ARENA:
			result.freeTimes = CConfig.Config.arenaFreeTimes;
			result.freeTimes += CConfig.Config.GetCopyDoubleTimes(3002);
			result.buyTimes = GetFunUserTime(5);
			result.useTimes = GetFunUserTime(4);
			break;
		case CFunOpenConfig.FUN_TYPE_EXPEDITION:
			result.freeTimes = CConfig.Config.expeditionDuplicateBaseBattleTimes;
			// Expedition takes its bonus from the activity type config and has no buyable times.
			result.freeTimes += CConfig.ActivityType.GetCopyDoubleTimes(63);
			result.buyTimes = 0;
			result.useTimes = GetFunUserTime(55);
			break;
		case CFunOpenConfig.FUN_TYPE_ROLE_BOSS:
			result.freeTimes = CConfig.Config.GetRoleBossFreeFightTimes();
			result.freeTimes += CConfig.ActivityType.GetCopyDoubleTimes(64);
			result.buyTimes = GetFunUserTime(32);
			result.useTimes = GetFunUserTime(10);
			break;
		case CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE:
			result.freeTimes = CConfig.Config.militrayDuplicateBaseBattleTimes;
			result.freeTimes += CConfig.Config.GetCopyDoubleTimes(3005);
			result.buyTimes = GetFunUserTime(25);
			result.useTimes = GetFunUserTime(24);
			break;
		case CFunOpenConfig.FUN_TYPE_TREASURE_DUPLICATE:
			result.freeTimes = CConfig.Config.treasureActiveFreeTimes;
			result.freeTimes += CConfig.Config.GetCopyDoubleTimes(3006);
			result.buyTimes = GetFunUserTime(27);
			result.useTimes = GetFunUserTime(26);
			result.isGetAward = GetFunUserTime(28) == 0;
			result.resetFreeTimes = CConfig.Config.treasureActiveResetFreeTimes;
			result.resetFreeTimes += CConfig.Config.GetCopyDoubleTimes(3006);
			result.resetBuyTimes = GetFunUserTime(30);
			result.resetUseTimes = GetFunUserTime(29);
			break;
		case CFunOpenConfig.FUN_TYPE_ROLE_SOUL_DUPLICATE:
			result.freeTimes = CConfig.Config.teamDuplicateBaseBattleTimes;
			result.freeTimes += CConfig.Config.GetCopyDoubleTimes(3007);
			result.buyTimes = GetFunUserTime(47);
			result.useTimes = GetFunUserTime(12);
			break;
		case CFunOpenConfig.FUN_TYPE_BGMZ:
			result.freeTimes = CConfig.Config.GetBGMZMaxTimes();
			result.freeTimes += CConfig.Config.GetCopyDoubleTimes(3010);
			result.buyTimes = GetFunUserTime(33);
			result.useTimes = GetFunUserTime(14);
			break;
		case CFunOpenConfig.FUN_TYPE_MAN_ZU:
			result.freeTimes = CConfig.Config.GetNMRQMaxTimes();
			result.freeTimes += CConfig.Config.GetCopyDoubleTimes(3011);
			result.buyTimes = GetFunUserTime(23);
			result.useTimes = GetFunUserTime(22);
			break;
		case CFunOpenConfig.FUN_TYPE_LEAGUE_BUDOKAI:
			// When the league group is 0, the free times for group 1 are used instead.
			result.freeTimes = CConfig.League.GetFreeFightTimes(CData.martialArts.m_BaseInfo.ucGroup);
			if(CData.martialArts.m_BaseInfo.ucGroup == 0)
			{
				result.freeTimes = CConfig.League.GetFreeFightTimes(1);
			}
			result.buyTimes = CData.playerInfo.GetFunUserTime(64);
			result.useTimes = CData.playerInfo.GetFunUserTime(62);
			break;
		default:
			break;
		}
		return result;
	}
    
    /// <summary>
    /// Counter types never received read as 0.
    /// </summary>
    public int GetFunUserTime(int nFunUserTypeID)
    {
        if (dictFunUser.ContainsKey(nFunUserTypeID))
        {
            return dictFunUser[nFunUserTypeID];
        }
        
        return 0;
    }
    
    public void SetFunUserTime(int nFunUserTypeID, int nTimes)
    {
        if (dictFunUser.ContainsKey(nFunUserTypeID))
        {
            dictFunUser[nFunUserTypeID] = nTimes;
        }
        else
        {
            dictFunUser.Add(nFunUserTypeID, nTimes);
        }
    }

    /// <summary>
    /// A free draw is available once the server timestamp reaches the stored free time; a stored
    /// time of 0 always counts as free.
    /// </summary>
    public bool LotteryGeneralCheckOneFree()
    {
        if (Utils.GetServerTimeStamp() >= CData.playerInfo.nDrawGeneralsFreeTime)
        {
            return true;
        }
        return false;
    }
    
    public bool LotteryEquipCheckOneFree()
    {
        if (Utils.GetServerTimeStamp() >= CData.playerInfo.nDrawItemFreeTime)
        {
            return true;
        }
        return false;
    }

    public void GetWorldPrize(int nType, int nCityID = 0)
    {
        Network.CMsgWorldPrizeOpt msg = new Network.CMsgWorldPrizeOpt();
        msg.Create(2, nType, nCityID);
        Network.NetworkMgr.singleton.SendMsg(msg);
    }
    
    public void QueryWorldPrize()
    {
        Network.CMsgWorldPrizeOpt msg = new Network.CMsgWorldPrizeOpt();
        msg.Create(1, 0, 0);
        Network.NetworkMgr.singleton.SendMsg(msg);
    }
	
	/// <summary>
	/// The claimable count is reset even when the packet is null, but the list is only rebuilt for
	/// a non-null packet. The count includes entries with a positive amount; null entries are
	/// skipped.
	/// </summary>
	public void UpdateWorldPrize(Network.stWorldPrizeOpt st)
	{
        m_nCanAwardPrizeCount = 0;
		if (st != null)
		{
			lstWorldPrize.Clear();
			for (int i = 0; i < st.subList.Count; i++)
			{
				Network.stWorldPrizeOptSub data = st.subList[i];
				if (data == null)
				{
					continue;
				}
				
                CWorldPrizeData pData = new CWorldPrizeData();
				pData.CopyFrom(data);
				lstWorldPrize.Add(pData);
                
                if (data.nAmount > 0)
                {
                    m_nCanAwardPrizeCount++;
                }
			}
		}
	}
   
   
	public string GetPeerageName( bool isAddColor = true )
	{
        CPeerageTypeUnitConfig pPeerageTypeData = CConfig.PeerageType.GetPeerageUnitConfig(nTitle);
        if(pPeerageTypeData != null)
		{
			// With color, the config's colored name is returned; without it, the name and star are
			// formatted through a string key.
			return isAddColor ? pPeerageTypeData.GetColorName() : CConfig.CString.FormatStr("comm_peerage_name", pPeerageTypeData.strName, pPeerageTypeData.star);
		}

        return string.Empty;
	}

	////玩家工资信息相关
	public CWorldPrizeData GetSalaryPrizeByType(int nPrizeType, int nCityID = 0)
	{
		// Only types 1 and 2 can be returned. Type 1 gives the first match; type 2 with a positive
		// city ID needs that city, otherwise the first type 2 entry. Any other type gives null.
		for(int i = 0 ; i < lstWorldPrize.Count ; ++i)
		{
			if(nPrizeType == lstWorldPrize[i].ucPrizeType)
			{
				if(nPrizeType == 1)
				{
					return lstWorldPrize[i];	
				}
				else if(nPrizeType == 2)
				{
					if( nCityID > 0)
					{
						if(lstWorldPrize[i].nCityID == nCityID)
						{
							return lstWorldPrize[i];	
						}
					}
					else
					{
                        return lstWorldPrize[i];	
					}
				}
			}
		}
		return null;
	}

	#region 领岢蔗 
	public void GetGiftAward( string strGiftKey )
	{	
		Network.CMsgGiftCode msg = new Network.CMsgGiftCode();
		msg.Create( 0, strGiftKey );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	#endregion
	////购买体力
	public void QueryPresentStrenthStatus()
	{
		Network.CMsgStrengthOpt msg = new Network.CMsgStrengthOpt();
		msg.Create(3);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}


	#region 妄华
	public void GetPresentStrengthAsk()
	{
		Network.CMsgStrengthOpt msg = new Network.CMsgStrengthOpt();
		msg.Create(4);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}

	public void GetDelayPresentStrengthAsk( byte idx )
	{
		Network.CMsgStrengthOpt msg = new Network.CMsgStrengthOpt();
		msg.Create(5, idx);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	#endregion
	////首次充值奖励领取状态
	public bool IsFirstCharge()
	{
        // True when active record 18 exists and its award value is positive.
        CActiveUnitData pFirstChargeActive = CData.active.GetActiveData(18);
        if (pFirstChargeActive != null && pFirstChargeActive.nAward > 0)
        {
			return true;
        }
		return false;
	}

	////查询奖励时间
	public void QueryActivityTime()
	{
		Network.CMsgActivityTimeOpt msg = new Network.CMsgActivityTimeOpt();
		msg.Create();
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	/// <summary>
	/// Replaces the whole table with the activity end timestamps from the packet.
	/// </summary>
	public void UpdateActivityTime( Network.stActivityTimeOpt opt )
	{
		dicActivityTime.Clear();
		foreach (KeyValuePair<int, int> pair in opt.dicActivityTimeSub)
		{
			if (dicActivityTime.ContainsKey(pair.Key))
			{
				dicActivityTime[pair.Key] = pair.Value;
			}
			else
			{
				dicActivityTime.Add(pair.Key, pair.Value);
			}
		}
	}

	/// <summary>
	/// An activity counts as running only when it is known and its end timestamp is still in the
	/// future.
	/// </summary>
	public bool CheckActivityStartStatus( int nAcitivityID )
	{
		if ( dicActivityTime.ContainsKey(nAcitivityID) && ( dicActivityTime[nAcitivityID] > Utils.GetServerTimeStamp() ) )
		{
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Seconds until the activity's end, clamped at 0; unknown activities also give 0.
	/// </summary>
	public int GetActivityLeftSeconds( int nAcitivityID )
	{
		int nLeftSeconds = 0;
		if ( dicActivityTime.ContainsKey(nAcitivityID) )
		{
			nLeftSeconds = dicActivityTime[nAcitivityID] - Utils.GetServerTimeStamp();
			if ( nLeftSeconds < 0 )
			{
				nLeftSeconds = 0;
			}
		}
		return nLeftSeconds;
	}

	////金心运势
	public void QueryGoldHeartInfo()
	{
		Network.CMsgQueryUserAttr msg = new Network.CMsgQueryUserAttr();
		msg.Create(33);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	public void QueryGoldHeartEXP()
	{
		Network.CMsgQueryUserAttr msg = new Network.CMsgQueryUserAttr();
		msg.Create(34);
		Network.NetworkMgr.singleton.SendMsg( msg );
	}

	public void UpgradeGoldHeartLevelByItem( int nLevel )
	{
		Network.CMsgGoldHeart msg = new Network.CMsgGoldHeart();
		msg.Create( 1, nLevel );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	public void UpgradeGoldHeartLevelByEMoney( int nLevel )
	{
		Network.CMsgGoldHeart msg = new Network.CMsgGoldHeart();
		msg.Create( 2, nLevel );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
    
    #region 荣誉
    /// <summary>
    /// The message takes the amount before the area ID, the reverse of this method's parameter
    /// order.
    /// </summary>
    public void ExchangeHonorAsk( int nHonorAreaID , int nAmount )
    {
        Network.CMsgHonor msg = new Network.CMsgHonor();
        msg.Create( 1, nAmount,nHonorAreaID ,0,0,0,0);
        Network.NetworkMgr.singleton.SendMsg(msg);
    }
    
    public void QueryHonorAsk()
    {
        Network.CMsgHonor msg = new Network.CMsgHonor();
        msg.Create( 2,0,0,0,0,0,0);
        Network.NetworkMgr.singleton.SendMsg(msg);
    } 

    public void UpdateHonor( Network.stHonor opt )
    {
        nHonorLand = opt.nData;
        nHonorWater = opt.nData2;
        nHonorSea = opt.nData3;
        nHonorWine = opt.nData4;
        nHonorMountain = opt.nData5;
        nHonorCloud = opt.nData6;
    }
    
    /// <summary>
    /// Unknown area IDs give 0.
    /// </summary>
    public int GetHonorByAreaID(int nHonorAreaID)
    {
        int nAmount = 0;
        switch (nHonorAreaID)
        {
            case 1:
                nAmount = nHonorLand;
                break;
            case 2:
                nAmount = nHonorWater;
                break;
            case 3:
                nAmount = nHonorSea;
                break;
            case 4:
                nAmount = nHonorWine;
                break;
            case 5:
                nAmount = nHonorMountain;
                break;
            case 6:
                nAmount = nHonorCloud;
                break;
            default:
                break;
        }
        
        return nAmount;
    }
    #endregion
    
    #region 成就系统
    public void QueryUserAchievementTimes()
    {
        Network.CMsgQueryUserAchievement msg = new Network.CMsgQueryUserAchievement();
        msg.Create();
        Network.NetworkMgr.singleton.SendMsg(msg);
    }
    
    /// <summary>
    /// Adds or overwrites counts per achievement type; a null packet leaves the table unchanged.
    /// </summary>
    public void UpdateUserAchievement(Network.stUserAchievement st)
    {
        if (st != null)
        {
            for (int i = 0; i < st.subList.Count; ++i)
            {
                int nTypeID = st.subList[i].ucAchievementType;
                if (dicUserAchievement.ContainsKey(nTypeID))
                {
                    dicUserAchievement[nTypeID] = st.subList[i].nCount;
                }
                else
                {
                    dicUserAchievement.Add(nTypeID, st.subList[i].nCount);
                }
            }
        }
    }
    
    public int GetUserAchievementTimes(int nType)
    {
        if (dicUserAchievement.ContainsKey(nType))
        {
            return dicUserAchievement[nType];
        }
        
        return 0;
    }
    
    /// <summary>
    /// Sums achievement types from 2 + cityLevel up to 7, so level 1 or below sums types 3 to 7 and
    /// levels above 5 sum nothing. The integer division by 60 truncates. Example: level 4 with 90
    /// and 45 gives 135 / 60 = 2.
    /// </summary>
    public int GetUserAchievementTimesByCity(int nCityLevel)
    {
        int nResult = 0;            
        if (nCityLevel <= 1)
        {
            nResult += GetUserAchievementTimes(3);
        }
        if (nCityLevel <= 2)
        {
            nResult += GetUserAchievementTimes(4);
        }
        if (nCityLevel <= 3)
        {
            nResult += GetUserAchievementTimes(5);
        }
        if (nCityLevel <= 4)
        {
            nResult += GetUserAchievementTimes(6);
        }
        if (nCityLevel <= 5)
        {
            nResult += GetUserAchievementTimes(7);
        }
        
		return nResult / 60;
    }
	
	////升级获得物品爵位或者领土到达最高限制
	public List<int> GetFunOpenIDListByPeerage(int nPrevPeerageTypeID, int nNextPeerageTypeID)
	{
		// Collects function IDs whose required title falls in (prev, next] and whose level and
		// normal duplicate requirements the player already meets.
		List<int> nIDList = new List<int>();
		
		List<CFunOpenUnitConfig> allFunOpenConfig = CConfig.FunOpen.GetAllFunOpenConfig();
		for (int i = 0; i < allFunOpenConfig.Count; i++)
		{
			CFunOpenUnitConfig pConfig = allFunOpenConfig[i];
			if (pConfig.nUnlockTitleLevel > nPrevPeerageTypeID && pConfig.nUnlockTitleLevel <= nNextPeerageTypeID 
			    && pConfig.nUnlockLevel <= CData.playerInfo.nLev && pConfig.nUnlockDuplicateID <= CData.duplicate.nNormalDuplicateStep)
			{
				nIDList.Add(pConfig.nID);
			}
		}
		
		return nIDList;
	}
	
    #endregion
	
	#region 爵位系统判断
	/// <summary>
	/// At max when the config's next ID points to itself or to a missing config; with no config for
	/// the current title it returns false.
	/// </summary>
	public bool IsMaxPeerageLevel()
	{		
		CPeerageTypeUnitConfig pCurPeerageTypeUnitConfig = CConfig.PeerageType.GetPeerageUnitConfig(nTitle); 
		if(pCurPeerageTypeUnitConfig != null)
		{
			if(pCurPeerageTypeUnitConfig.nID == pCurPeerageTypeUnitConfig.nNextID)
			{
				return true;
			}
			CPeerageTypeUnitConfig pNextPeerageTypeData = CConfig.PeerageType.GetPeerageUnitConfig(pCurPeerageTypeUnitConfig.nNextID); 
			if(pNextPeerageTypeData == null)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Returns the first upcoming privilege from the non-full list, or null when none is upcoming.
	/// </summary>
	public PrivilegeInfo GetActiveInPeeragePrivilegeInfo()
	{
		List<PrivilegeInfo> unLockedList = GetUnLockedPrivilege(false);
		if (unLockedList.Count > 0)
		{
			return unLockedList[0];
		}
		return null;
	}
	
	/// <summary>
	/// With an active privilege, adds the next two after it, but only when both exist. With none
	/// active, adds the first two entries if at least two exist. Example: for IDs 1, 2, 3, 4 with 2
	/// active, the result is 3 and 4. isShowFull also adds every higher privilege whose peerage
	/// type is within nTitle.
	/// </summary>
	public List<PrivilegeInfo>  GetUnLockedPrivilege(bool isShowFull)
	{
		List<PrivilegeInfo> allPrivilegeType = CConfig.PeerageType.GetAllPrivilegeType();
		Dictionary <int, PrivilegeInfo> lockPrivilegeType = new Dictionary <int, PrivilegeInfo>();
		for (int i = 0 ; i < allPrivilegeType.Count; ++i)
		{
			if (nPeeragePrivilageID > 0)
			{
				if(allPrivilegeType[i].nPrivilegeID == nPeeragePrivilageID)
				{
					if(i + 2 < allPrivilegeType.Count)
					{
						lockPrivilegeType.Add(allPrivilegeType[i + 1].nPrivilegeID, new PrivilegeInfo(allPrivilegeType[i + 1].nPrivilegeID, allPrivilegeType[i + 1].nPeerageTypeID));
						lockPrivilegeType.Add(allPrivilegeType[i + 2].nPrivilegeID, new PrivilegeInfo(allPrivilegeType[i + 2].nPrivilegeID, allPrivilegeType[i + 2].nPeerageTypeID));
						break;
					}
				}
			}
			else
			{
				if(i + 1 < allPrivilegeType.Count)
				{
					lockPrivilegeType.Add(allPrivilegeType[i].nPrivilegeID, new PrivilegeInfo(allPrivilegeType[i].nPrivilegeID,allPrivilegeType[i].nPeerageTypeID));
					lockPrivilegeType.Add(allPrivilegeType[i + 1].nPrivilegeID, new PrivilegeInfo(allPrivilegeType[i + 1].nPrivilegeID, allPrivilegeType[i + 1].nPeerageTypeID));
					break;
				}
			}
		}
		
		if(isShowFull)
		{
			for(int i = 0; i < allPrivilegeType.Count; ++i)
			{
				if (allPrivilegeType[i].nPeerageTypeID <= nTitle && allPrivilegeType[i].nPrivilegeID > nPeeragePrivilageID && !lockPrivilegeType.ContainsKey(allPrivilegeType[i].nPrivilegeID))
				{
					lockPrivilegeType.Add(allPrivilegeType[i].nPrivilegeID, new PrivilegeInfo(allPrivilegeType[i].nPrivilegeID, allPrivilegeType[i].nPeerageTypeID));
				}				
			}
		}
		
		List<PrivilegeInfo> allLockPrivilage = new List<PrivilegeInfo>();
		foreach(KeyValuePair<int, PrivilegeInfo> pair in lockPrivilegeType)
		{
			allLockPrivilage.Add(pair.Value);
		}
		
		return allLockPrivilage;
	}
	
	/// <summary>
	/// Needs the privilege function open. For each privilege, those at max level are skipped and
	/// active ones are judged by their next level's config. It returns true at the first one whose
	/// title requirement and upgrade condition are both met.
	/// </summary>
	public bool IsCanActivePrivilege()
    {
        if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_PLAYER_PRIVILEGE))
        {
            return false;
        }

		List<KeyValuePair<int,bool>> curList = GetPrivilageList();
		for(int i = 0 ; i < curList.Count; ++i)
		{
			CTitleRightExtentionUnitConfig pPrivilageParam = CConfig.TitleRight.GetConfigByID(curList[i].Key);
			if(pPrivilageParam != null)
			{
				int maxLevel = CConfig.TitleRight.GetMaxLevelByID( curList[ i ].Key );
				if ( pPrivilageParam.nLev >= maxLevel )
				{
					continue;
				}
				CTitleRightExtentionUnitConfig info = pPrivilageParam;
				if(curList[i].Value)
				{
					info = CConfig.TitleRight.GetNextConfigByID(curList[i].Key);
				}
				
				if(info != null)
				{
					bool isTitleReqIdEnough = info.nUpgradeTitleID <= CData.playerInfo.nTitle;
					bool isCostEnough = false;
					CPeerageUpgradeConditionUnitConfig pUpgradeConditionData = CConfig.PeerageUpgradeCondition.GetConfigByID(info.nUpgradeReqTypeID);
					if(pUpgradeConditionData != null)
					{
						isCostEnough = Utils.CheckCondition(pUpgradeConditionData.nType, pUpgradeConditionData.nAmount, pUpgradeConditionData.nCondition );
					}
					
					if(isTitleReqIdEnough && isCostEnough)
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Treats every privilege whose ID is at most the active ID as active, which relies on the
	/// config list's ID order.
	/// </summary>
	public List<PrivilegeInfo> GetActivePrivilege()
	{
		List<PrivilegeInfo> allActiveList = new List<PrivilegeInfo>();
		List<PrivilegeInfo> allPrivilegeType = CConfig.PeerageType.GetAllPrivilegeType();
		for(int i = 0 ; i < allPrivilegeType.Count; ++i)
		{
			if(allPrivilegeType[i].nPrivilegeID <= nPeeragePrivilageID)
			{				
				allActiveList.Add(new PrivilegeInfo(allPrivilegeType[i].nPrivilegeID , allPrivilegeType[i].nPeerageTypeID));
			}
		}
		return allActiveList;
	}
	
	////特权增益开始
	
	public int GetPrivilegeAddDrunkeryTime()
	{
		return GetPrivilegeAddTime(7);
	}
	
	public int GetPrivilegeAddArenaScore()
	{
		return GetPrivilegeAddTime(5);
	}
	
	public int GetPrivilegeAddExpeditionScore()
	{
		return GetPrivilegeAddTime(6);
	}
	
	public int GetPrivilegeAddExpItemScore()
	{
		return GetPrivilegeAddTime(8);
	}

	public int GetPrivilegeAddTradeItemMoney()
	{
		return GetPrivilegeAddTime(1);
	}
	
	public int GetPrivilegeAddOccupyCityMoney()
	{
		return GetPrivilegeAddTime(4);
	}
	
	/// <summary>
	/// Returns the bonus percent of the first active privilege of type 2 with the requested bonus
	/// type; 0 when none matches.
	/// </summary>
	private int GetPrivilegeAddTime(int nAdditionType)
	{
        int addTimes = 0;
        for (int i = 0; i < lstPrivilage.Count; ++i )
        {////"当前激活的专属特权ID"
            CTitleRightExtentionUnitConfig pActivateConfig = CConfig.TitleRight.GetConfigByID(lstPrivilage[i]);
            if (pActivateConfig != null)
            {
                if (pActivateConfig.nType == 2 && pActivateConfig.nAdditionType == nAdditionType)
                {
                    return pActivateConfig.nAdditionPercent;
                }
            }
        }

		return addTimes;
	}

	////获取玩家已经开启的功能种类
	public int GetActivePrivilegeTypeID( int nAdditionType )
    {
        // Same search as GetPrivilegeAddTime but returns the matching privilege ID instead of its
        // percent, or 0.
        for ( int i = 0; i < lstPrivilage.Count; ++i )
        {
            CTitleRightExtentionUnitConfig pActivateConfig = CConfig.TitleRight.GetConfigByID(lstPrivilage[i]);
            if ( pActivateConfig != null )
            {
                if ( pActivateConfig.nType == 2 && pActivateConfig.nAdditionType == nAdditionType )
                {
                    return lstPrivilage[ i ];
                }
            }
        }

        return 0;
	}	
	
	/// <summary>
	/// Returns 1 when the free draw timer has passed; otherwise 2 if a free item is configured and
	/// owned, else 0.
	/// </summary>
	public int GetLotteryGeneralStatus()
	{	
		int returnState = 0;
		if( CData.playerInfo.LotteryGeneralCheckOneFree() )
		{
			returnState = 1;
		}
		else if( CConfig.Config.nLotteryGeneralFreeItem != 0)
		{
			if( CData.item.GetAmountByTypeID(CConfig.Config.nLotteryGeneralFreeItem) > 0 )
			{
				returnState = 2;
			}
			else
			{
				returnState = 0;
			}
		}
		else
		{
			returnState = 0;
		}
		return returnState;
	}
	
//	1：一次免费次数
//	2：免费道具
//	3：vip免费次数
	public int GetLotteryEquipStatus( ref int nVipFreeLeftTime )
	{	
		// When the free timer has not passed, VIP free times from fun config 3102 are checked
		// against counter 77. Example: 3 allowed and 1 used gives state 3 and sets
		// nVipFreeLeftTime to 2. Once they are used up, or if that config is missing, the free
		// item decides between 2 and 0. nVipFreeLeftTime is written only in state 3.
		int returnState = 0;
		if ( CData.playerInfo.LotteryEquipCheckOneFree() )
		{
			returnState = 1;
		}
		else
		{
			CFunConfigUnitConfig funConfig = Utils.GetHeroVipFunConfigUnit(3102);
			int nCurUseEquipFreeTimes = CData.playerInfo.GetFunUserTime(77); // 装备免费请求次数
			if(funConfig != null)
			{
				if(nCurUseEquipFreeTimes >= funConfig.nFunTimes)
				{
					if( CConfig.Config.nLotteryEquipFreeItem != 0 )
					{
						if( CData.item.GetAmountByTypeID(CConfig.Config.nLotteryEquipFreeItem) > 0 )
						{
							returnState = 2;
						}
						else
						{
							returnState = 0;
						}
					}
					else
					{
						returnState = 0;
					}
				}
				else
				{
					nVipFreeLeftTime = funConfig.nFunTimes - nCurUseEquipFreeTimes;
					returnState = 3;
				}
			}
			else if( CConfig.Config.nLotteryEquipFreeItem != 0)
			{
				if( CData.item.GetAmountByTypeID(CConfig.Config.nLotteryEquipFreeItem) > 0 )
				{
					returnState = 2;
				}
				else
				{
					returnState = 0;
				}
			}
			else
			{
				returnState = 0;
			}
		}
		
		return returnState;
	}
	
	/// <summary>
	/// True when any opened function still has attempts left. The treasure duplicate counts its
	/// resets instead, and the arena counts as having attempts when it shows a red point.
	/// </summary>
	public bool IsHasGameActiveTimes()
	{
		List<int> funOpenIDs = new List<int>();
		funOpenIDs.Add(CFunOpenConfig.FUN_TYPE_ARENA);
		funOpenIDs.Add(CFunOpenConfig.FUN_TYPE_ROLE_BOSS);
		funOpenIDs.Add(CFunOpenConfig.FUN_TYPE_ROLE_SOUL_DUPLICATE);
		funOpenIDs.Add(CFunOpenConfig.FUN_TYPE_EXPEDITION);
		funOpenIDs.Add(CFunOpenConfig.FUN_TYPE_TREASURE_DUPLICATE);
		funOpenIDs.Add(CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE);
		funOpenIDs.Add(CFunOpenConfig.FUN_TYPE_FIGHT_BACKROOM);
		funOpenIDs.Add(CFunOpenConfig.FUN_TYPE_BGMZ);
		funOpenIDs.Add(CFunOpenConfig.FUN_TYPE_MAN_ZU);
		funOpenIDs.Add(CFunOpenConfig.FUN_TYPE_LEAGUE_BUDOKAI);
		for(int n = 0; n < funOpenIDs.Count; ++n)
		{
			if( CData.playerInfo.IsFunOpen(funOpenIDs[n]) )
			{
				CFunTimesData pData = CData.playerInfo.GetFunTimesByFunOpenID(funOpenIDs[n]);
				if(pData != null)
				{
					int lastTimes = 0;
					int lastSum = 0;
					if(pData.funOpenID == CFunOpenConfig.FUN_TYPE_TREASURE_DUPLICATE)
					{
						lastTimes = pData.lastResetTimes;
					}
					else if(pData.funOpenID == CFunOpenConfig.FUN_TYPE_MILITRAY_DUPLICATE)
					{
						lastTimes = pData.lastTimes;
					}
					else if(pData.funOpenID == CFunOpenConfig.FUN_TYPE_ROLE_BOSS)
					{
						lastTimes = pData.lastTimes;
					}
					else if(pData.funOpenID == CFunOpenConfig.FUN_TYPE_EXPEDITION)
					{
						lastTimes = pData.lastTimes;
					}
					else if(pData.funOpenID == CFunOpenConfig.FUN_TYPE_ARENA)
					{
						lastTimes = CData.arena.HasRedPoint ? 1 : 0;
					}
					else
					{
						lastTimes = pData.lastTimes;
					}
					
					if(lastTimes > 0)
					{
						return true;
					}
				}
			}
		}
		
		return false;
	}
	
	public void QueryPrivilageList()
	{
		Network.CMsgQueryTitleRightExtension msg = new Network.CMsgQueryTitleRightExtension();
		msg.Create();
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	public void UpgradePrivilage( int nPrivilageID )
	{
		Network.CMsgTitleRightExtensionOpt msg = new Network.CMsgTitleRightExtensionOpt();
		msg.Create( nPrivilageID );
		Network.NetworkMgr.singleton.SendMsg( msg );
	}
	
	/// <summary>
	/// Replaces the active privilege list and notifies listeners; a null packet changes nothing and
	/// sends no event.
	/// </summary>
	public void UpdatePrivilageList( Network.stQueryTitleRightExtension st )
	{
		if( st != null )
		{
			lstPrivilage.Clear();
			for(int i = 0 ; i < st.idList.Count; ++i)
			{
				lstPrivilage.Add(st.idList[i]);
			}
			
			EventDispatcher.GameWorld.DispatchEvent( "strPrivilageListSync" );
		}
	}

    /// <summary>
    /// Delegates to the title-right config, which pairs each privilege ID with a flag;
    /// IsCanActivePrivilege reads that flag as whether to look at the next level.
    /// </summary>
    public List<KeyValuePair<int, bool>> GetPrivilageList()
    {
        return CConfig.TitleRight.GetPrivilageList(lstPrivilage);
    }
	#endregion

	////军团副本变更相关
	public void SyncCorpActiveInfo()
	{
		CData.duplicate.QueryCorpBossStatus();
		CData.duplicate.QueryCorpBossInfo();
        CData.corps.QueryCorpResBossAppear();
        CData.corps.QueryCorpResBossLifeInfo();
	}
    
    #region 万花眼相关
    
    /// <summary>
    /// A single readonly instance is created with the singleton, and its contents are reset by
    /// Clear rather than the instance being replaced.
    /// </summary>
    public readonly WanHuaYanData   wanHuaYanData	= new WanHuaYanData();
    
    #endregion
}
