/*
 * Tracks a player's progress through the tutorial guide and drives it: a main step and sub-step
 * index, function-unlock guides and optional soft guides, all looked up in CConfig.NewbieGuide by
 * step and index. Init parses the progress string held for the player, CheckNewbieGuide normalizes
 * it once, and CheckAndShowNewbieGuideWidget asks the UI to show the current unit through
 * GameWorld events. Clicks, drags, scene-object taps, duplicate wins and custom events go to the
 * Check/NewbieGuide* methods, which call NextNewbieGuideStep to advance. Each change of progress
 * is written back with FormatNewbieGuideStr into one comma-separated string sent to the server,
 * while tutorial flag bits are synced through separate messages.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using Network;


/// <summary>
/// A scene component reached through singleton, whose instance fields are shared by the query,
/// trigger and advance methods. Init must run before an event guide starts, because
/// NewbieGuideRunEvent parents its object under the container Init creates.
/// </summary>
public class CNewbieGuideManager : MonoBehaviour
{
    /// <summary>
    /// Values are single bits combined into nNewGuideFlag. The Is* queries test a bit with &amp;,
    /// the *Local methods set one with |=, and the server sync methods replace the whole value.
    /// </summary>
    public enum NEW_GUIDE_FLAG
    {
        NEW_GUIDE_FLAG_NONE                 = 0,  //新手引导标志--没有
        NEW_GUIDE_FLAG_GENERALS_RECRUIT     = 1,  //新手引导标志--武将招募
        NEW_GUIDE_FLAG_LUCKY_DRAW_ITEM      = 4,  //保留
        NEW_GUIDE_FLAG_BIG_WORLD_DUPLICATE_PRIZE    = 8,  //新手引导标志--挑战BOSS战报引导
        NEW_GUIDE_FLAG_OVER_DUPLICATE       = 16,  //新手引导标志--副本胜利引导
        NEW_GUIDE_FLAG_COIN_DUPLICATE       = 32,  //新手引导标志--保留    
        NEW_GUIDE_FLAG_EXP_DUPLICATE        = 64, //保留
        NEW_GUIDE_FLAG_PROACTIVE_COMPLETE   = 128, //保留
        NEW_GUIDE_FLAG_CORPS_BATTLE         = 1024, //军团战副本
    }

    /// <summary>
    /// Set in Awake with no check, so it is null until then, and if two instances wake the later
    /// one wins.
    /// </summary>
    private static CNewbieGuideManager _singleton = null;
    public static CNewbieGuideManager singleton
    {
        get
        {
            return _singleton;
        }
    } 

    /// <summary>
    /// Finished marker. CheckNewbieGuide and ExitNewGuide write it together with
    /// MAX_NEWBIE_GUIDE_STEP_INDEX, and because it exceeds MAX_NEWBIE_GUIDE_STEP the step-advance
    /// logic skips it.
    /// </summary>
    private const int INVALID_NEWBIE_GUIDE_STEP         = 9999; 
    /// <summary>
    /// Steps at or above this are not advanced in CheckNewbieGuide, and FormatNewbieGuideStr writes
    /// any step above it as INVALID_NEWBIE_GUIDE_STEP.
    /// </summary>
    private const int MAX_NEWBIE_GUIDE_STEP             = 999;
    /// <summary>
    /// Exclusive bound of the sub-step scan in NextNewbieGuideStep. The same number 99 is written
    /// as a literal into mapNewbieFunOpen to mark an unlock guide as done, which
    /// IsNewbieGuideFunOpenDone tests with &gt;= 99.
    /// </summary>
    private const int MAX_NEWBIE_GUIDE_STEP_INDEX       = 99; 
    private const int MAX_NEWBIE_GUIDE_STEP_INDEX_FUNOPEN = 99;
    /// <summary>
    /// Placeholder inside configured widget paths. GetUIWidgetDynamicTarget replaces it with the
    /// name registered through RegisterUIWidgetDynamicTarget.
    /// </summary>
    private const string UIWIDGET_DYNAMIC_TARGET_NAME   = "{UIWidgetTarget}";
    /// <summary>
    /// Fun-open ID used by the equip-wipe unlock methods below. It is looked up in config like any
    /// other fun-open ID.
    /// </summary>
    public const int FUN_OPEN_ID_EQUIP_WIPE             = 999999;

	//新手教学进度解析，9999代表结束，格式       步骤;配表版本, 子步骤  
    string strNewbieGuide = string.Empty;
	
	//引导剧情状态
	bool bNewbieGuideDrama = false; 
    /// <summary>
    /// Set once CheckNewbieGuide has normalized progress. Later calls only re-pick the soft guide
    /// until Init, ClearNewbieGuideDone or ExitNewGuide clears it.
    /// </summary>
    bool bCheckNewbieGuideDone = false;

	//武将招募,选名字标志{0-默认没有;1-武将招募;3-选择名字;9-玩家基本信息}
	//补充： (nNewGuideFlag & 1)>0 判断是否招募过武将
	//[1-武将招募][4-道具招募][8-我是英雄][16-副本胜利][32-铜币副本][64-经验副本][128-觉悟激活][1024-军团战副本]
	int nNewGuideFlag = 0; 

    /// <summary>
    /// Current main step, the config table version the progress was saved against, and the current
    /// sub-step index. Step and index together address one CNewbieGuideUnitConfig.
    /// </summary>
    int nStep = 0;
    int nVersion = 0;
    int nStepIndex = 0;
    /// <summary>
    /// True only when CheckNewbieGuideStep found a config unit for a step within the configured
    /// maximum.
    /// </summary>
    bool bNewbieGuide = false;

    bool bEnterNewbieGuideDuplicate = false;

    /// <summary>
    /// Instance ID and RealTime of the last UI-panel click that advanced the guide, used to ignore
    /// a repeat on the same object within 0.3 seconds.
    /// </summary>
    int nStepUIClickGoIDLast = 0;
    float fTimeUIClickGoIDLast = 0.0f;

    /// <summary>
    /// Parent object for event guides, recreated by Init, and the single CNewbieGuideEvent
    /// currently running, if any.
    /// </summary>
    GameObject goEventContainer = null;
    CNewbieGuideEvent goEventModel = null;

    /// <summary>
    /// Maps a fun-open ID to the sub-step reached in its unlock guide; 99 or more means that guide
    /// is done. setNewbieSoft holds soft guide IDs that were triggered and not yet completed or
    /// cancelled.
    /// </summary>
    Dictionary<int, int> mapNewbieFunOpen = new Dictionary<int, int>();
    HashSet<int> setNewbieSoft = new HashSet<int>();

    /// <summary>
    /// Snapshot taken by SaveNewbieStepByDisconnect and restored once by
    /// RecoverNewbieStepByDisconnect.
    /// </summary>
    bool bDisconnect = false;
    int nStepDisconnect = 0;
    int nStepIndexDisconnect = 0;
    /// <summary>
    /// Soft guide ID currently chosen for display. 0 means none is chosen, so CheckNewbieGuideSoft
    /// may pick one.
    /// </summary>
    int nNewbieSoftID = 0;

    /// <summary>
    /// Runtime replacement for the placeholder in widget paths. Empty means paths are used
    /// unchanged.
    /// </summary>
    string strUIWidgetDynamicTarget = string.Empty;

    /// <summary>
    /// Set by NewbieGuideUIClick when a soft guide step gets a click on another widget, and
    /// consumed by NewbieGuideUIPostfixClick. nUIPanelWidgetOBJID is the instance ID that a cloned
    /// target widget must match.
    /// </summary>
    bool bSoftUIPanelRollback = false;
    int nUIPanelWidgetOBJID = 0;

	void Awake()
    {
        _singleton = this;

        // Both handlers are registered when the component wakes. A fun-open trigger event re-runs
        // CheckNewbieGuideFunOpen.
        EventDispatcher.GameWorld.Regist("loadConfigComplete", new MyEventHandler(OnLoadNewbieGuideConfigComplete));
        EventDispatcher.GameWorld.Regist("NewbieGuideFunOpenTrigger", new MyEventHandler(OnFunOpenTrigger));
	}

	void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("loadConfigComplete", new MyEventHandler(OnLoadNewbieGuideConfigComplete));
        EventDispatcher.GameWorld.UnRegist("NewbieGuideFunOpenTrigger", new MyEventHandler(OnFunOpenTrigger));
	}

    /// <summary>
    /// Resets progress, flag bits, unlock and soft guide state and the dynamic target. It leaves
    /// nVersion, bNewbieGuide, bCheckNewbieGuideDone, the disconnect snapshot and the event objects
    /// alone; Init resets some of those itself.
    /// </summary>
    public void Clear()
    {
		bNewbieGuideDrama = false;
        bEnterNewbieGuideDuplicate = false;
		nNewGuideFlag = 0;

        strNewbieGuide = string.Empty;
        nStep = 0;
        nStepIndex = 0;

        nUIPanelWidgetOBJID = 0;
        nNewbieSoftID = 0;

        mapNewbieFunOpen.Clear();
        setNewbieSoft.Clear();

        strUIWidgetDynamicTarget = string.Empty;

    }

    public int GetStep()
    {
        return nStep;
    }

    public int GetStepIndex()
    {
        return nStepIndex;
    }

	/// <summary>
	/// Rebuilds state from the saved progress string and flag bits. Parts are comma-separated:
	/// step;version, sub-step index, fun-open entries id:index separated by ';', and soft IDs
	/// separated by ';'. Example: "12;3,4,5:2;7:99,101;102" gives nStep 12, nVersion 3, nStepIndex
	/// 4, mapNewbieFunOpen {5:2, 7:99} and setNewbieSoft {101, 102}.
	/// </summary>
	public void Init(string strNewbieGuideCur, int nFlag)
    {
        // The old container is destroyed so only one event parent exists, and the reference to the
        // running event is dropped with it.
        if (null != goEventContainer)
        {
            GameObject.Destroy(goEventContainer);
        }

        goEventContainer = new GameObject();
        goEventContainer.name = "eventContainer";

        goEventContainer.transform.parent = gameObject.transform;

        goEventModel = null;
         
        Clear();

		bNewbieGuideDrama = false;
        bCheckNewbieGuideDone = false;
        bNewbieGuide = false;

		nNewGuideFlag = nFlag;
        strNewbieGuide = strNewbieGuideCur;
         
        // An empty string splits into one empty element, so every part is optional. A missing part
        // leaves the value Clear set.
        string[] str = strNewbieGuide.Split(',');
        try 
        {
            string strStep = string.Empty;
            if (str.Length > 0)
            {
                strStep = str[0];
            }

            if(!string.IsNullOrEmpty(strStep))
            {
                string[] strArray = strStep.Split(';'); 

                if(strArray.Length > 0)
                {
                    nStep = Convert.ToInt32(strArray[0]);
                } 

                if (strArray.Length > 1)
                {
                    nVersion = Convert.ToInt32(strArray[1]);
                } 
            }
        } 
		catch(Exception)
        {
            // A non-numeric step lands here and becomes 0, which the check below raises to 1. A
            // non-numeric version also lands here and zeroes a step that was already parsed.
            nStep = 0;
        }

        try
        {
            if (str.Length > 1)
            {
                nStepIndex = Convert.ToInt32(str[1]);
            }
        }
		catch(Exception)
        {
            nStepIndex = 0;
        }

        // A step of 0 or less (no progress, or unreadable progress) starts the player at step 1.
        if (nStep <= 0)
        {
            nStep = 1;
        }

        //功能解锁参数
        try
        {
            string strNewbieFunOpen = string.Empty;
            if (str.Length > 2)
            {
                strNewbieFunOpen = str[2];
            }

            if (!string.IsNullOrEmpty(strNewbieFunOpen))
            {
                string[] strArray = strNewbieFunOpen.Split(';');
                // A malformed entry throws out of the whole loop, so entries after it are dropped
                // and earlier ones stay in the map.
                foreach (string strInfo in strArray)
                {
                    if (string.IsNullOrEmpty(strInfo))
                    {
                        continue;
                    }

                    int nFunOpenID = 0;
                    // An entry without ":index" starts at sub-step 1. For duplicate IDs the first
                    // entry is kept.
                    int nFunOpenStepIndex = 1;

                    string[] strInfoArray = strInfo.Split(':');
                    if (strInfoArray.Length > 0)
                    {
                        nFunOpenID = Convert.ToInt32(strInfoArray[0]);

                    }

                    if (strInfoArray.Length > 1)
                    {
                        nFunOpenStepIndex = Convert.ToInt32(strInfoArray[1]);
                    }

                    if (!mapNewbieFunOpen.ContainsKey(nFunOpenID))
                    {
                        mapNewbieFunOpen.Add(nFunOpenID, nFunOpenStepIndex);
                    }
                }
            }
        }
        catch (Exception)
        {
        }

        //引导第三部分软引导功能参数
        try
        {
            string strNewbieSoft = string.Empty;
            if (str.Length > 3)
            {
                strNewbieSoft = str[3];
            }

            if (!string.IsNullOrEmpty(strNewbieSoft))
            {
                string[] strArray = strNewbieSoft.Split(';');
                // As with the fun-open part, one unreadable soft ID ends the loop and keeps only
                // the IDs before it.
                foreach (string strInfo in strArray)
                {
                    if (string.IsNullOrEmpty(strInfo))
                    {
                        continue;
                    }

                    int nNewbieSoftID = Convert.ToInt32(strInfo);
                    if (!setNewbieSoft.Contains(nNewbieSoftID))
                    {
                        setNewbieSoft.Add(nNewbieSoftID);
                    }
                }
            }
        }
        catch (Exception)
        {
        }        
    }

    public bool IsInNewbieGuideDrama()
    {
        return bNewbieGuideDrama;
    }

    /// <summary>
    /// Hides all UI while the drama runs. During it CheckNewbieGuide returns at once, and
    /// IsInNewbieGuide and NewbieGuideUIClick return false.
    /// </summary>
    public void StartNewbieGuideDrama()
    {
        bNewbieGuideDrama = true;
        CUIManager.singleton.HideAllUI();
    }

    /// <summary>
    /// The drama flag is cleared before CSceneManager switches scene, so anything run during the
    /// switch already sees the drama as over.
    /// </summary>
    public void NewbieGuideDramaFinish()
    {
        bNewbieGuideDrama = false;
        CSceneManager.singleton.SwitchSceneByNewbieGuideDramaDone();
    }


    #region 基本引导数据同步
    public bool IsNewbieGuide()
    {
        return bNewbieGuide;
    }

    /// <summary>
    /// Builds the progress string in the layout Init parses, using the config table's current
    /// version rather than nVersion. Example: step 12, index 4, map {5:2}, set {101} and table
    /// version 3 give "12;3,4,5:2;,101;". Any step above 999 is written as 9999 with index 99,
    /// whatever index was passed.
    /// </summary>
    private string FormatNewbieGuideStr(int nStepCur, int nStepIndexCur)
    {
        //处理最大值
        if (nStepCur > MAX_NEWBIE_GUIDE_STEP)
        {
            nStepCur = INVALID_NEWBIE_GUIDE_STEP;
            nStepIndexCur = MAX_NEWBIE_GUIDE_STEP_INDEX;
        }

        //格式化基本引导数据
        string strNewbieStep = string.Format("{0:d};{1:d},{2:d},",
            nStepCur, CConfig.NewbieGuide.GetVersion(), nStepIndexCur);

        //格式化功能解锁数据
        if (mapNewbieFunOpen.Count > 0)
        {
            foreach (KeyValuePair<int, int> item in mapNewbieFunOpen)
            {
                strNewbieStep += string.Format("{0:d}:{1:d};", item.Key, item.Value);
            }
        }
        // This comma is appended in every case, so the soft part always has its own slot even when
        // the map is empty.
        strNewbieStep += ",";

        //格式化引导第三部分软引导数据
        if (setNewbieSoft.Count > 0)
        {
            foreach (int nNewbieSoftID in setNewbieSoft)
            {
                strNewbieStep += string.Format("{0:d};", nNewbieSoftID);
            }
        }

        return strNewbieStep;
    }

    /// <summary>
    /// Sends the current fields. The overload below sends the given values without changing the
    /// fields.
    /// </summary>
    private void SyncNewbieGuideToServer()
    {
        string strNewbieStep = FormatNewbieGuideStr(nStep, nStepIndex);

        //同步数据到服务器
        SendNewbieGuideToServer(strNewbieStep);
    }

    private void SyncNewbieGuideToServer(int nStepCur, int nStepIndexCur)
    {
        string strNewbieStep = FormatNewbieGuideStr(nStepCur, nStepIndexCur);

        //同步数据到服务器
        SendNewbieGuideToServer(strNewbieStep);
    }

    /// <summary>
    /// Only sends the message. The stored strNewbieGuide changes only when
    /// SyncNewbieGuideToServerSuccess is called.
    /// </summary>
    private void SendNewbieGuideToServer(string strNewbieGuideCur)
    {
        CMsgNewGuideProcessOpt cMsgNewGuideProcessOpt = new CMsgNewGuideProcessOpt();
        cMsgNewGuideProcessOpt.Create(strNewbieGuideCur);
        NetworkMgr.singleton.SendMsg(cMsgNewGuideProcessOpt);
    }

    /// <summary>
    /// Stores the acknowledged string only; it is not parsed back into nStep, the map or the set.
    /// </summary>
    public void SyncNewbieGuideToServerSuccess(string strNewbieGuideCur)
    {
        strNewbieGuide = strNewbieGuideCur;
    }
    #endregion


    #region 新手教学标志同步
    //[1-武将招募][4-道具招募][8-我是英雄][16-副本胜利][32-铜币副本][64-经验副本][128-觉悟激活][1024-军团战副本]
    public void QueryNewbieGuideFlag()
    {
        // Only sends the query. nNewGuideFlag changes when SyncNewbieGuideFlag is called.
        CMsgNewGuideOpt cMsgNewGuideOpt = new CMsgNewGuideOpt();
        cMsgNewGuideOpt.Create((byte)CMsgNewGuideOpt.OP_TYPE.OP_TYPE_NEWGUIDE_QUERY_FLAG);
        NetworkMgr.singleton.SendMsg(cMsgNewGuideOpt);
    }

	/// <summary>
	/// Replaces every flag bit with the given value, then notifies listeners through
	/// syncNewbieGuideFlag.
	/// </summary>
	public void SyncNewbieGuideFlag(int nFlag)
    {
		nNewGuideFlag = nFlag;
        EventDispatcher.GameWorld.DispatchEvent("syncNewbieGuideFlag");
    }

    /// <summary>
    /// The message receives role type before face, the reverse of this method's parameter order.
    /// </summary>
    public void AckNewbieGuideChooseName(int nFace, int nRoleTypeID, string strName)
    {
        CMsgNewGuideOpt cMsgNewGuideOpt = new CMsgNewGuideOpt();
        cMsgNewGuideOpt.Create((byte)CMsgNewGuideOpt.OP_TYPE.OP_TYPE_NEWGUIDE_CHOOSE_NAME, nRoleTypeID, nFace, strName); //头像参数
        NetworkMgr.singleton.SendMsg(cMsgNewGuideOpt);
    }

    public void AckNewbieGuideDuplicate()
    {
        CMsgNewGuideOpt cMsgNewGuideOpt = new CMsgNewGuideOpt();
        cMsgNewGuideOpt.Create((byte)CMsgNewGuideOpt.OP_TYPE.OP_TYPE_NEWGUIDE_OVER_COPYSCENE);
        NetworkMgr.singleton.SendMsg(cMsgNewGuideOpt);
    }

    /// <summary>
    /// Applies the name-choice result: flag bits, face and name go into CData.playerInfo, the face
    /// value is passed to the SDK's SyncSex along with a role-creation submit, and three events let
    /// listeners refresh.
    /// </summary>
    public void SyncNewbieGuideChooseName(int nFlag, int nFace, string strName)
    {
		nNewGuideFlag = nFlag;

        CData.playerInfo.nFace = nFace;
		CData.playerInfo.strPlayerName = strName;

        CSDKInterface.singleton.SyncSex(CData.playerInfo.nFace);
        CSDKInterface.singleton.SynSubmitData((int)CSDKInterface.SubmitSdkDate.ECREATE_ROLE);
        CData.playerInfo.SyncDeviceID();

        EventDispatcher.GameWorld.DispatchEvent("syncNewbieGuideGeneralsRecruitFlag");
        EventDispatcher.GameWorld.DispatchEvent("syncNewbieGuideChooseNameFlag");        
        EventDispatcher.GameWorld.DispatchEvent("syncPlayerInfoSync");
    }

	/// <summary>
	/// Sets the duplicate-win bit locally without a server round trip. SyncOverDuplicateFlag later
	/// replaces all bits.
	/// </summary>
	public void SyncOverDuplicateFlagLocal()
    {
        nNewGuideFlag |= (int)NEW_GUIDE_FLAG.NEW_GUIDE_FLAG_OVER_DUPLICATE;
    }

	public void SyncOverDuplicateFlag(int nFlag)
    {
		nNewGuideFlag = nFlag; 
        EventDispatcher.GameWorld.DispatchEvent("syncNewbieGuideOverDuplicateFlag");
    }

    public bool IsInNewbieGuideDuplicateFight()
    {
        return CData.fight.GetDuplicateID() == CConfig.Config.GetNewbieGuideDuplicateID();
    }

    /// <summary>
    /// True only when no flag bit at all is set.
    /// </summary>
    public bool IsNewbieGuidePure()
    {
        return (nNewGuideFlag == (int)NEW_GUIDE_FLAG.NEW_GUIDE_FLAG_NONE);
    }

    public bool IsNewbieGuideGeneralsRecruit()
    {
        return ((nNewGuideFlag & (int)NEW_GUIDE_FLAG.NEW_GUIDE_FLAG_GENERALS_RECRUIT) > 0);
    }

    public bool IsNewbieGuideChooseName()
    {
        return ((nNewGuideFlag & (int)NEW_GUIDE_FLAG.NEW_GUIDE_FLAG_GENERALS_RECRUIT) > 0);
    }

    public bool IsNewbieGuideDuplicate()
    {
        return ((nNewGuideFlag & (int)NEW_GUIDE_FLAG.NEW_GUIDE_FLAG_OVER_DUPLICATE) > 0);
    }

    public bool IsNewbieGuideGuildWar()
    {
        return ((nNewGuideFlag & (int)NEW_GUIDE_FLAG.NEW_GUIDE_FLAG_CORPS_BATTLE) > 0);
    }

    public void SyncGuideGuildWarFlagLocal()
    {
        nNewGuideFlag |= (int)NEW_GUIDE_FLAG.NEW_GUIDE_FLAG_CORPS_BATTLE;
    }

    public void EnterNewbieGuideDuplicate()
    {
        bEnterNewbieGuideDuplicate = true;
    }

    public bool IsEnterNewbieGuideDuplicate()
    {
        return bEnterNewbieGuideDuplicate;
    }

    /// <summary>
    /// Returns the config unit at the current step and index, or null when none exists there. Most
    /// checks treat null as no guide.
    /// </summary>
    public CNewbieGuideUnitConfig GetCurNewbieGuideStep()
    {
        int nStepCur = GetStep();
        int nStepIndexCur = GetStepIndex();
        return CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStepCur, nStepIndexCur);
    }

    /// <summary>
    /// Returns the previous sub-step's unit, or the current one at index 1 or below. Example: step
    /// 5 index 3 returns unit 5-2, and step 5 index 1 returns 5-1.
    /// </summary>
    public CNewbieGuideUnitConfig GetLastNewbieGuideStep()
    {
        int nStepCur = GetStep();
        int nStepIndexCur = GetStepIndex();
        if(nStepIndexCur <= 1)
        {
            return CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStepCur, nStepIndexCur);        
        }
        return CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStepCur, nStepIndexCur-1);
    }
    #endregion


    #region 新手引导状态检查
    /// <summary>
    /// Re-arms CheckNewbieGuide so its next call normalizes progress again.
    /// </summary>
    public void ClearNewbieGuideDone()
    {
        bCheckNewbieGuideDone = false;
    }
    /// <summary>
    /// 外部入口：检查新手引导状态及同步
    /// </summary>
    public void CheckNewbieGuide()
    {
        //剧情检查
        if (bNewbieGuideDrama)
        {
            return;
        }

        // After the first full pass only the soft guide choice is refreshed. The normalization
        // below runs once per Init, ClearNewbieGuideDone or ExitNewGuide.
        if (bCheckNewbieGuideDone)
        {
            CheckNewbieGuideSoft();
            return;
        }

        //配表版本有变化，数据重置
        if (nVersion != 0 && CConfig.NewbieGuide.GetVersion() != 0 
            && nVersion != CConfig.NewbieGuide.GetVersion())
        {
            // Progress saved against a different config table version is dropped: the step becomes
            // the finished marker and the server is told. A version of 0 on either side skips
            // this.
            nStep = INVALID_NEWBIE_GUIDE_STEP;
            nStepIndex = MAX_NEWBIE_GUIDE_STEP_INDEX;
            
            SyncNewbieGuideToServer();
        }

        //玩家等级超过限制，数据重置
        if (nStep != INVALID_NEWBIE_GUIDE_STEP)
        {
            // A level limit of 0 disables this check; otherwise a player at or above the limit has
            // the tutorial marked finished. Progress that is already finished skips the check and
            // its extra sync.
            int nLevLimit = CConfig.Config.GetNewbieGuideLevLimit();
            if (nLevLimit != 0 && CData.playerInfo.nLev >= nLevLimit)
            {
                nStep = INVALID_NEWBIE_GUIDE_STEP;
                nStepIndex = MAX_NEWBIE_GUIDE_STEP_INDEX;

                SyncNewbieGuideToServer();
            }
        }
          
        //引导检查，步骤正常继续子步骤时
        if (nStep < MAX_NEWBIE_GUIDE_STEP)
        {
            // The saved index is the last completed sub-step, because NextNewbieGuideStep syncs
            // before it increments. If any sub-step from 1 to that index is a key step, or no
            // sub-step follows it, the player moves to the next step at sub-step 1; otherwise the
            // same step restarts at 1. Example: at step 3 index 2, with 3-1 and 3-2 not key and
            // 3-3 present, play resumes at 3-1.
            bool bFindTypeOfKeyStep = false;
            for (int i = 1; i <= nStepIndex; ++i)
            {
                CNewbieGuideUnitConfig nugKey = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStep, i);
                if (null == nugKey)
                {
                    continue;
                }

                if (0 != nugKey.nKeyStep)
                {
                    bFindTypeOfKeyStep = true;
                    break;
                }
            }

            bool bFindNextStep = false;
            CNewbieGuideUnitConfig nugNext = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStep, nStepIndex + 1);
            if (null == nugNext)
            {
                bFindNextStep = true;
            }

            if(bFindTypeOfKeyStep || bFindNextStep)
            {
                nStep++;
                nStepIndex = 1;
            }
            else
            {
                nStepIndex = 1;
            }
        }

        bCheckNewbieGuideDone = true;
              
        // Reports the resumed position to the SDK as "step-index", for example "4-1", but only
        // when a config unit exists there.
        if (nStep < MAX_NEWBIE_GUIDE_STEP)
        {
            CNewbieGuideUnitConfig nugCheck = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStep, nStepIndex);
            if(null != nugCheck)
            {
                CSDKInterface.singleton.SyncNewTaskBegin(string.Format("{0:d}-{1:d}", nStep, nStepIndex));
            }
        }

        CheckNewbieGuideStep();
        CheckNewbieGuideSoft();

        // Outside a main-step guide, listeners are told to remove any guide widget still shown.
        if (!bNewbieGuide)
        {
            EventDispatcher.GameWorld.DispatchEvent("strNewbieGuideClearWidget");
        }        
    }

    //步检查
    private void CheckNewbieGuideStep()
    {
        // The flag is reset first, so each early return leaves the guide inactive: no steps are
        // configured, the step is past the maximum (including 9999), or no unit exists at the
        // current position.
        bNewbieGuide = false;

        int nMaxNewbieGuideStep = CConfig.NewbieGuide.GetMaxNewbieGuideStep();
        if (nMaxNewbieGuideStep <= 0)
        {
            return;
        }

        if (nStep > nMaxNewbieGuideStep)
        {
            return;
        }

        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null == nug)
        {
            return;
        } 
	
		bNewbieGuide = true;
    }

    //保存掉线阶段参数
    public void SaveNewbieStepByDisconnect()
    {
        // Only forced main-step units are stored; fun-open and soft units are skipped. If the
        // current unit does not qualify, the previous snapshot stays.
        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null != nug
            && 0 == nug.nFunOpen && 0 == nug.nSoft)
        {
            nStepDisconnect = nStep;
            nStepIndexDisconnect = nStepIndex;
            bDisconnect = true;
        } 
    }

    public int GetStepDisconnect()
    {
        return nStepDisconnect;
    }

    //掉线阶段参数还原
    public void RecoverNewbieStepByDisconnect()
    {
        // Restores the snapshot only once. The stored values are zeroed either way, so
        // GetStepDisconnect returns 0 afterwards.
        if (bDisconnect)
        {
            bDisconnect = false;
            nStep = nStepDisconnect;
            nStepIndex = nStepIndexDisconnect;
        }

        nStepDisconnect = 0;
        nStepIndexDisconnect = 0;  
    }
    #endregion


    #region 新手引导软引导触发
    /// <summary>
    /// Adds every soft guide configured for this fun-open ID, picks a highlighted one if none is
    /// chosen, and syncs; the sync runs even when all IDs were already present. The level and
    /// duplicate triggers below follow the same path.
    /// </summary>
    public void NewbieGuideSoftTriggerByFunOpen(int nFunOpenID)
    {
        List<int> lstSoft = CConfig.NewbieGuide.GetSoftIDByTrigger((int)CNewbieGuideUnitConfig.SOFT_TRIGGER_TYPE.SOFT_TRIGGER_FUNOPEN, nFunOpenID);
        if (null == lstSoft || lstSoft.Count <= 0)
        {
            return;
        }

        foreach (int nSoftID in lstSoft)
        { 
            if (!setNewbieSoft.Contains(nSoftID))
            {
                setNewbieSoft.Add(nSoftID);
            }
        }

        CheckNewbieGuideSoft();
        SyncNewbieGuideToServer();
    }

    /// <summary>
    /// Passes both the new and the previous level to the config lookup, which decides which soft
    /// guides match.
    /// </summary>
    public void NewbieGuideSoftTriggerByLev(int nLev, int nLevLast)
    {
        List<int> lstSoft = CConfig.NewbieGuide.GetSoftIDByTrigger((int)CNewbieGuideUnitConfig.SOFT_TRIGGER_TYPE.SOFT_TRIGGER_LEV, nLev, nLevLast);
        if (null == lstSoft || lstSoft.Count <= 0)
        {
            return;
        }

        foreach (int nSoftID in lstSoft)
        {
            if (!setNewbieSoft.Contains(nSoftID))
            {
                setNewbieSoft.Add(nSoftID);
            }
        }

        CheckNewbieGuideSoft();
        SyncNewbieGuideToServer();
    }

    public void NewbieGuideSoftTriggerByDuplicate(int nDuplicateID)
    {
        List<int> lstSoft = CConfig.NewbieGuide.GetSoftIDByTrigger((int)CNewbieGuideUnitConfig.SOFT_TRIGGER_TYPE.SOFT_TRIGGER_DUPLICATE, nDuplicateID);
        if (null == lstSoft || lstSoft.Count <= 0)
        {
            return;
        }

        foreach (int nSoftID in lstSoft)
        {
            if (!setNewbieSoft.Contains(nSoftID))
            {
                setNewbieSoft.Add(nSoftID);
            }
        }

        CheckNewbieGuideSoft();
        SyncNewbieGuideToServer();
    }

    /// <summary>
    /// Chooses the smallest pending soft ID, but only when none is chosen yet. The choice stays
    /// until a completion or cancellation sets nNewbieSoftID back to 0. Example: set {120, 105,
    /// 130} with nothing chosen picks 105.
    /// </summary>
    private void CheckNewbieGuideSoft()
    {
        if (setNewbieSoft.Count <= 0)
        {
            return;
        }

        if (nNewbieSoftID != 0)
        {
            return;
        }

        int nMinSoftID = 0;
        foreach (int nSoftID in setNewbieSoft)
        {
            if (0 == nMinSoftID
                || nSoftID < nMinSoftID)
            {
                nMinSoftID = nSoftID;
            }
        }

        nNewbieSoftID = nMinSoftID;
    }

    /// <summary>
    /// Drops the one soft ID that a finished soft guide names as cancelled. The loop breaks right
    /// after Remove, so the set is not enumerated after it changes.
    /// </summary>
    private void CheckNewbieGuideSoftCancelBySoft(int nCancelSoftID)
    {
        if (0 == nCancelSoftID)
        {
            return;
        }

        if (setNewbieSoft.Count <= 0)
        {
            return;
        }

        foreach (int nSoftID in setNewbieSoft) 
        {
            if (nSoftID == nCancelSoftID)
            { 
                setNewbieSoft.Remove(nCancelSoftID);
                break;
            }
        } 
    }

    /// <summary>
    /// Cancels each pending soft guide whose first unit has the duplicate cancel type and a cancel
    /// value at or below the cleared duplicate ID. Example: cancel value 1005 with duplicate 1010
    /// is removed, while 1020 would keep it. Matches are collected first because a HashSet cannot
    /// change while it is being enumerated.
    /// </summary>
    public void CheckNewbieGuideSoftCancelByDuplicate(int nDuplicateID)
    {
        if (0 == nDuplicateID)
        {
            return;
        }

        if (setNewbieSoft.Count <= 0)
        {
            return;
        }

        List<int> lstSoft = null;
        foreach (int nSoftID in setNewbieSoft)
        {
			// This local nStep is the soft guide's own step; the field nStep is not changed here.
			int nStep = CConfig.NewbieGuide.GetStepBySoft(nSoftID);
			if (0 == nStep)
			{
				continue;

			}

            CNewbieGuideUnitConfig nug = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStep, 1);
            if (null == nug)
            {
                continue;
            }

            if (nug.nSoftCancelType == (int)CNewbieGuideUnitConfig.SOFT_CANCEL_TYPE.SOFT_CANCEL_DUPLICATE
                && nug.nSoftCancelData <= nDuplicateID)
            {
                if (null == lstSoft)
                {
                    lstSoft = new List<int>();
                }

                lstSoft.Add(nSoftID);
            }
        }

        // A removed guide that was highlighted clears nNewbieSoftID, but no replacement is picked
        // here. The server is synced only when something was removed.
        if (null != lstSoft)
        {
            foreach (int nSoftID in lstSoft)
            {
                if (nNewbieSoftID == nSoftID)
                {
                    nNewbieSoftID = 0;
                }

                setNewbieSoft.Remove(nSoftID);
            }

            SyncNewbieGuideToServer();
        }
    }

    /// <summary>
    /// Same as the duplicate cancel above, for the essence-duplicate cancel type.
    /// </summary>
    public void CheckNewbieGuideSoftCancelByEssenseDuplicate(int nDuplicateID)
    {
        if (0 == nDuplicateID)
        {
            return;
        }

        if (setNewbieSoft.Count <= 0)
        {
            return;
        }

        List<int> lstSoft = null;
        foreach (int nSoftID in setNewbieSoft)
        {
			int nStep = CConfig.NewbieGuide.GetStepBySoft(nSoftID);
			if(0 == nStep)
			{
				continue;
			}

            CNewbieGuideUnitConfig nug = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStep, 1);
            if (null == nug)
            {
                continue;
            }

            if (nug.nSoftCancelType == (int)CNewbieGuideUnitConfig.SOFT_CANCEL_TYPE.SOFT_CANCEL_ESSENSE_DUPLICATE
                && nug.nSoftCancelData <= nDuplicateID)
            {
                if (null == lstSoft)
                {
                    lstSoft = new List<int>();
                }

                lstSoft.Add(nSoftID);
            }
        }

        if (null != lstSoft)
        {
            foreach (int nSoftID in lstSoft)
            {
                if (nNewbieSoftID == nSoftID)
                {
                    nNewbieSoftID = 0;
                }

                setNewbieSoft.Remove(nSoftID);
            }

            SyncNewbieGuideToServer();
        }
    }
    #endregion


    #region 新手引导触发立即状态更新
    //步骤检查继续
	private void NextNewbieGuideStep()
	{
        // Advances from the unit just completed, and that unit decides the path. A fun-open unit
        // records its progress in mapNewbieFunOpen and fires soft triggers. A soft unit ends its
        // soft guide when no sub-step follows. A forced unit moves on to the next main step when
        // its sub-steps run out. The next unit's type then decides what UI work runs and whether
        // the widget is shown now.
        bool bFunOpenStep = false;
        bool bSoftStep = false;
        
        //结束步骤属性判断
		CNewbieGuideUnitConfig nugprev = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStep, nStepIndex);
        if(null != nugprev && nugprev.nFunOpen > 0)
        {
            bFunOpenStep = true;
        } else if (null != nugprev && nugprev.nSoft > 0) {
            bSoftStep = true;
        }

		// Only forced units are reported to the SDK as completed tasks.
		if (null != nugprev && nugprev.nFunOpen == 0 && nugprev.nSoft == 0)
        {
            CSDKInterface.singleton.SyncNewTaskComplete(string.Format("{0:d}-{1:d}", nStep, nStepIndex));
        }

        //同步引导数据
        SyncNewbieGuideToServer();

        //步骤移动
		nStepIndex++;

        //新步骤
        CNewbieGuideUnitConfig nug = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStep, nStepIndex);
        // The sync just before the increment stores the finished sub-step, which CheckNewbieGuide
        // later treats as completed. When no sub-step follows, the dynamic widget name is dropped.
        if(null == nug)
        {
            ClearUIWidgetDynamicTarget();
        }

        // A forced step continues with the next main step, at the first sub-step from 1 to 98
        // whose nPreStep is 0. If none matches, the loop ends with i at 99 and nStepIndex becomes
        // 99. Example: step 4 ends, 5-1 has nPreStep 2 and 5-2 has 0, so progress becomes 5-2.
        if (null == nug && !bFunOpenStep && !bSoftStep)
        {	
		    nStep++;
            int i;            
            for(i = 1; i < MAX_NEWBIE_GUIDE_STEP_INDEX; ++i)
            {
                nug = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStep, i);
                if(null == nug)
                {
                    continue;
                }

                if (nug.nPreStep == 0)
                {
                    break;
                }
            }
		    nStepIndex = i;
        }

        //功能解锁子引导判断
        if (bFunOpenStep && null != nugprev)
        {
            // The value stored for this fun-open ID is the sub-step reached. It becomes 99 (done)
            // once a key step is found among the finished unit's step indices 1 to its nStepIndex,
            // or when no sub-step follows.
            if(null != nug)
            {
                //查找此功能下的是否是高亮引导
                bool bStepIndexFunOpenFoundType = false;
                for (int i = 1; i <= nugprev.nStepIndex; ++i)
                {
                    CNewbieGuideUnitConfig nugKey = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nugprev.nStep, i);
                    if (null == nugKey)
                    {
                        continue;
                    }

                    if (0 != nugKey.nKeyStep)
                    {
                        bStepIndexFunOpenFoundType = true;
                        break;
                    }
                }

                //非高亮引导情况设置“可见子步骤”
                if (bStepIndexFunOpenFoundType)
                {
                    if (!mapNewbieFunOpen.ContainsKey(nugprev.nFunOpen))
                    {
                        mapNewbieFunOpen.Add(nugprev.nFunOpen, 99);
                    }
                    else
                    {
                        mapNewbieFunOpen[nugprev.nFunOpen] = 99;
                    }
                }
                else
                {
                    if (!mapNewbieFunOpen.ContainsKey(nugprev.nFunOpen))
                    {
                        mapNewbieFunOpen.Add(nugprev.nFunOpen, nug.nStepIndex);
                    }
                    else
                    {
                        mapNewbieFunOpen[nugprev.nFunOpen] = nug.nStepIndex;
                    }
                }
            }
            else //不存在子步骤
            {
                if (!mapNewbieFunOpen.ContainsKey(nugprev.nFunOpen))
                {
                    mapNewbieFunOpen.Add(nugprev.nFunOpen, 99);
                }
                else
                {
                    mapNewbieFunOpen[nugprev.nFunOpen] = 99;
                }
            }

            //同步数据到服务器
            SyncNewbieGuideToServer();

            //执行触发同步
            NewbieGuideSoftTriggerByFunOpen(nugprev.nFunOpen);
        }

        // Calls the SDK guide sync only for a forced unit that leaves nug null, even after the
        // next-step search above.
        if(null != nugprev && 
            nugprev.nSoft == 0 && nugprev.nFunOpen == 0 && null == nug)
        {
            CSDKInterface.singleton.SyncGuide();
        }

        //软引导检查，消除正在高亮的
        if ((null == nug) && bSoftStep && null != nugprev)
        {
            // The chosen ID is cleared before CheckNewbieGuideSoft runs, so a new highlight can be
            // picked from the IDs that remain.
            nNewbieSoftID = 0;
            if (setNewbieSoft.Contains(nugprev.nSoft))
            {
                setNewbieSoft.Remove(nugprev.nSoft);
            } 

            //软引导检查，消除其他已经不可能触发的
            if ((int)CNewbieGuideUnitConfig.SOFT_CANCEL_TYPE.SOFT_CANCEL_SOFT_ID == nugprev.nSoftCancelType)
            {
                CheckNewbieGuideSoftCancelBySoft(nugprev.nSoftCancelData);
            }

            //软引导检查，查询下一个高亮的
            CheckNewbieGuideSoft();

            //同步数据到服务器
            SyncNewbieGuideToServer();
        }

		//通知UI相关
        EventDispatcher.GameWorld.DispatchEvent("strNewbieGuidenNextWidget");
        // Cleared for delayed units, so this method does not show the widget for them.
        bool bCheckWidgetShow = true;

		if (null != nug)
        {
            switch (nug.nNewbieType)
            {
                case (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_UI_PANEL:
                    //同一面板下的UIPanel，不隐藏，做UIPanel更新
                    if (null != nugprev)
                    { 
                        // A delayed UI-panel unit is held back when it stays on the same panel as
                        // the finished unit or its panel is already visible. Otherwise it is shown
                        // right away.
                        if ((int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_UI_PANEL == nugprev.nNewbieType && nugprev.nData1 == nug.nData1)
                        {
                            if (nug.nDelayShow != 0)
                            {
                                bCheckWidgetShow = false;
                            }
                        } else if (CUIManager.singleton.IsUIPanelVisiableByID(nug.nData1) && nug.nDelayShow != 0) {
                            bCheckWidgetShow = false;
                        }
                    }
                    break;
                case (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_SCENE_OBJ:
                    EventDispatcher.GameWorld.DispatchEvent("strNewbieGuidePreShowWidget");
                    break;
                case (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_ACTIVE:
                    if (nug.nDelayShow != 0)
                    {
                        bCheckWidgetShow = false;
                    }
                    break;
                case (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_EVENT:
                    NewbieGuideRunEvent(nug.strWidgetName);
                    break;
                case (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_DIRECT:
                    // A direct unit resets the UI. In the world scene, normal and top UI are
                    // destroyed and the main HUD panel is shown again; in a fight scene the
                    // recoverable panels are cleared.
                    if (CSceneManager.singleton.IsInWorldScene())
                    {
                        CUIManager.singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL);
                        CUIManager.singleton.DestroyUIByType(UI_TYPE.UI_TYPE_TOP);
                        CUIManager.singleton.HideUIByType(UI_TYPE.UI_TYPE_BACKGROUND);
                        CUIManager.singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, CUIIDDefine.UI_MAIN_HUD_MAIN_PANEL_ID);
                        EventDispatcher.GameWorld.DispatchEvent("strShowMainHUDMainPanel");
                    }
                    if (CSceneManager.singleton.IsInFightScene())
                    {                        
                        CUIManager.singleton.ClearRecoverScenePanelByType(UI_TYPE.UI_TYPE_NORMAL);
                        CUIManager.singleton.ResetHudRecoverScenePanel();
                    }
                    break;
            }

            if (null != nug && 0 == nug.nFunOpen && 0 == nug.nSoft)
            {
                CSDKInterface.singleton.SyncNewTaskBegin(string.Format("{0:d}-{1:d}", nug.nStep, nug.nStepIndex));
            }
        } 

        //步检查
        CheckNewbieGuideStep();     
		
        if(bCheckWidgetShow)
        {
            CheckAndShowNewbieGuideWidget();
        }

        //功能解除，做Fun开放的额外处理
        if (null == nug && bFunOpenStep)
        {
            // Once a fun-open guide has no further sub-step, CUIManager re-checks its function
            // tips.
            CUIManager.singleton.CheckFunTip();
        }
	}

    /// <summary>
    /// Handles a tap on a scene object. It returns true outside a guide, for soft units, without a
    /// current unit, and for unit types other than the ones named here. UI-panel and active units
    /// return false. A scene-object unit raycasts up to 100 units from the configured camera at the
    /// mouse position and advances only when the hit collider is on the configured object; any
    /// other tap returns false.
    /// </summary>
    public bool CheckNewbieGuideSceneOBJClick()
    {
        if (!IsInNewbieGuide())
        {
            return true;
        }

        CNewbieGuideUnitConfig nugnext = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStep, nStepIndex);
        if (null != nugnext)
        {
            if (0 != nugnext.nSoft)
            {
                return true;
            }

            if (nugnext.nNewbieType == (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_UI_PANEL ||
                nugnext.nNewbieType == (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_ACTIVE)
            {
                return false;
            }
        }

        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null == nug)
        {
            return true;
        }

        //软引导，什么都可以
        if (nug.nSoft != 0)
        {
            return true;
        }

        //典型引导
        if (nug.nNewbieType == (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_SCENE_OBJ)
        {
            GameObject goUIParent = GameObject.Find(nug.strWidgetName);
            GameObject goUICamera = GameObject.Find(nug.strWidgetCamera);
            if (null != goUICamera)
            {
                Camera camera = goUICamera.camera;
                if (null != camera)
                {
                    Ray ray = camera.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit;                    
                    if (Physics.Raycast(ray, out hit, 100.0f))
                    {
                        GameObject go = hit.collider.gameObject;
                        if (go.GetInstanceID() == goUIParent.GetInstanceID())
                        {
                            NextNewbieGuideStep();
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// False while logging in, loading or fighting, so CheckAndShowNewbieGuideWidget shows nothing
    /// then.
    /// </summary>
    private bool IsCanNewbieGuide()
    {
        //检查是否加载中
        if (CSceneManager.singleton.IsInLoginScene()
            || CSceneManager.singleton.IsInLoadingScene()
            || CSceneManager.singleton.IsInFightScene())
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// A forced unit has neither a fun-open ID nor a soft ID.
    /// </summary>
    public bool IsInNewbieGuideForce()
    {
        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null != nug)
        {
            if (nug.nSoft == 0 && nug.nFunOpen == 0)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsInNewbieGuideFunOpen()
    {
        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null != nug)
        {
            if (nug.nFunOpen != 0)
            {
                return true;
            }
        }

        return false;
    }

    //在新手引导进行中
    public bool IsInNewbieGuide()
    {
        //可能的情况：战斗中，场景加载中，引导剧情，功能解锁，软引导，步骤引导过程

        //1 检查是否加载中
        if (CSceneManager.singleton.IsInLoginScene()
            || CSceneManager.singleton.IsInLoadingScene()
            || CSceneManager.singleton.IsInFightScene())
        {
            return false;
        }

        //2 检查是否新手引导剧情中
        if (bNewbieGuideDrama)
        {
            return false;
        }

        //3 检查是否在等待解除的引导中
        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        // Fun-open and soft units count as in-guide even when bNewbieGuide is false.
        if (null != nug)
        {
            if (nug.nFunOpen > 0)
            {
                return true;
            }
            if (nug.nSoft > 0)
            {
                return true;
            }
        }

        //4 检查是否在引导步骤中
        if (!bNewbieGuide)
        {
            return false;
        }

        //5 检查是否在引导步骤最大值中
        if (nStep > CConfig.NewbieGuide.GetMaxNewbieGuideStep())
        {
            return false;
        }

        return true;
    }

    public bool IsInNewbieGuideFunOpen(int nFunOpenID)
    {
        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null != nug)
        {
            if(nug.nFunOpen == nFunOpenID)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds the clicked widget's path relative to the nearest ancestor carrying CUIName, and
    /// returns that ancestor's nUIID and nUIType through the refs; the ancestor's own name is left
    /// out. Example: Root/ShopPanel(CUIName)/Grid/BuyBtn gives "Grid/BuyBtn". Without such an
    /// ancestor the path runs up to the root and the refs keep the values passed in.
    /// </summary>
    public string GetUIWidgetPath(GameObject objUIClick, ref int nUIID, ref int nUIType)
    {
        if (null == objUIClick)
        {
            return string.Empty;
        }

        string objUIPath = objUIClick.name;
        while (null != objUIClick.transform.parent)
        {
            objUIClick = objUIClick.transform.parent.gameObject;
            CUIName uiname = objUIClick.GetComponent<CUIName>();
            if (null != uiname)
            {
                nUIID = uiname.nUIID;
                nUIType = uiname.nUIType;
                break;
            }

            objUIPath = objUIClick.name + "/" + objUIPath;
        }

        return objUIPath;
    }

    /// <summary>
    /// Checks a UI click against the current unit. It returns false when no guide applies and for
    /// pop-up or message-box clicks. It returns true when the click was handled, either by
    /// advancing the guide or by clearing UICamera.currentTouch.pressed to swallow it. Soft units
    /// do not swallow a mismatched click; they flag a rollback for NewbieGuideUIPostfixClick
    /// instead.
    /// </summary>
    public bool NewbieGuideUIClick(GameObject go)
    {
        if (null == go)
        {
            return false;
        }

        // Reset on each click, so a rollback runs only for the click that asked for it.
        bSoftUIPanelRollback = false;

        //引导剧情过程中，拒绝点击
        if (bNewbieGuideDrama)
        {
            return false;
        }

        //检查是否在引导中
        if (!IsInNewbieGuide())
        {
            return false;
        }

        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null == nug)
        {
            return false;
        }

		bool bIsSoft = (nug.nSoft != 0);

        GameObject goPressed = go;
        int nUIID = 0;
        int nUIType = 0;
        string strUIPath = GetUIWidgetPath(goPressed, ref nUIID, ref nUIType);

        //获取和比较路径
        if (nug.nNewbieType == (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_SCENE_OBJ)
        {
            nStepUIClickGoIDLast = 0;
            if(nUIType == (int)UI_TYPE.UI_TYPE_POP || nUIType == (int)UI_TYPE.UI_TYPE_MSGBOX)
            {
                return false;
            }

            // For scene-object units, a click on a child of the UI root is swallowed and a click
            // on the root itself passes; neither advances the guide.
            GameObject goRoot = NGUITools.GetRoot(go);
            if (go.GetInstanceID() != goRoot.GetInstanceID()) //引导中，不是最外层
            {
                UICamera.currentTouch.pressed = null;
                return true;
            }
            return true;
        } 
        else if (nug.nNewbieType == (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_UI_PANEL) //界面(有层级关系)id类型
        {
            if (nUIType == (int)UI_TYPE.UI_TYPE_POP || nUIType == (int)UI_TYPE.UI_TYPE_MSGBOX)
            {
                return false;
            }

            bool bSame = false;
            // A match needs the same path after placeholder substitution and the same panel ID. A
            // cloned widget must also be the exact object recorded by RecordUIPanelWidgetOBJID,
            // since clones can share one path.
            if (strUIPath.Equals(GetUIWidgetDynamicTarget(nug.strWidgetName)) && nUIID == nug.nData1)
            {
                bSame = true;
                if(strUIPath.Contains("(Clone)") && go.GetInstanceID() != nUIPanelWidgetOBJID)
                {
                    bSame = false;
                }
            }

            if (bSame)
            {
                // Ignores a second click on the same object within 0.3 seconds of the click that
                // advanced the guide, so one tap cannot pass two sub-steps.
                if (go.GetInstanceID() == nStepUIClickGoIDLast && 0 != nStepUIClickGoIDLast && (RealTime.time - fTimeUIClickGoIDLast) < 0.3f)
                {
                    return false;
                }

                NextNewbieGuideStep();
                nStepUIClickGoIDLast = go.GetInstanceID();
                fTimeUIClickGoIDLast = RealTime.time;
            }
            else
            {
				if (bIsSoft)
				{
					bSoftUIPanelRollback = true;
				}else
				{
					UICamera.currentTouch.pressed = null;
				}
           
                nStepUIClickGoIDLast = 0;
            }
            return true;
        }
        else if (nug.nNewbieType == (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_ACTIVE) //MSGBOX ID
        {
            nStepUIClickGoIDLast = 0;
            if (nUIType == (int)UI_TYPE.UI_TYPE_MSGBOX)
            {
                return false;
            }

            // Active units advance only on a click inside the guide panel itself.
            if (nUIID != CUIIDDefine.UI_NEWBIE_GUIDE_PANEL_ID)
            {
				if (bIsSoft)
				{
					bSoftUIPanelRollback = true;
				}else
				{
					UICamera.currentTouch.pressed = null;
				}
                return true;
            }

            NextNewbieGuideStep();
            return true;
        }
        else if (nug.nNewbieType == (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_EVENT_XXX_ROLE_ACTIVE)
        {
            GameObject goRoot = NGUITools.GetRoot(go);
            if (go.GetInstanceID() != goRoot.GetInstanceID()) //引导中，点击非最外层内容
            {
                UICamera.currentTouch.pressed = null;
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Called after a click is handled. It runs the rollback that NewbieGuideUIClick asked for on a
    /// mismatched soft click, then clears the request.
    /// </summary>
    public void NewbieGuideUIPostfixClick(GameObject go)
    {
        if (!bSoftUIPanelRollback)
        {
            return;
        }

        bSoftUIPanelRollback = false;
        NewbieGuideSoftRollback();
    }

    //软引导界面回溯检查,由界面调用
    public void CheckNewbieGuideSoftRollBack()
    {
        NewbieGuideSoftRollback();
    }

    /// <summary>
    /// Matches a soft guide with what is on screen, by walking back from the current sub-step to
    /// the nearest UI-panel unit whose panel exists and whose target widget is active. It returns
    /// true when nStepIndex changed, and re-shows the widget once it is past the early returns.
    /// Soft units at sub-step 1 or below are left alone.
    /// </summary>
    public bool NewbieGuideSoftRollback()
    {
        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null == nug)
        {
            return false;
        }

        if (nug.nSoft == 0)
        {
            return false;
        }

        //quick没有回溯
        if (nStepIndex <= 1)
        {
            return false;
        }

        bool bUpdate = false;
        bool bFindPrev = false;
        bool bSelf = false;
        bool bFindActive = false;
        int nTempStepIndex = nStepIndex;

        // The loop leaves nTempStepIndex at the index where an active target was found, or at 0
        // when none was found.
        for (nTempStepIndex = nStepIndex; nTempStepIndex > 0; --nTempStepIndex)
        {
            CNewbieGuideUnitConfig nugPrev = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStep, nTempStepIndex);
            if(null == nugPrev)
            {
                continue;
            }

            if (nugPrev.nNewbieType != (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_UI_PANEL)
            {
                continue;
            }

            GameObject goPanel = CUIManager.singleton.GetUIPanelByID(nugPrev.nData1);
            if (null == goPanel)
            {
                continue;
            }

            if (nStepIndex == nTempStepIndex)
            {
                bFindPrev = true;
            }

            Transform tTarget = goPanel.transform.FindChild(GetUIWidgetDynamicTarget(nugPrev.strWidgetName));
            if (null == tTarget || null == tTarget.gameObject)
            {
                continue;
            }

            if (nStepIndex == nTempStepIndex)
            {
                bSelf = true;
            }

            if (tTarget.gameObject.activeInHierarchy)
            {
                bFindActive = true;
                break;
            }
        }
       
        if(nTempStepIndex < 1)
        {
            nTempStepIndex = 1;
        }

        // If the walk ended at sub-step 1 while the current sub-step's panel still exists, nothing
        // moves.
        if (nStepIndex > 1 && nTempStepIndex == 1 && bFindPrev)
        {
            //quick，没有Active
            bUpdate = false;
        }
        else if (bFindActive)
        {
            // Otherwise a target that was found active becomes the current sub-step. Example: at
            // 7-3, with 7-3's panel closed and 7-2's target active, nStepIndex becomes 2 and true
            // is returned.
            if (nStepIndex != nTempStepIndex)
            {
                bUpdate = true;
            }
            nStepIndex = nTempStepIndex;
        }
        else
        {
            // With no active target: if the current sub-step's target exists but is hidden, the
            // index stays; otherwise the soft guide restarts at sub-step 1.
            if (bSelf)
            {
                nTempStepIndex = nStepIndex;
                bUpdate = false;
            }
            else
            {
                if (nStepIndex != nTempStepIndex)
                {
                    bUpdate = true;
                }
                nTempStepIndex = 1;
            }

            nStepIndex = nTempStepIndex;
        }
        CheckAndShowNewbieGuideWidget();
        return bUpdate;
    }

    /// <summary>
    /// Forced UI-panel units cancel the drag by clearing NGUI's drag state on the current touch.
    /// The method returns true whenever a guide unit exists, whether or not the drag was cancelled.
    /// </summary>
    public bool NewbieGuideUIDragStart(GameObject go)
    {
        if (!IsInNewbieGuide())
        {
            return false;
        }

        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null == nug)
        {
            return false;
        }

        if (nug.nSoft == 0 && nug.nNewbieType == (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_UI_PANEL)
        {
            UICamera.currentTouch.dragged = null;
            UICamera.currentTouch.dragStarted = false;
        }

        return true;
    }

    /// <summary>
    /// Decides what to display and dispatches it. A fun-open unit, or any other unit while
    /// bNewbieGuide is set within the maximum step, is shown as a step. Otherwise the chosen soft
    /// guide takes over and moves progress to its step at sub-step 1. The unit's type then picks
    /// the action: show-widget events, an event guide, or an immediate advance for direct and
    /// dynamic units, which re-enters this method through NextNewbieGuideStep.
    /// </summary>
    public void CheckAndShowNewbieGuideWidget()
    { 
        //检查是否加载中
        if (!IsCanNewbieGuide())
        {
            return;
        }

        //步骤引导触发
        bool bShowStep = false;
        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null != nug && nug.nFunOpen > 0)
        {
            bShowStep = true;
        }
        else
        {
            if (!bNewbieGuide || nStep > CConfig.NewbieGuide.GetMaxNewbieGuideStep())
            {
                bShowStep = false;
            }
            else
            {
                bShowStep = true;
            }

            if (null == nug)
            {
                bShowStep = false;
            }
        }

        //软引导触发词条记数，选优，显示
        bool bShowSoft = false;
        if (!bShowStep && 0 != nNewbieSoftID)
        { 
            int nSoftStep = CConfig.NewbieGuide.GetStepBySoft(nNewbieSoftID);
            if (0 != nSoftStep)
            {
                CNewbieGuideUnitConfig nugTemp = nug;
                // The current unit is reused when it already belongs to the soft guide's step, so
                // a soft guide keeps its sub-step. Both type branches below do the same thing.
                if (null == nugTemp || nugTemp.nStep != nSoftStep)
                {
                    nugTemp = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nSoftStep, 1);
                }

                if (null != nugTemp)
                {
                    if (nugTemp.nNewbieType == (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_UI_PANEL)
                    {
                        bShowSoft = true;

                        if (null == nug || nug.nStep != nSoftStep)
                        {
                            nStep = nSoftStep;
                            nStepIndex = 1;
                            nug = GetCurNewbieGuideStep();
                        }
                    }
                    else
                    {
                        bShowSoft = true;

                        if (null == nug || nug.nStep != nSoftStep)
                        {
                            nStep = nSoftStep;
                            nStepIndex = 1;
                            nug = GetCurNewbieGuideStep();
                        }
                    }
                }
            }
        }

        if (!bShowStep && !bShowSoft)
        {
            return;
        }

        if (null == nug)
        {
            return;
        }

        switch(nug.nNewbieType)
        {
            case (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_UI_PANEL:
            case (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_SCENE_OBJ:
            case (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_ACTIVE:
                EventDispatcher.GameWorld.DispatchEvent("strNewbieGuideShowWidget");
                break;
            case (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_EVENT:
                NewbieGuideRunEvent(nug.strWidgetName);
                break;
            case (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_DIRECT:
                NextNewbieGuideStep();
                break;
            case (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_DYNAMIC:
                {
                    EventDispatcher.GameWorld.DispatchEvent("strNewbieGuideShowWidget");
                    NextNewbieGuideStep();
                }
                break;
        }
    }

    #endregion


    #region 各功能触发解锁引导
    //副本胜利
    public bool CheckNewbieGuideDuplicateWin(int nDuplicateID)
    {
        // The four completion checks below share one pattern. Only an active main-step guide
        // within the configured maximum, whose current unit has the matching type, advances, and
        // true tells the caller it did. For duplicate wins, the duplicate must also match nData1.
        if (!bNewbieGuide)
        {
            return false;
        }

        if (nStep > CConfig.NewbieGuide.GetMaxNewbieGuideStep())
        {
            return false;
        }

        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null == nug)
        {
            return false;
        }

        if (nug.nNewbieType != (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_EVENT_XXX_DUPLICATE_WIN)
        {
            return false;
        }

        if (nug.nData1 != nDuplicateID)
        {
            return false;
        }

        NextNewbieGuideStep();

        return true;
    }

    public bool CheckNewbieGuideRoleActive()
    {
        if (!bNewbieGuide)
        {
            return false;
        }

        if (nStep > CConfig.NewbieGuide.GetMaxNewbieGuideStep())
        {
            return false;
        }

        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null == nug)
        {
            return false;
        }

        if (nug.nNewbieType != (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_EVENT_XXX_ROLE_ACTIVE)
        {
            return false;
        }

        NextNewbieGuideStep();

        return true;
    }

    //抽取武将
    public bool CheckNewbieGuideLotteryGenerals()
    {
        if (!bNewbieGuide)
        {
            return false;
        }

        if (nStep > CConfig.NewbieGuide.GetMaxNewbieGuideStep())
        {
            return false;
        }

        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null == nug)
        {
            return false;
        }

        if (nug.nNewbieType != (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_EVENT_XXX_LOTTERY_GENERALS)
        {
            return false;
        }

        NextNewbieGuideStep();

        return true;
    }

    //自定义事件完成
    public bool CheckNewbieGuideEvent()
    {
        if (!bNewbieGuide)
        {
            return false;
        }

        if (nStep > CConfig.NewbieGuide.GetMaxNewbieGuideStep())
        {
            return false;
        }

        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null == nug)
        {
            return false;
        }

        if (nug.nNewbieType != (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_TYPE.NEWBIE_GUIDE_TYPE_EVENT)
        {
            return false;
        }

        NextNewbieGuideStep();

        return true;
    }

    //功能解锁检查
    public void CheckNewbieGuideFunOpen()
    {
        // Starts at most one pending unlock guide, and only when no main-step guide is active and
        // both scene checks return true. IDs are taken in lstFunOpenID order. The first ID with a
        // configured step, a map value below 99 and a unit at sub-step 1 is started with a forced
        // UI clear.
        if (IsNewbieGuide())
        {
            return;
        }

        if (!CSceneManager.singleton.IsInSocialScene()
            || !CSceneManager.singleton.IsInWorldScene())
        {
            return;
        }

        foreach (int nFunOpenID in CData.playerInfo.lstFunOpenID)
        {
            int nStepFunOpen = CConfig.NewbieGuide.GetStepByFunOpen(nFunOpenID);
            if (0 == nStepFunOpen)
            {
                continue;
            }

			if (mapNewbieFunOpen.ContainsKey(nFunOpenID))
			{
				if (mapNewbieFunOpen[nFunOpenID] >= 99)
				{
					continue;
				}
			}

            CNewbieGuideUnitConfig nug = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStepFunOpen, 1);
            if(null == nug)
            {
                continue;
            }

            NewbieGuideFunOpen(nFunOpenID, nStepFunOpen, true); //紧急情况，强制UI清空

            break;
        }
    }

    /// <summary>
    /// A configured step of 0 means the ID has no unlock guide.
    /// </summary>
    public bool IsExistNewbieGuideFunOpen(int nFunOpenID)
    {
        int nStepFunOpen = CConfig.NewbieGuide.GetStepByFunOpen(nFunOpenID);
        return !(0 == nStepFunOpen);
    }

    public bool IsNewbieGuideFunOpenDone(int nFunOpenID)
    {
        if (mapNewbieFunOpen.ContainsKey(nFunOpenID) && mapNewbieFunOpen[nFunOpenID] >= 99)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Example: with "Item3" registered, "Grid/{UIWidgetTarget}/Btn" becomes "Grid/Item3/Btn". With
    /// nothing registered, the path is returned as it is.
    /// </summary>
    public string GetUIWidgetDynamicTarget(string strWidget)
    {
        if (string.IsNullOrEmpty(strUIWidgetDynamicTarget))
        {
            return strWidget;
        }

        return strWidget.Replace(UIWIDGET_DYNAMIC_TARGET_NAME, strUIWidgetDynamicTarget);
    }

    public void RegisterUIWidgetDynamicTarget(string strWidget)
    {
        strUIWidgetDynamicTarget = strWidget;
    }

    public void ClearUIWidgetDynamicTarget()
    {
        if (!string.IsNullOrEmpty(strUIWidgetDynamicTarget))
        {
            strUIWidgetDynamicTarget = string.Empty;
        }
    }
    #endregion


    #region 装备洗练功能解锁
    /// <summary>
    /// True when the equip-wipe unlock guide may start: the current unit is absent or a soft unit,
    /// the ID has a configured step, and its guide is not done. A forced or fun-open unit in
    /// progress returns false.
    /// </summary>
    public bool CheckNewbieGuideFunOpenByEquipWipe()
    {   
        CNewbieGuideUnitConfig nugCur = GetCurNewbieGuideStep();
        if (null != nugCur)
        {
            if (nugCur.nFunOpen == 0 && nugCur.nSoft == 0)
            {
                return false;
            }

            if (nugCur.nFunOpen != 0)
            {
                return false;
            }
        }

        int nStepFunOpen = CConfig.NewbieGuide.GetStepByFunOpen(FUN_OPEN_ID_EQUIP_WIPE);
        if (0 == nStepFunOpen)
        {
            return false;
        }

        if (IsNewbieGuideFunOpenDone(FUN_OPEN_ID_EQUIP_WIPE))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Starts that guide without the UI clear. NewbieGuideFunOpen still refuses while a forced or
    /// fun-open unit is current.
    /// </summary>
    public void NewbieGuideFunOpenByEquipWipe()
    {
        int nFunOpenID = FUN_OPEN_ID_EQUIP_WIPE;
        int nStepFunOpen = CConfig.NewbieGuide.GetStepByFunOpen(nFunOpenID);
        if (0 == nStepFunOpen)
        {
            return;
        }

        NewbieGuideFunOpen(nFunOpenID, nStepFunOpen, false);       
    }
    #endregion


    #region 事件驱动型引导
	//功能解锁属性引导
    public void NewbieGuideFunOpen(int nFunOpenID, int nFunOpenStep, bool bClearUI = true)
    {
        // A current unit with soft ID 0 (forced or fun-open) blocks the switch. A soft unit
        // already past sub-step 1 counts as done: its ID is removed, any soft ID it names as
        // cancelled is dropped, and progress is synced. A soft unit at sub-step 1 stays pending
        // and is only interrupted.
        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null != nug)
        {
            //若是基本步骤【软引导为0】自动转换引导无效
            //若是软引导【软引导不为0】，替换功能解锁
            //若是其他情况【功能解锁】，则不替换
            if (nug.nSoft != 0)
            {
                if (nStepIndex != 1)
                {
                    if (setNewbieSoft.Contains(nug.nSoft))
                    {
                        setNewbieSoft.Remove(nug.nSoft);
                    }

                    if (nug.nSoftCancelType == (int)CNewbieGuideUnitConfig.SOFT_CANCEL_TYPE.SOFT_CANCEL_SOFT_ID)
                    {
                        CheckNewbieGuideSoftCancelBySoft(nug.nSoftCancelData);
                    }

                    SyncNewbieGuideToServer();
                }
            }
            else
            {
                return;
            }
        }

        nStep = nFunOpenStep;
        nStepIndex = 1;

        CNewbieGuideUnitConfig nugNext = CConfig.NewbieGuide.GetNewbieGuideByStepAndIndex(nStep, nStepIndex);
        if (null == nugNext)
        {
            return;
        }

        //设置可见子步骤
        if (!mapNewbieFunOpen.ContainsKey(nFunOpenID))
        {
            mapNewbieFunOpen.Add(nFunOpenID, nStepIndex);
        }
        else
        {
            mapNewbieFunOpen[nFunOpenID] = nStepIndex;
        }

        //同步引导数据
        SyncNewbieGuideToServer();

        //功能解锁直接做UI强制清空中心操作
        if (bClearUI)
        {
            //逐个场景处理
            if (CSceneManager.singleton.IsInWorldScene())
            {
                CUIManager.singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL);
                CUIManager.singleton.DestroyUIByType(UI_TYPE.UI_TYPE_TOP);
                CUIManager.singleton.HideUIByType(UI_TYPE.UI_TYPE_BACKGROUND);
                CUIManager.singleton.HideUIByType(UI_TYPE.UI_TYPE_NORMAL_HUD, CUIIDDefine.UI_MAIN_HUD_MAIN_PANEL_ID);

                // The first unit's nFunOpenScene picks which main HUD mode listeners switch to
                // before the guide appears.
                if (nugNext.nFunOpenScene == (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_FUN_OPEN_SCENE.NEWBIE_GUIDE_FUN_OPEN_SCENE_NORMAL)
                {
                    EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelEnterNormal");
                }
                else if (nugNext.nFunOpenScene == (int)CNewbieGuideUnitConfig.NEWBIE_GUIDE_FUN_OPEN_SCENE.NEWBIE_GUIDE_FUN_OPEN_SCENE_WORLD)
                {
                    EventDispatcher.GameWorld.DispatchEvent("strMainHUDMainPanelEnterWorld");
                }

                CUIManager.singleton.CheckShieldScoialWorld();
            }

            if (CSceneManager.singleton.IsInFightScene())
            {
                CUIManager.singleton.ClearRecoverScenePanelByType(UI_TYPE.UI_TYPE_NORMAL);
                CUIManager.singleton.ResetHudRecoverScenePanel();
            }
        }

        //显示第一步引导
        CheckAndShowNewbieGuideWidget();
    }
    
    /// <summary>
    /// Only one event guide runs at a time; while the previous CNewbieGuideEvent object exists, new
    /// requests are ignored. The new object is parented under the container Init created.
    /// </summary>
    public void NewbieGuideRunEvent(string strAction)
    {
        if (null != goEventModel && null != goEventModel.gameObject)
        {
            return;
        }
        GameObject go = new GameObject();
        go.name = "Event_" + strAction;
        go.transform.parent = goEventContainer.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localEulerAngles = Vector3.zero;

        goEventModel = go.AddComponent<CNewbieGuideEvent>();
        goEventModel.RunEvent(strAction);
    }

    public bool IsInNewbieGuideEvent()
    {
        // True while an event guide exists and has not reported IsFinish. Its object stays until
        // DestroyNewbieGuideEvent.
        if (null != goEventModel && !goEventModel.IsFinish())
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Expects an event guide to exist. It destroys that guide's object and clears the reference,
    /// so NewbieGuideRunEvent can start another.
    /// </summary>
    public void DestroyNewbieGuideEvent()
    {
        GameObject.Destroy(goEventModel.gameObject);
        goEventModel = null;
    }
    #endregion


    #region 退出实验新手引导功能
    /// <summary>
    /// Acts only during a fun-open unit. It marks that unlock guide done, sets the finished marker,
    /// re-runs CheckNewbieGuide from the start so bNewbieGuide and the soft highlight are
    /// recomputed, then syncs.
    /// </summary>
    public void ExitNewGuide()
    {
        CNewbieGuideUnitConfig nug = GetCurNewbieGuideStep();
        if (null != nug && nug.nFunOpen > 0)
        {
            if (!mapNewbieFunOpen.ContainsKey(nug.nFunOpen))
            {
                mapNewbieFunOpen.Add(nug.nFunOpen, 99);
            }
            else
            {
                mapNewbieFunOpen[nug.nFunOpen] = 99;
            }

            nStep = INVALID_NEWBIE_GUIDE_STEP;
            nStepIndex = MAX_NEWBIE_GUIDE_STEP_INDEX;

            bCheckNewbieGuideDone = false;
            CheckNewbieGuide();
            
            SyncNewbieGuideToServer();
        }
    }

    /// <summary>
    /// Records the instance ID that a cloned target widget must have for NewbieGuideUIClick to
    /// accept it.
    /// </summary>
    public void RecordUIPanelWidgetOBJID(int nID)
    {
        nUIPanelWidgetOBJID = nID;
    }
    #endregion

    #region 各类事件
    private object OnLoadNewbieGuideConfigComplete(params object[] objs)
    {
        return null;
    }

    /// <summary>
    /// Handler for the NewbieGuideFunOpenTrigger event registered in Awake.
    /// </summary>
    private object OnFunOpenTrigger(params object[] objs)
    {
        CheckNewbieGuideFunOpen();
        return null;
    }

    #endregion
}
