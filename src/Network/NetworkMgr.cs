/*
 * Holds the single NetClient connection the game uses, and turns each server message into updates
 * of the client-side data stores and game events. ConnectServer builds a fresh NetClient in
 * m_client. The thin wrappers below (status checks, ProcessClient, SendMsg, Close, Release)
 * forward to that client, and do nothing or return false while m_client is null. ProcessMsg is
 * separate from the connection: it switches on the message id, parses the payload with the
 * matching NetMsgFactory parser, writes the result into CData, CGlobalData or a manager singleton,
 * then notifies listeners through EventDispatcher.GameWorld or shows a tip. Many list replies
 * arrive in several packets; each packet is appended, and only the one whose end flag is 1
 * triggers the final sync and event.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;

namespace Network
{
    /// <summary>
    /// Instances come through the Singleton&lt;NetworkMgr&gt; base, so every caller shares the same
    /// m_client. The public constructor does no work and leaves the connection to ConnectServer.
    /// </summary>
    public class NetworkMgr : Singleton<NetworkMgr>
    {
        /// <summary>
        /// The only connection state this class keeps. It is null before the first ConnectServer
        /// call and after Close or Release. Every method that touches it checks for null first, so
        /// calls made while it is null are ignored or report false instead of throwing.
        /// </summary>
        NetClient m_client;		

        public NetworkMgr()
        { 
        }

        /// <summary>
        /// The finalizer forwards to OnDestroy, whose body is empty. Garbage collection of the
        /// manager therefore neither closes nor releases m_client; shutting the connection down
        /// depends on an explicit Close or Release call.
        /// </summary>
        ~NetworkMgr() 
        { 
            OnDestroy();
        }

        /// <summary>
        /// Empty body. Nothing has to be set up before ConnectServer, which creates the client on
        /// demand.
        /// </summary>
        public void Init()
        { 
        }

        /// <summary>
        /// Opens a new connection to strIp and nPort and discards any earlier client. Example: a
        /// second call while connected to one server closes that NetClient, builds a new one and
        /// starts connecting it, so callers need not call Close before reconnecting.
        /// </summary>
        public void ConnectServer(string strIp, int nPort)
        { 
            if (m_client == null)
            { 
                m_client = new NetClient();
            }
            // After the block above, m_client is never null here, so this block runs on every
            // call. The current client, whether it is an older one or the one just created, is
            // closed and replaced by a newly constructed NetClient, and Connect is issued on that
            // new object.
            if (m_client != null) 
            { 
                m_client.Close();
                m_client = new NetClient();
            }
            if (m_client != null)
            {
                // The outcome is not returned. Callers learn the progress afterwards through
                // IsConnecting, IsConnect or IsDisconnect.
                m_client.Connect(strIp, nPort);
            }
        }

        /// <summary>
        /// Only sets the client's status to DISCONNT. Unlike Close, it keeps the NetClient object
        /// in m_client, so status queries still reach the same client after the call. It does
        /// nothing when no client exists.
        /// </summary>
        public void DisConnect()
        { 
            if (m_client != null) 
            { 
                m_client.setStatus(NET_STATUS.DISCONNT);
            }
        }

        /// <summary>
        /// Returns false both when no client exists and when the client reports that it is not
        /// connected, so a false result cannot tell those two cases apart.
        /// </summary>
        public bool IsConnect() 
        { 
            if (m_client != null) 
            { 
                return m_client.IsConnect();
            }
            return false;
        }

        /// <summary>
        /// Follows the same null rule as IsConnect. With no client this reports false, the same
        /// answer as for a client that has stopped trying to connect.
        /// </summary>
        public bool IsConnecting()
        { 
            if (m_client != null) 
            { 
                return m_client.IsConnecting();
            }
            return false;
        }

        /// <summary>
        /// With no client this returns false, not true. A false result here therefore does not mean
        /// connected; combine it with IsConnect when a definite state is needed.
        /// </summary>
        public bool IsDisconnect()
        { 
            if (m_client != null) 
            { 
                return m_client.IsDisconnect();
            }
            return false;
        }

        /// <summary>
        /// Closes the current client and drops the reference. A later SendMsg or ProcessClient then
        /// does nothing until ConnectServer runs again. Calling it while m_client is already null
        /// just assigns null again.
        /// </summary>
        public void Close() 
        { 
            if (m_client != null) 
            {
                m_client.Close();
            }
            m_client = null;
        }

        /// <summary>
        /// Works like Close, but also calls the client's own Release after closing it, in that
        /// order, before dropping the reference.
        /// </summary>
        public void Release() 
        { 
            if (m_client != null)
            { 
                m_client.Close();
                m_client.Release();
            }
            m_client = null;
        }

        /// <summary>
        /// Exposes the raw client. It returns null before ConnectServer and after Close or Release,
        /// so callers must check the result before using it.
        /// </summary>
        public NetClient getClient() 
        {
            return m_client;
        }

        /// <summary>
        /// Forwards one processing step to the client. How often this runs is up to the caller, and
        /// nothing happens while no client exists.
        /// </summary>
        public void ProcessClient()
        { 
            if (m_client != null) 
            { 
                m_client.ProcessClient();
            }
        }

        /// <summary>
        /// Hands msg to the client's Send. With no client the message is dropped without any error
        /// or queueing, so sends issued before ConnectServer or after Close are lost.
        /// </summary>
        public void SendMsg(NetMsgBase msg)
        { 
            if (m_client != null) 
            {
                m_client.Send(msg);
            }
        }

        /// <summary>
        /// Handles one received message. The message type selects the case; each case parses msg
        /// into its typed struct with the matching NetMsgFactory parser, updates shared state, then
        /// notifies listeners. The switch reads no field of this class and never touches m_client.
        /// Within a case the store update usually comes before DispatchEvent, so listeners run
        /// after the data has been written.
        /// </summary>
        public void ProcessMsg(NetMsgBase msg)
        {
            // The value of GetMsgType is cast to MSGID_TYPE. Any id without a case reaches default
            // and is ignored without parsing.
            switch ((MSGID_TYPE)msg.GetMsgType())
            {
                case MSGID_TYPE.MSG_REGISTER:
                    {
                        // Code 1 goes to RegisterSuccess. Codes 2, 3 and 4 each raise one of the
                        // newbie-guide name error events. MSG_NEW_GUIDE_OPT codes 3 to 5 and
                        // MSG_CHANGE_NAME codes 2 to 4 raise the same events, so one set of
                        // listeners covers name errors from all three messages. Any other code
                        // does nothing.
                        stRegister data = NetMsgFactory.parseRegister(msg);
                        if (data.ucType == 1) //register success
                        {
                            CData.playerInfo.RegisterSuccess();
                        }
                        else if (data.ucType == 2)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CNewbieGuideEvent.EventName.syncNewbieGuideChooseNameLengthLimit);
                        }
                        else if (data.ucType == 3)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CNewbieGuideEvent.EventName.syncNewbieGuideChooseNameIllegal);
                        }
                        else if (data.ucType == 4)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CNewbieGuideEvent.EventName.syncNewbieGuideChooseNameRepeat);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_LOGIN:
                    {
                        // The login result code decides both the player-info call and the event.
                        // Codes 1, 3, 7 and 8 all call LoginServerFail before raising their own
                        // failure event. Code 2 calls LoginServerWithNewRole instead. Code 4 only
                        // raises its event and leaves player info untouched. Code 6 calls
                        // LoginServerSuccess and raises no event here. Code 5 and any other code
                        // have no effect.
                        stLogin data = NetMsgFactory.parseLogin(msg);
                        if (data.ucType == 2) //role not found
                        {
                            CData.playerInfo.LoginServerWithNewRole();
                            EventDispatcher.GameWorld.DispatchEvent(EventName.loginFailByRoleNotExist);
                        }
                        else if (data.ucType == 3) //role has been prohibited
                        {
                            CData.playerInfo.LoginServerFail();
                            EventDispatcher.GameWorld.DispatchEvent(EventName.loginFailByProhibit);
                        }
                        else if (data.ucType == 1) //fail
                        {
                            CData.playerInfo.LoginServerFail();
                            EventDispatcher.GameWorld.DispatchEvent(EventName.loginFailByCommon);
                        }
                        else if (data.ucType == 4) //wallow fail
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.loginFailByWallow);
                        }
                        else if (data.ucType == 6)
                        {
                            CData.playerInfo.LoginServerSuccess();
                        }
                        else if (data.ucType == 7)
                        {
                            CData.playerInfo.LoginServerFail();
                            EventDispatcher.GameWorld.DispatchEvent(EventName.loginFailByOnlineFull);
                        }
                        else if (data.ucType == 8)
                        {
                            CData.playerInfo.LoginServerFail();
                            EventDispatcher.GameWorld.DispatchEvent(EventName.loginFailByRegisterFull);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_PLAYER_INFO:
                    {
                        // The whole parsed player-info struct goes to SetPlayerInfo. There is no
                        // end flag, so each message is treated as complete.
                        stPlayerInfo data = NetMsgFactory.parsePlayerInfo(msg);
                        CData.playerInfo.SetPlayerInfo(data);
                        break;
                    }
                case MSGID_TYPE.MSG_ITEM_LIST_INFO:
                    {
                        // Item lists can span several packets. Every sub-entry of every packet
                        // goes to AppendItemData, keyed by nDataAddition. Only the packet with
                        // ucEndFlag 1 runs the sync and the follow-up steps, so listeners hear
                        // nothing until the last part has been appended.
                        stItemList data = NetMsgFactory.parseItemList(msg);
                        foreach (stItemListSub stData in data.lstList)
                        {
                            CData.item.AppendItemData(data.nDataAddition, stData);
                        }
                        if (data.ucEndFlag == 1)
                        {
                            // SyncItemData for the same nDataAddition runs before itemListSync is
                            // raised, so listeners run after the sync step. AutoUseItem and
                            // UpdatePeerageFlag run after the event has been dispatched.
                            CData.item.SyncItemData(data.nDataAddition);
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.itemListSync, null);
                            CData.item.AutoUseItem();
                            Utils.UpdatePeerageFlag();
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_GENERALS_LIST:
                    {
                        // Uses the same multi-packet pattern as the item list. Each stRoleListSub
                        // is appended under nDataAddition, and the end packet runs the role
                        // follow-ups.
                        stRoleList data = NetMsgFactory.parseRoleList(msg);
                        foreach (stRoleListSub stData in data.lstList)
                        {
                            CData.role.AppendRoleData(data.nDataAddition, stData);
                        }
                        if (data.ucEndFlag == 1)
                        {
                            // CheckRoleForceChange is called before SyncRoleData, so it reads the
                            // role store as it stands before the sync step. Moving it after the
                            // sync would change the state it reads.
                            CData.role.CheckRoleForceChange();
                            CData.role.SyncRoleData(data.nDataAddition);
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.generalsListSync, null);
                            Utils.UpdatePeerageFlag();
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_GENERALS_OPT:
                    {
                        // Role operation results are keyed by ucActionType. Most branches raise an
                        // event carrying the whole parsed struct. The star, level, one-key level,
                        // rank, rank convert, weapon activation and upgrade-all branches also call
                        // CheckRoleFateActiveByRole, after the event where there is one. Codes
                        // without a branch are ignored.
                        stRoleOpt data = NetMsgFactory.parseRoleOpt(msg);
                        if (data.ucActionType == 1) //Upgrade Star
                        {
                            // The success sound plays before the event is raised, so it plays even
                            // if no listener is attached. The rank upgrade (2) and skill upgrade
                            // (24) branches do the same.
                            CSoundManager.singleton.PlayUpgradeSuccessEffect();
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.actRoleUpgradeStarSuccess, data);
                            CData.role.CheckRoleFateActiveByRole();
                        }
                        else if (data.ucActionType == 3) //Upgrade Level
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.actRoleUpgradeLevelSuccess, data);
                            CData.role.CheckRoleFateActiveByRole();
                        }
                        else if (data.ucActionType == 4) //Upgrade Level By One Key
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.actRoleUpgradeLevelOneKeySuccess, data);
                            CData.role.CheckRoleFateActiveByRole();
                        }
                        else if (data.ucActionType == 2) //Upgrade Rank
                        {
                            CSoundManager.singleton.PlayUpgradeSuccessEffect();
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.actRoleUpgradeRankSuccess, data);
                            CData.role.CheckRoleFateActiveByRole();
                        }
                        else if (data.ucActionType == 24) //Upgrade Skill
                        {
                            CSoundManager.singleton.PlayUpgradeSuccessEffect();
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.generalsSkillUpgradeSuccess, data);
                        }
                        else if (data.ucActionType == 25) //BuySkillPoint
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.generalsSkillPointBuySuccess, data);
                        }//Rank Upgrade
                        else if (data.ucActionType == 2)
                        {
                            CSoundManager.singleton.PlayUpgradeSuccessEffect();
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.generalsRankUpgradeSuccess, data);
                        }//Change Army
                        else if (data.ucActionType == 27)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.generalsChangeArmySuccess, data);
                        }//transfer
                        else if ((data.ucActionType == 28) || (data.ucActionType == 29) || (data.ucActionType == 10))
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.generalsTransferSuccess, data);
                        }
                        else if (data.ucActionType == 11)
                        {
                            CNewbieGuideManager.singleton.CheckNewbieGuideRoleActive();
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.generalsComposeSuccess, data.nData);
                        }
                        else if (data.ucActionType == 9)
                        {
                            CNewbieGuideManager.singleton.CheckNewbieGuideRoleActive();
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.generalsComposeSuccess, data.nData);
                        }
                        else if ((data.ucActionType == 12) || (data.ucActionType == 13))
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.generalsRankConvertSuccess, data.nData);
                            CData.role.CheckRoleFateActiveByRole();
                        }
                        else if (data.ucActionType == 14)
                        {
                            //update the skin data
                            CData.role.UpdateGeneralDressOnSkin(data.nGeneralsID, (int)data.nData);
                            // Raised with no arguments. Listeners read the change from the role
                            // store, which was just updated with nGeneralsID and nData cast to
                            // int.
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.generalschangeskin);
                        }
                        else if (data.ucActionType == (int)ROLE_UPDATE_TYPE.ROLE_UPDATE_TYPE_BUY_SKIN)
                        {
                            CData.role.UpdateBuyGeneralSkin(data.nGeneralsID, (int)data.nData);
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.generalsbuyskin, data.nGeneralsID, data.nData);
                        }
                        else if (data.ucActionType == (int)ROLE_UPDATE_TYPE.ROLE_UPDATE_TYPE_SHOW_ON_GLOBAL)
                        {
                            // The world-display choice is written to playerInfo before
                            // UpdateSelfWorldSkin reads it back from there. Example: nGeneralsID
                            // 1005 and nData 3 set nWorldGeneralsTypeID to 1005 and nWorldSkin to
                            // 3. The social store then gets (1005, 3), and SaveWorldSkin is raised
                            // with the same pair.
                            CData.playerInfo.nWorldGeneralsTypeID = (int)data.nGeneralsID;
                            CData.playerInfo.nWorldSkin = (int)data.nData;
                            CData.social.UpdateSelfWorldSkin(CData.playerInfo.nWorldGeneralsTypeID, CData.playerInfo.nWorldSkin);

                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.SaveWorldSkin, (int)data.nGeneralsID, (int)data.nData);
                        }
                        else if (data.ucActionType == (int)ROLE_UPDATE_TYPE.ROLE_UPDATE_TYPE_WEAPON)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.actGeneralsWeaponUpdate);
                        }
                        else if (data.ucActionType == (int)ROLE_UPDATE_TYPE.ROLE_UPDATE_TYPE_SET_PHALNX) //synch phalnx
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.set_phalanx);
                        }
                        else if (data.ucActionType == (int)ROLE_UPDATE_TYPE.ROLE_UPDATE_TYPE_SKIN_ACTIVE)
                        {
                            // Skin activation passes nDataAdd as the first argument. The weapon
                            // activation branch below passes nGeneralsID instead.
                            CData.role.ShowSkinActivityTips(data.nDataAdd, (int)data.nData);
                        }
                        else if (data.ucActionType == (int)ROLE_UPDATE_TYPE.ROLE_UPDATE_TYPE_WEAPON_ACTIVE)
                        {
                            CData.role.ShowWeaponActivityTips(data.nGeneralsID, (int)data.nData);
                            CData.role.CheckRoleFateActiveByRole();
                        }
                        else if (data.ucActionType == (int)ROLE_UPDATE_TYPE.ROLE_UPDATE_TYPE_RANK_UPGRADE_ALL)
                        {
                            CData.role.CheckRoleFateActiveByRole();
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_ITEM:
                    {
                        // Item operation results are keyed by ucActType, and each branch hands the
                        // parsed struct to a matching item-store method. Equip, star upgrade,
                        // treasure activation and treasure upgrade also recheck fate activation.
                        // Unequip and star downgrade call CheckLoseFate for the affected general
                        // instead.
                        stItemOpt data = NetMsgFactory.parseItemOpt(msg);
                        if (data.ucActType == 15)
                        {
                            CData.item.EquipItemSuccess(data);
                            CData.role.CheckRoleFateActiveByRole();
                        }
                        else if (data.ucActType == 9)
                        {
                            CData.item.UseItemSuccess(data);
                        }
                        else if (data.ucActType == 10)
                        {
                            CData.item.SellItemSuccess(data);
                        }
                        else if (data.ucActType == 11)
                        {
                            CData.item.DiscardItemSync(data);
                            // Discarding while the player is in the mine map also raises the
                            // string-named event ActMinDigSuccessRefreshPick. Outside the mine map
                            // only the item store is updated.
                            if (CData.social.IsInMinMap())
                            {
                                EventDispatcher.GameWorld.DispatchEvent("ActMinDigSuccessRefreshPick");
                            }
                        }
                        else if (data.ucActType == 16)
                        {
                            CData.item.UnEquipItemSuccess(data);
                            CItemUnitData ins_card = CData.item.GetItemByID(data.nItemID);
                            // The general to check is taken from the packet, with a fallback to
                            // the card. Example: nGeneralsID 0 and a card nSaverID of 42 make
                            // CheckLoseFate run for general 42, while a non-zero nGeneralsID such
                            // as 17 is used as is. UnEquipItemSuccess runs before the card is
                            // looked up.
                            long nGeneralsID = data.nGeneralsID;
                            if (nGeneralsID == 0) //特殊处理，竞技场装备卸下用的
                            {
                                nGeneralsID = ins_card.nSaverID;
                            }
                            CData.role.CheckLoseFate(nGeneralsID, data.nItemID, data.ucActType);
                        }
                        else if (data.ucActType == 1)
                        {
                            CData.item.UpgradeStarItemSuccess(data);
                            CData.role.CheckRoleFateActiveByRole();
                        }
                        else if (data.ucActType == 12)
                        {
                            CData.item.DownStarItemSuccess(data);
                            // After a star downgrade, the general always comes from the card's
                            // nSaverID. The packet's nGeneralsID is not read in this branch.
                            CItemUnitData ins_card = CData.item.GetItemByID(data.nItemID);
                            CData.role.CheckLoseFate(ins_card.nSaverID, data.nItemID, data.ucActType);
                        }
                        else if (data.ucActType == 2)
                        {
                            CData.item.UpgradeStarItemFail(data);
                        }
                        else if (data.ucActType == 3)
                        {
                            CData.item.UpgradeStrengthItemSuccess(data);
                        }
                        else if (data.ucActType == 4)
                        {
                            CData.item.UpgradeStrengthItemFail(data);
                        }
                        else if (data.ucActType == 5)
                        {
                            CData.item.UpgradeStrengthItemToTopSuccess(data);
                        }
                        else if (data.ucActType == 6)
                        {
                            CData.item.StrengthItemOneKey(data);
                        }
                        else if (data.ucActType == (int)ITEM_ACT_TYPE.ITEM_ACT_TYPE_ADVANCE_QUALITY_SUCCESS)
                        {
                            CData.item.UpgradeQualityItemSuccess(data);
                        }
                        else if (data.ucActType == (int)ITEM_ACT_TYPE.ITEM_ACT_TYPE_ADVANCE_QUALITY_FAIL)
                        {
                            CData.item.UpgradeQualityItemFail(data);
                        }
                        else if (data.ucActType == (int)(ITEM_ACT_TYPE.ITEM_ACT_TYPE_ACTIVE_TREASURE))
                        {
                            CData.item.ActiveTreasureSuccess(data);
                            CData.role.CheckRoleFateActiveByRole();
                        }
                        else if (data.ucActType == (int)(ITEM_ACT_TYPE.ITEM_ACT_TYPE_UPGRADE_TREASURE))
                        {
                            CData.item.UpgradeTreasureLevelSuccess(data);
                            CData.role.CheckRoleFateActiveByRole();
                        }
                        else if (data.ucActType == (int)(ITEM_ACT_TYPE.ITEM_ACT_TYPE_BREACH))
                        {
                            CData.item.UpdateTreasureBreachTimes(data);
                        }
                        // Runs after every MSG_ITEM message, including act types that matched no
                        // branch, because it sits outside the if chain.
                        Utils.UpdatePeerageFlag();
                        break;
                    }
                case MSGID_TYPE.MSG_LUCKY_DRAW_OPT:
                    {
                        // Draw type 1 and DRAW_ITEM_FAST store nTime in nDrawItemFreeTime.
                        // NORMAL_ROLE and DRAW_ROLE_FAST store it in nDrawGeneralsFreeTime. Each
                        // of these four then raises syncPlayerInfo. The other named types raise
                        // their own events, and any type not listed goes to
                        // ShowLuckyDrawAwardCommonPrize instead.
                        stLuckyDrawOpt data = NetMsgFactory.parseLuckyDrawOpt(msg);
                        if (data.nLuckyDrawType == 1) //Draw Item
                        {
                            CData.playerInfo.nDrawItemFreeTime = data.nTime;
                            EventDispatcher.GameWorld.DispatchEvent(EventName.syncPlayerInfo);
                        }
                        else if (data.nLuckyDrawType == (int)LUCKY_DRAW_TYPE.LUCKY_DRAW_TYPE_NORMAL_ROLE)
                        {
                            CData.playerInfo.nDrawGeneralsFreeTime = data.nTime;
                            EventDispatcher.GameWorld.DispatchEvent(EventName.syncPlayerInfo);
                        }
                        else if (data.nLuckyDrawType == (int)LUCKY_DRAW_TYPE.LUCKY_DRAW_TYPE_DRAW_ROLE_FAST)
                        {
                            CData.playerInfo.nDrawGeneralsFreeTime = data.nTime;
                            EventDispatcher.GameWorld.DispatchEvent(EventName.syncPlayerInfo);
                        }
                        else if (data.nLuckyDrawType == (int)LUCKY_DRAW_TYPE.LUCKY_DRAW_TYPE_DRAW_ITEM_FAST)
                        {
                            CData.playerInfo.nDrawItemFreeTime = data.nTime;
                            EventDispatcher.GameWorld.DispatchEvent(EventName.syncPlayerInfo);
                        }
                        else if (data.nLuckyDrawType == (int)LUCKY_DRAW_TYPE.LUCKY_DRAW_TYPE_TREASURE_ICON)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strTypeTreasureChallengeLuckDraw, data);
                        }
                        else if (data.nLuckyDrawType == (int)LUCKY_DRAW_TYPE.LUCKY_DRAW_TYPE_CORP)
                        {
                            CData.playerInfo.QueryFunUsersInfo();
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strCorpGiftLuckDraw, data);
                        }
                        else if (data.nLuckyDrawType == (int)LUCKY_DRAW_TYPE.LUCKY_DRAW_TYPE_OPERATE_CIRCLE_EMONEY)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strOperateLuckDrawCricleEmoney, data);//for operate circle
                        }
                        else if (data.nLuckyDrawType == (int)LUCKY_DRAW_TYPE.LUCKY_DRAW_TYPE_OPERATE_CIRCLE_COIN)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strOperateLuckDrawCricleCoin, data);//for operate circle
                        }
                        else if (data.nLuckyDrawType == (int)LUCKY_DRAW_TYPE.LUCKY_DRAW_TYPE_ACTIVE_AWAKE_EMONEY ||
                            data.nLuckyDrawType == (int)LUCKY_DRAW_TYPE.LUCKY_DRAW_TYPE_ACTIVE_AWAKE_COIN)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strOperateActiveAwakeBox, data);//for active
                        }
                        else
                        {
                            CGlobalData.ShowLuckyDrawAwardCommonPrize(data);
                        }
                        // Raised for every draw type after the type-specific branch. A listener on
                        // luckyDrawOpt therefore sees all draws, including ones already reported
                        // through a specific event.
                        EventDispatcher.GameWorld.DispatchEvent(EventName.luckyDrawOpt, data);

                        CData.role.QueryPhalanx();//这些特顾抽奖都会导致阵法的被动属性加成的改变，所以重新查一下
                        break;
                    }
                case MSGID_TYPE.MSG_STRENGTH_OPT:
                    {
                        // Two independent if chains run on the same ucOperateType. Example: 7
                        // fails the tests for 0 and 6 and enters the "!= 1" block, where 2, 3 and
                        // 4 do not match; the second chain then matches 7 and raises
                        // proactiveBuySuccess. Code 1 matches nothing in either chain. Codes 2 to
                        // 4 are handled only by the first chain, and 5, 7 and 8 only by the
                        // second.
                        stStrengthOpt data = NetMsgFactory.parseStrengthOpt(msg);
                        if (data.ucOperateType == 0) //buy power
                        {
                            // A buy (0) increments the local count, while a query (6) overwrites
                            // it with ucData1. The proactive pair, 7 and 8, follows the same
                            // pattern with buyProactiveTimes.
                            CData.buyData.BuyStrenthTimesPlus();
                            EventDispatcher.GameWorld.DispatchEvent("strengthBuySuccess", data);
                        }
                        else if (data.ucOperateType == 6) //query the buy times
                        {
                            CData.buyData.buyStrenthTimes = data.ucData1;
                            EventDispatcher.GameWorld.DispatchEvent("strengthQueryBuyTimes", data);
                        }
                        else if (data.ucOperateType != 1)
                        {
                            if (data.ucOperateType == 2) //present over
                            {
                                EventDispatcher.GameWorld.DispatchEvent("strengthPresentOver", data);
                            }
                            else if (data.ucOperateType == 3)
                            {
                                //存储当前领取状态,				
                                CData.playerInfo.wanHuaYanData.Update(data);

                                EventDispatcher.GameWorld.DispatchEvent("strengthPresentQueryStatus", data);
                            }
                            else if (data.ucOperateType == 4)
                            {
                                EventDispatcher.GameWorld.DispatchEvent("strengthPresentGet", data);
                            }
                        }

                        if (data.ucOperateType == 7) //buy power
                        {
                            CData.buyData.BuyProactiveTimesPlus();
                            EventDispatcher.GameWorld.DispatchEvent("proactiveBuySuccess", data);
                        }
                        else if (data.ucOperateType == 8) //query the buy times
                        {
                            CData.buyData.buyProactiveTimes = data.ucData1;
                            EventDispatcher.GameWorld.DispatchEvent("proactivehQueryBuyTimes", data);
                        }
                        else if (data.ucOperateType == 5)
                        {
                            EventDispatcher.GameWorld.DispatchEvent("proactivehPresentRepair");
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_ACTION:
                    {
                        // Action notifications are keyed by ucAction against MSG_ACTION values.
                        // Most branches copy nData, sometimes together with nDataAddition, into
                        // one store field or method. Only the city-task-over and weibo branches
                        // raise events, and the offline notice shows the loginFailByCheat tip.
                        stAction data = NetMsgFactory.parseAction(msg);
                        if (data.ucAction == (int)MSG_ACTION.MSG_ACTION_HEART_BEAT)
                        {
                            CData.playerInfo.SyncActionHeartBeat(data.nData);
                        }
                        else if (data.ucAction == (int)MSG_ACTION.MSG_ACTION_SERVER_RUN_DAY)
                        {
                            CData.playerInfo.UpdateServerRunDay(data.nData, data.nDataAddition);
                        }
                        else if (data.ucAction == (int)MSG_ACTION.MSG_ACTION_CITY_TASK_OVER)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strActCityTaskSync);
                        }
                        else if (data.ucAction == (int)MSG_ACTION.MSG_ACTION_AUTO_BATTLE)
                        {
                            // The auto-battle state is a plain assignment with no event, so
                            // anything showing it must read nAutoBattle itself.
                            CData.playerInfo.nAutoBattle = data.nData;
                        }
                        else if (data.ucAction == (int)MSG_ACTION.MSG_ACTION_LOGIN_DATA_END)
                        {
                            //登录的时候会触发查询数据，
                            //但PlayerInfo没有存储时间
                            //在这里触发其实相当于说明其他数据也都准备好了，
                            //时间也应该给出才对
                            CData.playerInfo.SyncActionLoginQueryEnd();
                        }
                        else if (data.ucAction == (int)MSG_ACTION.MSG_ACTION_WEIBO)
                        {
                            CData.playerInfo.UpdateFunUserTimes(data.nData, data.nDataAddition);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strCommonFunUsersSync);
                        }
                        else if (data.ucAction == (int)MSG_ACTION.MSG_ACTION_EQUIP_ID_LIST)
                        {
                            CData.item.AwardNewItem(data.nData);
                        }
                        else if (data.ucAction == (int)MSG_ACTION.MSG_ACTION_BATTLE_FLAG)
                        {
                            CData.playerInfo.SyncLoginBattleFlag(data.nData);
                        }
                        else if (data.ucAction == (int)MSG_ACTION.MSG_ACTION_RECONNECT_SERVER_TIMEOUT)
                        {
                            CData.playerInfo.ReconnectServerTimeOut();
                        }
                        else if (data.ucAction == (int)MSG_ACTION.MSG_ACTION_MASTER_POTION_HEAL_CHANGE)
                        {
                            CData.cityInfo.nCityMasterPotionHeal = data.nData;
                        }
                        else if (data.ucAction == (int)MSG_ACTION.MSG_ACTION_GUILD_WAR_BATTLE_GAIN_SCORE)
                        {
                            CData.guildwar.nGuildWarBattleGainScore = data.nData;
                        }
                        else if (data.ucAction == (int)MSG_ACTION.MSG_ACTION_NTF_TO_CLIENT_OFFLINE)
                        {
                            CUIPanelContral.ShowTipByKey("loginFailByCheat");
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_DUPLICATE_OPT:
                    {
                        // Code 0 hides the loading panel. Codes 1 to 6 update the duplicate store
                        // or raise events directly. Code 7 is excluded by the "!= 7" test and does
                        // nothing. Codes 8 to 18 are handled in the nested chain, and codes
                        // without a branch are ignored.
                        stDuplicateOpt data = NetMsgFactory.parseDuplicateOpt(msg);
                        if (data.ucType == 0)//mapinfo query over
                        {
                            CUIManager.singleton.HidePanelLoadingPanel();
                        }
                        else if (data.ucType == 1)
                        {
                            CData.duplicate.BuyNormalDuplicateFightTimes(data.nDuplicateID);
                            EventDispatcher.GameWorld.DispatchEvent(CBuyDataEvent.EventName.BuyNormalDuplicateTimesSucc);
                        }
                        else if (data.ucType == 2)
                        {
                            // The normal (2) and essence (3) step syncs both refresh the peerage
                            // flag afterwards.
                            CData.duplicate.SyncNormalDuplicateStep(data);
                            Utils.UpdatePeerageFlag();
                        }
                        else if (data.ucType == 3)
                        {
                            CData.duplicate.SyncEssenceDuplicateStep(data);
                            Utils.UpdatePeerageFlag();
                        }
                        else if (data.ucType == 4)
                        {
                            CData.duplicate.UpdateDuplicateBuyTimes(data.nDuplicateID, data.nData1);

                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.QueryDuplicateTimes);
                        }
                        else if (data.ucType == 5)
                        {
                            CData.duplicate.UpdateDuplicateFigthTimes(data.nDuplicateID, data.nData1);

                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.SyncDuplicateTimes, data.nDuplicateID);
                        }
                        else if (data.ucType == 6)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.DuplicateAutoFight, data.nData1);
                        }
                        else if (data.ucType != 7)
                        {//extend
                            // Code 8 stores the step and then the times pair (nData1, nData2)
                            // before the query event is raised.
                            if (data.ucType == 8) //MilitrayDuplicate 
                            {
                                CData.duplicate.SyncMilitrayDuplicateStep(data);
                                CData.duplicate.UpdateMilitrayDuplicateTimes(data.nData1, data.nData2);

                                EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.eventQueryMilitrayDuplicateStep);
                            }
                            else if (data.ucType == 13)
                            {
                                CData.duplicate.UpdateMilitrayDuplicateHighestLevel(data);
                                EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.eventQueryHistoryHighestRankDuplicateStep);
                            }
                            else if (data.ucType == 9) //query reset over
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.eventMilitrayDuplicateReset);
                            }
                            else if (data.ucType == 10) //buy reset times success
                            {
                                CData.duplicate.QueryMilitrayDuplicateStep();

                                EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.eventMilitrayDuplicateBuyResetTimeSuccess);
                            }
                            else if (data.ucType == 14) //SweeooAllNMRQDuplicate
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.event_militray_duplicate_sweep);
                            }
                            else if (data.ucType == 11) //open treasure box
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.OpenDuplicateTreasureBoxSucc, data.nDuplicateID, data.nData1);
                            }
                            else if (data.ucType == 15) //reset expedition dup step
                            {
                                // Reset (15) and query (16) both sync expedition data and take
                                // nExpeditionDuplicateResetTimes from the player's fun-user time
                                // table, not from the packet. Only the query also stores nData2 as
                                // nExpeditionHighestID.
                                CData.duplicate.SyncExpeditionDuplicateData(data);

                                CData.duplicate.nExpeditionDuplicateResetTimes = CData.playerInfo.GetFunUserTime((int)eFunUserTimesType.FUN_USER_TIMES_RESET_EXPEDITION_DUPLICATE);

                                EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.event_reset_expedition_duplicate_step, data);
                            }
                            else if (data.ucType == 16) //query expedition dup step
                            {
                                CData.duplicate.SyncExpeditionDuplicateData(data);

                                CData.duplicate.nExpeditionDuplicateResetTimes = CData.playerInfo.GetFunUserTime((int)eFunUserTimesType.FUN_USER_TIMES_RESET_EXPEDITION_DUPLICATE);

                                CData.duplicate.nExpeditionHighestID = data.nData2;

                                EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.event_query_expedition_duplicate_step, data);
                            }
                            else if (data.ucType == 18)
                            { //sweep expedition dup
                                EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.event_sewwp_expedition_duplicate, data.nDuplicateID);
                            }
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_DUPLICATE_STAR:
                    {
                        // The star data goes to SyncDuplicateStar with no end-flag check and no
                        // event.
                        stDuplicateStar data = NetMsgFactory.parseDuplicateStar(msg);
                        CData.duplicate.SyncDuplicateStar(data);
                        break;
                    }
                case MSGID_TYPE.MSG_MAIL_OPT:
                    {
                        // Extract (2) and delete (3) both remove the mail keyed by nDataAddition
                        // before raising their event, so listeners run after it has left the
                        // store. Other act types are ignored.
                        stMailOpt data = NetMsgFactory.parseMailOpt(msg);
                        if (data.ucActType == 2)//extract
                        {
                            CData.mail.DelMailData(data.nDataAddition);//操作完了把数据删除

                            EventDispatcher.GameWorld.DispatchEvent(CMailEvent.EventName.actMailExtract, data);
                        }
                        else if (data.ucActType == 3)//delete
                        {
                            CData.mail.DelMailData(data.nDataAddition);

                            EventDispatcher.GameWorld.DispatchEvent(CMailEvent.EventName.actMailDelete, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_MAIL_BRIEF_LIST:
                    {
                        // The brief list may span several packets. Entries are appended one by
                        // one, and only the packet with ucEndFlag 1 raises actMailListQuery, with
                        // a null argument.
                        stMailList data = NetMsgFactory.parseMailList(msg);
                        foreach (stMailListSub stData in data.lstList)
                        {
                            CData.mail.AppendMailData(stData);
                        }
                        if (data.ucEndFlag == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CMailEvent.EventName.actMailListQuery, null);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_MAIL_INFO:
                    {
                        // The detail is stored first, then sent along with the event.
                        stMailInfo data = NetMsgFactory.parseMailInfo(msg);
                        CData.mail.AppendMailDetailData(data);

                        EventDispatcher.GameWorld.DispatchEvent(CMailEvent.EventName.actMailInfo, data);
                        break;
                    }
                case MSGID_TYPE.MSG_CHATBROADCAST:
                    {
                        // Broadcast chat is only recorded here; no event is raised.
                        stChatBroadcast data = NetMsgFactory.parseChatBroadcast(msg);
                        CData.playerInfo.AddChatBroadcast(data);
                        break;
                    }
                case MSGID_TYPE.MSG_GENERALS_ESTABLISH:
                    {
                        // Type 2 passes only nGeneralsID1. Type 4 is the only type that raises an
                        // event. Types 6 to 11 inclusive go to the league store: for example 8 is
                        // handled there, while 5 and 12 fall through unhandled.
                        stGeneralsEstablish data = NetMsgFactory.parseGeneralsEstablish(msg);
                        if (data.ucType == 1)
                        {
                            // The layout is synced first, then its force is queried.
                            CData.role.SyncDuplicateEstablish(data);

                            CData.role.QueryDuplicateEstablishForce();
                        }
                        else if (data.ucType == 2)
                        {
                            CData.role.SyncTeamBossEstablish(data.nGeneralsID1);
                        }
                        else if (data.ucType == 3)
                        {
                            CData.role.SyncMiliDupEstablish(data);
                        }
                        else if (data.ucType == 4)
                        {
                            CData.role.SyncArenaEstablish(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strArenaEstablishSync);
                        }
                        else if ((data.ucType >= 6) && (data.ucType <= 11))//Update League
                        {
                            CData.martialArts.UpdateLeagueEstablish(data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CHAPTER_REWARD:
                    {
                        // Codes 0 and 1 run the same store update and differ only in the event
                        // they raise.
                        stChapterReward data = NetMsgFactory.parseChapterReward(msg);
                        if (data.ucActType == 0)
                        {
                            CData.duplicate.UpdateDuplicateRewardStatus(data);

                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.chapterRewardQuery, data);
                        }
                        else if (data.ucActType == 1) //Award
                        {
                            CData.duplicate.UpdateDuplicateRewardStatus(data);

                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.chapterRewardaAward, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_GENERALS_ATTRIBUTE:
                    {
                        // Attribute data goes straight to the role store without an event.
                        stRoleAttribute data = NetMsgFactory.parseRoleAttribute(msg);
                        CData.role.RoleAttributeSync(data);
                        break;
                    }
                case MSGID_TYPE.MSG_GENERALS_FRAGMENT_LIST_INFO:
                    {
                        // The fragment list follows the multi-packet pattern, and the end event
                        // carries null.
                        stRoleFragmentListInfo data = NetMsgFactory.parseRoleFragmentListInfo(msg);
                        foreach (stRoleFragmentListInfoSub stData in data.lstList)
                        {
                            CData.role.AppendRoleFragmentListInfo(stData);
                        }
                        if (data.ucEndFlag == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.generalsFragmentListSync, null);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_PLAYER_ATTRIB_CHANGE:
                    {
                        stPlayerAttribChange data = NetMsgFactory.parsePlayerAttribChange(msg);
                        CData.playerInfo.SyncPlayerInfo(data);
                        break;
                    }
                case MSGID_TYPE.MSG_ITEM_TYPE_COMPOSE:
                    {
                        // Both act-type branches are empty, so this message is parsed and then
                        // ignored.
                        stItemTypeCompose data = NetMsgFactory.parseItemTypeCompose(msg);
                        if (data.ucActType == 0) //分解，合成等各自抛消息
                        {

                        }
                        else if (data.ucActType == 1)//合成
                        {
                        }
                        break;
                    }//this is the apply friend list
                case MSGID_TYPE.MSG_QUERY_FRIEND_APPLY_LIST:
                    {
                        // Each packet goes to SetFriendApplyInfo. This reply uses bEndFlag, not
                        // ucEndFlag, as its end marker.
                        stFriendApplyAllInfo data = NetMsgFactory.parseFriendApplyInfo(msg);
                        CData.userRelation.SetFriendApplyInfo(data);
                        if (data.bEndFlag == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CUserRelationEvent.EventName.strActQueryFriendApplyList);
                        }

                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_BATTLE:
                    {
                        // Type 2 has an empty branch. Types 1, 3 and 4 only raise guild war events
                        // and store nothing.
                        stCorpsBattle data = NetMsgFactory.parseCorpsBattle(msg);
                        if (data.ucType == 1) //宣战
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_corps_declare_war);
                        }
                        else if (data.ucType == 2)//corps battle start
                        {

                        }
                        else if (data.ucType == 3)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_guild_war_attack_tower_fail_no_defender);
                        }
                        else if (data.ucType == 4)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_guild_war_map_set_flag);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_CASTLES_LIST:
                    {
                        stCorpsCastleList data = NetMsgFactory.parseCorpsCastleList(msg);
                        // Set before the type check, so every castle-list packet updates
                        // ucGuildWarOccupyFlag, whatever its ucType.
                        CData.guildwar.ucGuildWarOccupyFlag = data.ucOccupyFlag;//all的协议能得到全局变量，single的协议得不到，这样合理

                        // Both list kinds are written through UpdateCorpsCastleInfo. They differ
                        // only in which event the end packet raises.
                        if (data.ucType == 1) //all corps
                        {
                            CData.guildwar.UpdateCorpsCastleInfo(data);

                            if (data.ucEndFlag == 1)
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_query_corps_all_castles_list_info);
                            }
                        }
                        else if (data.ucType == 2)//single corps
                        {
                            CData.guildwar.UpdateCorpsCastleInfo(data);//存入的时候沿用all的，因为比较方便

                            if (data.ucEndFlag == 1)
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_query_single_corps_single_castles_list_info);
                            }
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_BATTLE_TOWER_GUARD:
                    {
                        // Each ucType has its own store method. The end packet of types 1 and 3
                        // passes ucTowerID cast to int, while type 2 raises its event with no
                        // argument.
                        stCorpsBattleTowerGuard data = NetMsgFactory.parseCorpsBattleTowerGuard(msg);
                        if (data.ucType == 1) //single guard battle找到
                        {
                            CData.guildwar.UpdateGuildWarTowerData(data);

                            if (data.ucEndFlag == 1)
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_query_guild_war_single_tower_guard, (int)data.ucTowerID);
                            }
                        }
                        else if (data.ucType == 2) //get my battle data找到所有守卫相关的
                        {
                            CData.guildwar.UpdateMyAllGuardData(data);

                            if (data.ucEndFlag == 1)//single 协议的结束flag只能表示当前系统的城堡列表传入完毕，不能表示数据传送完毕
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_query_guard_war_my_all_guard);
                            }
                        }
                        else if (data.ucType == 3)//send order 下章将守卫找到
                        {
                            CData.guildwar.UpdateGuildWarTowerGuardData(data);

                            if (data.ucEndFlag == 1)
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_update_guild_war_single_tower_guard, (int)data.ucTowerID);
                            }
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_BATTLE_GENERALS_OPT:
                    {
                        // Results 1 to 5 only map to guild war events; no state changes.
                        stCorpsBattleGeneralsOpt data = NetMsgFactory.parseCorpsBattleGeneralsOpt(msg);
                        if (data.ucType == 1) //set
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_set_guild_war_battle_generals_success);
                        }
                        else if (data.ucType == 2)//retreat
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_retreat_guild_war_battle_generals_success);
                        }
                        else if (data.ucType == 3)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_retreat_guild_war_battle_generals_fail);
                        }
                        else if (data.ucType == 4)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_set_guild_war_battle_generals_fail);
                        }
                        else if (data.ucType == 5)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_set_corps_battle_generals_not_owner_fail);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_BATTLE_SCORE_LIST:
                    {
                        // Every packet updates the score board, and the event waits for the end
                        // flag.
                        stCorpsBattleScoreList data = NetMsgFactory.parseCorpsBattleScoreList(msg);
                        CData.guildwar.UpdateScoreboardData(data);

                        if (data.ucEndFlag == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_query_guild_war_score_board_success);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_BATTLE_OVER:
                    {
                        // The battle-over data is stored first, and the broadcast event carries
                        // nothing, so listeners read the data from CData.guildwar. Tower owner
                        // info, player score list and battle report below follow the same
                        // store-then-notify shape without an end flag.
                        stCorpsBattleOver stData = NetMsgFactory.parseCorpsBattleOver(msg);
                        CData.guildwar.UpdateBattleOVerData(stData);

                        EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_broadcast_guild_war_over);
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_BATTLE_TOWER_OWNER_INFO:
                    {
                        stCorpsBattleTowerOwnerInfo stData = NetMsgFactory.parseCorpsBattleTowerOwnerInfo(msg);

                        CData.guildwar.UpdateTowerOwnerInfo(stData);

                        EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_query_guild_war_tower_brief_info);
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_BATTLE_PLAYER_SCORE_LIST:
                    {
                        stCorpsBattlePlayerScoreList stData = NetMsgFactory.parseCorpsBattlePlayerScoreList(msg);
                        CData.guildwar.UpdatePlayerScoreboardData(stData);

                        EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_query_guild_war_player_score_board_success);
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_BATTLE_REPORT:
                    {
                        stCorpsBattleReport stData = NetMsgFactory.parseCorpsBattleReport(msg);
                        CData.guildwar.UpdateBattleReportData(stData);

                        EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_guild_war_receive_battle_report);
                        break;
                    }
                case MSGID_TYPE.MSG_USER_RELATION_OPT://friend operation
                    {
                        // Operations 1 and 2 add or remove a friend (relation type 0) or a
                        // blacklist entry (relation type 1), and blacklist changes are mirrored
                        // into the chat shield list. Other codes show tips, raise events, or query
                        // the relation and apply lists again.
                        stUserRelationInfo data = NetMsgFactory.parseUserRelationInfo(msg);

                        //1 add friend,2 remove friend,3 query op target is friend or not
                        if (data.ucOperate == 1)
                        {
                            if (data.ucRelationType == 0)//friend
                            {
                                CData.userRelation.AddFriend(data);
                                CData.userRelation.AddFriendSuccess();
                            }
                            else if (data.ucRelationType == 1)//blacklist
                            {
                                CData.userRelation.AddBlackRelation(data);
                                CUIPanelContral.ShowTipByKey("friend_add_black_success");
                                //在聊天系统的接口屏蔽
                                CData.playerInfo.ShieldUser(data.targetUserID);
                            }

                            // Outside the relation-type test, so this fires for every add result,
                            // including relation types other than 0 and 1.
                            EventDispatcher.GameWorld.DispatchEvent(CUserRelationEvent.EventName.actUserRelationAddFriend, data);
                        }
                        else if (data.ucOperate == 2)
                        {
                            if (data.ucRelationType == 0)//friend
                            {
                                CData.userRelation.DelFriend(data.targetUserID);
                            }
                            else if (data.ucRelationType == 1)//blacklist
                            {
                                CData.userRelation.DelBlackRelation(data.targetUserID);
                                //在聊天系统的接口解除屏蔽
                                CData.playerInfo.UnShieldUser(data.targetUserID);
                            }

                            // Like the add case, this removal event fires whatever the relation
                            // type.
                            EventDispatcher.GameWorld.DispatchEvent(CUserRelationEvent.EventName.actUserRelationDelFriend, data);
                        }
                        else if (data.ucOperate == 3)
                        {
                            CData.userRelation.AddUserStrangerMap(data);

                            EventDispatcher.GameWorld.DispatchEvent(CUserRelationEvent.EventName.actUserRelationToTarget, data);
                        }
                        else if (data.ucOperate == 4)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CUserRelationEvent.EventName.actUserRelationOtherAdd, data);
                        }
                        else if (data.ucOperate == 9)//add friend apply list  //好友邀请
                        {
                            // Code 9 acts only when targetUserID is this account: the apply event
                            // is raised and the apply list queried again. For any other target,
                            // only a tip is shown.
                            if (data.targetUserID != CData.playerInfo.nAccountID)
                            {
                                CUIPanelContral.ShowTipByKey("corp_invite_member_state_0");
                            }
                            else
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CUserRelationEvent.EventName.strHaveFriendApply, data);
                                CData.userRelation.QueryFriendApplyList();
                            }
                        }
                        else if (data.ucOperate == 19 || data.ucOperate == 20 ||
                            data.ucOperate == 14 || data.ucOperate == 15)//邀请被拒绝,被通过，直接重新查就行了;昵称被修改
                        {
                            // Codes 19, 20, 14 and 15 carry no state to apply. The relation list
                            // and the apply list are both fetched again instead.
                            CData.userRelation.GetUserRelationList();
                            CData.userRelation.QueryFriendApplyList();
                        }
                        else if (data.ucOperate == 10) //add friend apply list fail since the list is full
                        {
                            CUIPanelContral.ShowTipByKey("friend_apply_fail_full");
                        }
                        else if (data.ucOperate == 11 || data.ucOperate == 12)//add friend failed,leave a sign on add target is full or add target is in black list
                        {
                            CUIPanelContral.ShowTipByKey("friend_friend_fail_full");
                        }
                        else if (data.ucOperate == 5 || data.ucOperate == 6)
                        {
                            // The tip appears only when targetUserID is someone else, but the
                            // relation list is queried again in both cases.
                            if (data.targetUserID != CData.playerInfo.nAccountID)//receve someboby's flower
                            {
                                CUIPanelContral.ShowTipByKey("friend_sent_power_finish_one");
                            }
                            CData.userRelation.GetUserRelationList();
                        }
                        else if (data.ucOperate == 7 || data.ucOperate == 8)
                        {
                            // The tip text comes from the friend_sent_power_all_power format
                            // string, filled with nTargetUserVip.
                            string strTip = CConfig.CString.FormatStr("friend_sent_power_all_power", data.nTargetUserVip);
                            CUIPanelContral.ShowTip(strTip);
                            CData.userRelation.GetUserRelationList();
                        }
                        else if (data.ucOperate == (int)eUserRelationOptType.USER_RELATION_OPT_ADD_IS_BLACK)
                        {
                            CUIPanelContral.ShowTipByKey("friend_is_black");
                        }
                        else if (data.ucOperate == (int)eUserRelationOptType.USER_RELATION_OPT_ADD_ALREADY_BLACK)
                        {
                            CUIPanelContral.ShowTipByKey("friend_already_is_black");
                        }
                        //delete from black list successfully
                        else if (data.ucOperate == (int)eUserRelationOptType.USER_RELATION_OPT_DEL_BLACK_CLEAR_ALL)
                        {
                            CUIPanelContral.ShowTipByKey("friend_del_all_black_success");
                            //在聊天系统的接口解除屏蔽
                            CData.userRelation.ClearAllBlackRelation();
                            // Clearing the whole blacklist empties both the relation store and the
                            // chat shield list. The delete event is then reused so the same
                            // listeners refresh.
                            CData.playerInfo.ClearAllShieldUser();
                            EventDispatcher.GameWorld.DispatchEvent(CUserRelationEvent.EventName.actUserRelationDelFriend, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_USER_RELATION://get friend of blacklist
                    {
                        stUserRelationList data = NetMsgFactory.parseUserRelationList(msg);

                        // Friend packets raise the list event at the end flag. Blacklist packets
                        // never raise an event, and each of their entries is also shielded in
                        // chat.
                        if (data.ucRelationType == 0)//friend
                        {
                            foreach (stUserRelationInfo stData in data.userRelationList)
                            {
                                CData.userRelation.AddFriend(stData);
                            }

                            if (data.ucEndFlag == 1)
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CUserRelationEvent.EventName.actUserRelationListQuery, data);
                            }
                        }
                        else if (data.ucRelationType == 1)//black list
                        {
                            foreach (stUserRelationInfo stData in data.userRelationList)
                            {
                                CData.userRelation.AddBlackRelation(stData);

                                //在聊天系统的接口添加被屏蔽的角色ID列表
                                CData.playerInfo.ShieldUser(stData.targetUserID);
                            }
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_USER_INFO:
                    {
                        // Nothing is stored. Packets before the end flag are dropped, and only the
                        // packet with ucEndFlag 1 reaches listeners through actUserInfoQuery.
                        stUserRelationList data = NetMsgFactory.parseQueryUserInfo(msg);
                        if (data.ucEndFlag == 1)//加载结束
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CUserRelationEvent.EventName.actUserInfoQuery, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_RECHARGE_BUY_SUCCESS:
                    {
                        stRechargeBuySuccess data = NetMsgFactory.parseRechargeBuySuccess(msg);

                        // The recharge id, amount and order id go to the SDK layer first. The same
                        // id and amount then go out in strRechargeBuySuccess.
                        CSDKInterface.singleton.PayToTheAccount(data.nRechargeID, data.nEMoney, data.strOrderID);

                        EventDispatcher.GameWorld.DispatchEvent(EventName.strRechargeBuySuccess, data.nRechargeID, data.nEMoney);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_RANK_REC:
                    {
                        stRankList data = NetMsgFactory.parseRankList(msg);

                        // Every rank packet is added. At the end flag, listeners receive the rank
                        // type, not the data.
                        CData.rankData.AddRank(data);

                        if (data.ucEndFlag == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CRankEvent.EventName.actRankQuery, data.ucRankType);
                        }

                        // One-shot capture: while isSaveCostNeedChange is set, the first rank
                        // packet to arrive copies its currentRank and typeValue into CGlobalData
                        // and clears the flag. Later packets, even from the same query, do not
                        // overwrite those values.
                        if (CGlobalData.isSaveCostNeedChange)
                        {
                            CGlobalData.nSaveOpenSVRCostRank = data.currentRank;
                            CGlobalData.nSaveOpenSVRCost = data.typeValue;
                            CGlobalData.isSaveCostNeedChange = false;
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_SIGNIN_DAYS:
                    {
                        stSignInfo data = NetMsgFactory.parseSignInfo(msg);
                        // The sign info is stored, then raised under a plain string event name.
                        CData.playerInfo.UpdateSignInfo(data);

                        EventDispatcher.GameWorld.DispatchEvent("UpdateSignInfo", data);
                        break;
                    }
                case MSGID_TYPE.MSG_SIGNIN_DAYS:
                    {
                        stSignOpt data = NetMsgFactory.parseSignInDays(msg);
                        // Code 1 resets today's state with DealSignToday before DealDaySign.
                        // Make-up signing (3) calls only DealDaySign, and code 2 goes to
                        // DealDayContinueSign. All three events carry nSignDay.
                        if (data.ucActType == 1) //签到
                        {
                            //重置签到日
                            CData.playerInfo.DealSignToday();
                            //刷新签到信息
                            CData.playerInfo.DealDaySign(data.nSignAward);
                            EventDispatcher.GameWorld.DispatchEvent(CSignEvent.EventName.SignMonthSign, data.nSignDay);
                        }
                        else if (data.ucActType == 3)//补签
                        {
                            CData.playerInfo.DealDaySign(data.nSignAward);
                            EventDispatcher.GameWorld.DispatchEvent(CSignEvent.EventName.SignMonthReplenish, data.nSignDay);
                        }
                        else if (data.ucActType == 2)//领取奖励
                        {
                            CData.playerInfo.DealDayContinueSign(data.nSignAward);
                            EventDispatcher.GameWorld.DispatchEvent("UpdateSignDaysInfo", data.nSignDay);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_TASK_LIST:
                    {
                        stTaskList data = NetMsgFactory.parseTaskListData(msg);
                        // AddTask sees every task-list packet. The end packet then runs the list,
                        // day-state, growth-road and timed-task updates before the event and the
                        // peerage refresh.
                        CData.taskData.AddTask(data);

                        if (data.ucEndFlag == 1)
                        {
                            CData.taskData.UpdateTaskList(data.nDataAddition);
                            CData.taskData.UpdateDayTaskState();
                            CData.taskData.GetGrowUpRoadTaskList();
                            CData.taskData.UpdateSpecificTimesTask();
                            EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.actTaskListQuery, data);
                            Utils.UpdatePeerageFlag();
                        }

                        // This test is independent of the block above. Example: a final packet
                        // with nDataAddition 9 is added by AddTask, runs the end-of-list steps and
                        // actTaskListQuery, then is also added by AddRoadTask and raises
                        // GrowUpRoadTaskListQuery.
                        if (data.nDataAddition == 9)//每日成长路线
                        {
                            CData.taskData.AddRoadTask(data);
                            if (data.ucEndFlag == 1)
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.GrowUpRoadTaskListQuery, data);
                            }
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_TASK_OPT:
                    {
                        // Task results 1 to 9 are handled directly. Code 18 is excluded by the "!=
                        // 18" test and ignored, and codes 10 to 25 go to the nested chain. Codes
                        // 24 and 25 raise the same GrowUpRoadTaskAward event.
                        stTaskOpt data = NetMsgFactory.parseTaskOptData(msg);
                        if (data.ucActType == 1)//Complete
                        {
                            CData.taskData.CompleteTask(data);
                            EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.actCompleteTask, data);
                        }
                        else if (data.ucActType == 2)//Update
                        {
                            CData.taskData.UpdateTask(data);
                            EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.actUpdateTask, data);
                        }
                        else if (data.ucActType == 3)//Update Schedule
                        {
                            CData.taskData.UpdateTaskIntergarl(data);
                            EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.actUpdateTaskIntergarl, data);
                        }
                        else if (data.ucActType == 4)//Get Schedule Reward
                        {
                            CData.taskData.UpdateTaskIntergarlReward(data);
                            EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.actUpdateTaskIntergarlReward, data);
                        }
                        else if (data.ucActType == 5)//proactive task refresh
                        {
                            CData.taskData.UpdateTaskProcess(data);
                            EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.ActTaskProactivePointQuery, data);
                        }
                        else if (data.ucActType == 6)
                        {
                            CData.taskData.AddRefreshTime();
                            EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.ActTaskProactiveRefresh, data);
                        }
                        else if (data.ucActType == 7)
                        {
                            CData.taskData.GetReward(data.n64ActData);
                            EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.ActTaskProactiveAward, data);
                        }
                        else if (data.ucActType == 8)
                        {
                            CData.taskData.DropTask(data.n64ActData);
                            EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.ActTaskProactiveDrop, data.n64ActData);
                        }
                        else if (data.ucActType == 9)
                        {
                            CData.taskData.ProactiveTaskExecute(data.n64ActData);
                            EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.ActTaskProactiveExcute, data.n64ActData);
                        }
                        else if (data.ucActType != 18)
                        {
                            if (data.ucActType == 10) //map task event get
                            {
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strActTaskMapEventGet, data.n64ActData);
                            }
                            else if (data.ucActType == 11) //corps task quickly complete
                            {
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strActTaskCorpsQuicklyComplete, data);
                            }
                            else if (data.ucActType == 12)  //corps task quickly complete all
                            {
                                CData.playerInfo.QueryFunUsersInfo();
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strActTaskCorpsQuicklyCompleteAll, data);
                            }
                            else if (data.ucActType == 13) //query city task publish time
                            {
                                CData.taskData.UpdateCityTaskPublishTime(data.nData1, data.nData3);
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strActCityTaskPublishQuery, data);
                            }
                            else if (data.ucActType == 14)//Publish City Task
                            {
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strActCityTaskPublish, data.n64ActData);
                            }
                            else if (data.ucActType == 15)//cancel city task
                            {
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strActCityTaskCancel, data.n64ActData);
                            }
                            else if (data.ucActType == 16)//Accept City Task
                            {
                                CData.taskData.UpdateTask(data);
                                CUIPanelContral.ShowTipByKey("city_task_accept_task_success");
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strActCityTaskAccept, data.n64ActData);
                            }
                            else if (data.ucActType == 17)//try to complete not exist task
                            {
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strActCityTaskNoExist, data.n64ActData);
                            }
                            else if (data.ucActType == 19)//Drop City Task 未使用到
                            {
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strActCityTaskAcceptDrop, data.n64ActData);
                            }
                            else if (data.ucActType == 20)//refresh published task
                            {
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strActCityTaskPublishRefresh, data.n64ActData);
                            }
                            else if (data.ucActType == 21)//refresh alrerady received task 执行了之后任务消失啦。 //未使用到
                            {
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strActCityTaskAcceptRefresh, data.n64ActData);
                            }
                            else if (data.ucActType == 22)//acceotancce and public CityTask success
                            {
                                CData.playerInfo.QueryFunUsersInfo();//只有战功改变的
                            }
                            else if (data.ucActType == 24)
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.GrowUpRoadTaskAward, data);
                            }
                            else if (data.ucActType == 25)
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.GrowUpRoadTaskAward, data);
                            }
                            else if (data.ucActType == 23)
                            {
                                CData.taskData.QueryPublishCityTaskList();
                            }
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_SINGLE_BATTLE_MSG:
                    {
                        // START records the battle id through InitFightData. CONTENT, WIN and LOSE
                        // are acted on only when nBattleID equals CData.fight.GetBattleID(), so
                        // packets for any other battle are dropped.
                        stSingleBattle data = NetMsgFactory.parseSingleBattle(msg);
                        if (data.ucSetInfo == (int)eSingleBattleMsgOpType.SINGLE_BATTLE_MSG_OP_START)
                        {
                            CData.fight.InitFightData(data.ucType, data.ucBtFlag, data.nBattleID, data.nID);
                        }
                        else if (data.ucSetInfo == (int)eSingleBattleMsgOpType.SINGLE_BATTLE_MSG_OP_CONTENT)
                        {
                            if (data.nBattleID == CData.fight.GetBattleID())
                            {
                                CData.fight.AppendSingleBattleInfo(data.szbattleMsg);
                            }
                        }
                        else if (data.ucSetInfo == (int)eSingleBattleMsgOpType.SINGLE_BATTLE_MSG_OP_WIN)
                        {
                            if (data.nBattleID == CData.fight.GetBattleID())
                            {
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strBattleOverWin);
                            }
                        }
                        else if (data.ucSetInfo == (int)eSingleBattleMsgOpType.SINGLE_BATTLE_MSG_OP_LOSE)
                        {
                            if (data.nBattleID == CData.fight.GetBattleID())
                            {
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strBattleOverLose);
                            }
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_BATTLE_OTHER_OPT:
                    {
                        stBattleOtherOpt data = NetMsgFactory.parseBattleOtherOpt(msg);

                        // Both branches are empty; the message is parsed and nothing else happens.
                        if (data.ucActType == (int)eBattleOtherOptType.BATTLE_OTHER_OPT_HORSEFIGHT_SUCCESS)
                        {

                        }
                        else if (data.ucActType == (int)eBattleOtherOptType.BATTLE_OTHER_OPT_HORSEFIGHT_FAIL)
                        {

                        }
                        break;
                    }
                case MSGID_TYPE.MSG_VIP_LEV_REWARD:
                    {
                        // Query (0) and claim (1) both go through DealVipLevOptReturn and differ
                        // only in the event raised.
                        stVipOpt data = NetMsgFactory.parseVipRewardGetStatus(msg);
                        if (data.ucActType == 0)
                        {
                            CData.playerInfo.DealVipLevOptReturn(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.actDealQueryVipLevRewardGetStatusReturn, data);
                        }
                        else if (data.ucActType == 1)//领取奖励反馈
                        {
                            CData.playerInfo.DealVipLevOptReturn(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.actDealGetVipLevRewardReturn, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_OTHER_GENERALS_INFO:
                    {
                        stOthersGeneralsInfo data = NetMsgFactory.parseOtherGeneralsInfo(msg);
                        // Only the packet with ucEndFlag 1 is applied to nowDisplayOtherPlayer;
                        // earlier packets are parsed and discarded. The player-info case below
                        // follows the same rule but raises no event.
                        if (data.ucEndFlag == 1) //接收数据结束
                        {
                            CGlobalData.nowDisplayOtherPlayer.UpdateOtherPlayerRoleData(data);

                            EventDispatcher.GameWorld.DispatchEvent(EventName.actQueryOthersGeneralsInfo, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_OTHER_PLAYER_INFO:
                    {
                        stOthersPlayerInfo data = NetMsgFactory.parseOtherPlayerInfo(msg);
                        if (data.ucEndFlag == 1)
                        {
                            CGlobalData.nowDisplayOtherPlayer.UpdateOtherPlayerInfoData(data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_AWARD_COMMON_PRIZE:
                    {
                        // ShowAwardCommonPrize runs before the sync event goes out.
                        stAwardCommonPrize data = NetMsgFactory.parseAwardCommonPrize(msg);

                        CGlobalData.ShowAwardCommonPrize(data);

                        EventDispatcher.GameWorld.DispatchEvent(EventName.award_common_prize_sync, data);
                        break;
                    }
                case MSGID_TYPE.MSG_TIP_INFO:
                    {
                        // Only tip codes 1, 9 and 10 are handled; other codes are ignored.
                        stTipInfoOpt data = NetMsgFactory.parseTipInfo(msg);
                        if (data.nTipCode == 1)//聊天对象不存在
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CChatEvent.EventName.actChatUserNotExist, data);
                        }
                        else if (data.nTipCode == 10) //战斗发送消息失败，由于不在非战斗状态
                        {
                            CUIPanelContral.ShowTipByKey("fighting");
                        }
                        else if (data.nTipCode == 9)
                        {
                            CUIPanelContral.ShowTipByKey("tips_arean_fighting");

                        }
                        break;
                    }
                case MSGID_TYPE.MSG_ARENA_RANK_OPT:
                    {
                        // Win and lose both store nData as nFightTime. Lose also calls the
                        // no-argument UpdateArenaRank, while GET_MY_RANK calls the overload that
                        // takes the packet.
                        stArenaRankOpt data = NetMsgFactory.parseArenaRankOpt(msg);
                        if (data.ucActType == 1) // Buy Arena Fight Time
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.BuyArenaFightTime, data);//"BuyArenaFightTime"
                        }
                        else if (data.ucActType == 2)//StartArena Fight
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.StartArenaFight, data);
                        }
                        else if (data.ucActType == 3)//Arena fight error
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.ArenaFightError, data);
                        }
                        else if (data.ucActType == (int)eArenaRankOpInviteType.ARENA_RANK_OP_ACT_INVITE_CODE_FIGHT_WIN)
                        {
                            CData.arena.nFightTime = data.nData;
                            EventDispatcher.GameWorld.DispatchEvent(EventName.ArenaFightWin, data);
                        }
                        else if (data.ucActType == (int)eArenaRankOpInviteType.ARENA_RANK_OP_ACT_INVITE_CODE_FIGHT_LOSE)
                        {
                            CData.arena.nFightTime = data.nData;
                            CData.arena.UpdateArenaRank();
                            EventDispatcher.GameWorld.DispatchEvent(EventName.ArenaFightFail, data);
                        }
                        else if (data.ucActType == (int)eArenaRankOpInviteType.ARENA_RANK_OP_ACT_INVITE_CODE_YOUWHO_BEFORE_SWAP)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strCommonFunUsersSync);
                        }
                        else if (data.ucActType == (int)eArenaRankOpInviteType.ARENA_RANK_OP_ACT_INVITE_CODE_GET_MY_RANK)
                        {
                            CData.arena.UpdateArenaRank(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.UpdateArenaRank, data);
                        }//drawe ach prize
                        else if (data.ucActType == (int)eArenaRankOpInviteType.ARENA_RANK_OP_ACT_INVITE_CODE_DRAWE_ACH_PRIZE)
                        {
                            CData.arena.UpdateArenaAchPrizeRank(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.ActTypeDrawAchPrize, data);
                        }//drawe dayily prize
                        else if (data.ucActType == (int)eArenaRankOpInviteType.ARENA_RANK_OP_ACT_INVITE_CODE_DRAWE_DAILY_PRIZE)
                        {
                            CData.arena.UpdateArenaDayilyPrizeRank(data);
                            EventDispatcher.GameWorld.DispatchEvent(CArenaEvent.EventName.ActTypeDrawDayilyPrize, data.ucActType);
                        }
                        else if (data.ucActType == 12)
                        {
                            // Code 12 repeats the daily-prize handling. The event carries
                            // ucActType, so listeners can tell the two apart.
                            CData.arena.UpdateArenaDayilyPrizeRank(data);
                            EventDispatcher.GameWorld.DispatchEvent(CArenaEvent.EventName.ActTypeDrawDayilyPrize, data.ucActType);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_ARENA_RANK:
                    {
                        stArenaRank data = NetMsgFactory.parseArenaRank(msg);

                        // Rank info here, and the record list and competitor refresh below, each
                        // store the data and then pass it with the event.
                        CData.arena.UpdatePlayerArenaRankInfo(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.UpdateArenaRankInfo, data);//"UpdateArenaRankInfo"
                        break;
                    }
                case MSGID_TYPE.MSG_ARENA_RANK_REC:
                    {
                        stArenaRankRec data = NetMsgFactory.parseArenaRankRec(msg);

                        CData.arena.UpdateArenaRankRec(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.UpdateArenaRankRec, data);//"UpdateArenaRankRec"
                        break;
                    }
                case MSGID_TYPE.MSG_REFRESH_ARENA_RANK:
                    {//refresh arean competitor

                        stRefreshArenaRank data = NetMsgFactory.parseRefreshArenaRank(msg);
                        CData.arena.RefreshArenaCompetitor(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.RefreshArenaRank, data);
                        break;
                    }
                case MSGID_TYPE.MSG_USER_CD_TIME_OPT:
                    {
                        stUserCDTimeOpt data = NetMsgFactory.parseUserCDTime(msg);
                        if (data.ucOperate == 1)//query data
                        {
                            // Loops over the first ucAmonut entries of cd_list. Each entry is
                            // matched by its nType and may raise its own event, so two arena
                            // entries in one packet raise UpdateArenaCDTime twice.
                            for (int i = 0; i < data.ucAmonut; i++)
                            {
                                // The fixed types are tested before IsCityRetreatCDType, so a type
                                // equal to one of them never reaches the retreat handling.
                                if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_ARENA_RANK) //arean
                                {
                                    // Arena, team boss, occupy, world boss, corp boss, world
                                    // monster and resource boss timers are passed on as received.
                                    // Only the city-task and city-retreat timers below are turned
                                    // into absolute server times.
                                    CData.arena.UpdateCDTime(data.cd_list[i].nCDTime);
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.UpdateArenaCDTime, data);
                                }
                                else if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_TEAM_BOSS_RANK) //teambossrank
                                {
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.UpdateTeamBossCDTime, data.cd_list[i].nCDTime);
                                }
                                else if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_OCCUPY_NORMAL) //Occupy Normal
                                {
                                    CData.cityInfo.nBattleCDtime = data.cd_list[i].nCDTime;
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.updateCityBattleCDTime, data);
                                }
                                else if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_WORLD_BOSS) //World Boss
                                {
                                    CData.duplicate.SetWorldBossCDTime(data.cd_list[i].nCDTime);
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.updateWorldBossCDTime, data);
                                }
                                else if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_CORP_BOSS) //Corp Boss
                                {
                                    CData.duplicate.SetCorpBossCDTime(data.cd_list[i].nCDTime);
                                    // World boss and corp boss timers raise the same
                                    // updateWorldBossCDTime event.
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.updateWorldBossCDTime, data);
                                }
                                else if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_CITY_TASK_FREE_REFRESH)
                                { //City Task Refresh
                                    // Stored as an absolute time. Example: a server timestamp of
                                    // 50000 and an nCDTime of 600 give 50600; an nCDTime of 0
                                    // gives 50000, not 0.
                                    CData.taskData.nCityTaskRefreshCDTime = Utils.GetServerTimeStamp() + data.cd_list[i].nCDTime;
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.updateCityTaskFreeRefreshCDTime, data);
                                }
                                else if (CData.cityInfo.IsCityRetreatCDType(data.cd_list[i].nType))
                                {
                                    // Unlike the city-task timer, 0 stays 0 here. Example: nCDTime
                                    // 0 stores 0, and nCDTime 300 with a server timestamp of 50000
                                    // stores 50300.
                                    int nTime = ((data.cd_list[i].nCDTime == 0) ? (0) : (Utils.GetServerTimeStamp() + data.cd_list[i].nCDTime));
                                    CData.cityInfo.SetCityRetreatCD(data.cd_list[i].nType, nTime);
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.update_city_retreat_cd_time, data.cd_list[i].nType);
                                }
                                else if (data.cd_list[i].nType == (int)CUserCDTimeEvent.CDTimeType.CD_TIME_TYPE_WORLD_MONSTER)
                                {
                                    CData.worldMonster.SetCDTime(data.cd_list[i].nCDTime);
                                }
                                else if (data.cd_list[i].nType == (int)CDTimeType.CD_TIME_TYPE_RESOURCE_BOSS_BATTLE_BOSS)
                                {
                                    CData.corps.SetResBossBattleBossCDTime(data.cd_list[i].nCDTime);
                                }
                                else if (data.cd_list[i].nType == (int)CDTimeType.CD_TIME_TYPE_RESOURCE_BOSS_BATTLE_USER)
                                {
                                    CData.corps.SetResBossBattleUserCDTime(data.cd_list[i].nCDTime);
                                }
                            }
                        }
                        else if (data.ucOperate == 2) //clear cd time
                        {
                            // Clearing mirrors the query branch but writes 0. The city-task
                            // refresh clear only raises its event and leaves
                            // nCityTaskRefreshCDTime unchanged, and the resource boss timers are
                            // not handled in this branch.
                            for (int i = 0; i < data.ucAmonut; i++)
                            {
                                if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_ARENA_RANK) //arean
                                {
                                    CData.arena.UpdateCDTime(0);
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.UpdateArenaCDTime, data);
                                }
                                else if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_TEAM_BOSS_RANK)
                                {
                                    // Here the team boss event carries the whole packet, whereas
                                    // the query branch passes only nCDTime, so listeners receive
                                    // different argument types from the two paths.
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.UpdateTeamBossCDTime, data);
                                }
                                else if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_OCCUPY_NORMAL) //Occupy Normal
                                {
                                    CData.cityInfo.nBattleCDtime = 0;
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.updateCityBattleCDTime, data);
                                }
                                else if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_WORLD_BOSS) //World Boss
                                {
                                    CData.duplicate.SetWorldBossCDTime(0);
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.updateWorldBossCDTime, data);
                                }
                                else if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_CORP_BOSS) //Corp Boss
                                {
                                    CData.duplicate.SetCorpBossCDTime(0);
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.updateWorldBossCDTime, data);
                                }
                                else if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_CITY_TASK_FREE_REFRESH)
                                { //City Task Refresh
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.updateCityTaskFreeRefreshCDTime, data);
                                }
                                else if (CData.cityInfo.IsCityRetreatCDType(data.cd_list[i].nType))
                                {
                                    CData.cityInfo.SetCityRetreatCD(data.cd_list[i].nType, 0);
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.str_occupy_city_clear_cd, data.cd_list[i].nType);
                                }
                                else if (data.cd_list[i].nType == (int)CUserCDTimeEvent.CDTimeType.CD_TIME_TYPE_WORLD_MONSTER)
                                {   //world monster
                                    CData.worldMonster.SetCDTime(0);
                                }
                            }
                        }
                        else if (data.ucOperate == 3) //clear cd time by money
                        {
                            // Paid clearing only raises status-change events for the arena and
                            // occupy timers; no stored time is changed.
                            for (int i = 0; i < data.ucAmonut; i++)
                            {
                                if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_ARENA_RANK) //arean
                                {
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.OperateArenaCDStatusChange, data);
                                }
                                else if (data.cd_list[i].nType == CConstDefineServer.eCDTimeType.CD_TIME_TYPE_OCCUPY_NORMAL) //Occupy Normal
                                {
                                    EventDispatcher.GameWorld.DispatchEvent(EventName.OperateCityBattleStatusChange, data);
                                }
                            }
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_PLAYER_MOVE:
                    {
                        stPlayerMove data = NetMsgFactory.parsePlayerMove(msg);
                        // Map movement goes straight to the social store, with no event.
                        CData.social.SyncMapPlayerMove(data);
                        break;
                    }
                case MSGID_TYPE.MSG_PLAYER_MAP_OPT:
                    {
                        stPlayerMapOpt data = NetMsgFactory.parsePlayerMapOpt(msg);
                        // Operations 0, 1 and 3 map to enter, leave and update. Code 2 and any
                        // others are ignored.
                        if (data.ucType == 0)
                        {
                            CData.social.SyncEnterMap(data);
                        }
                        else if (data.ucType == 1)
                        {
                            CData.social.SyncLeaveMap(data);
                        }
                        else if (data.ucType == 3)
                        {
                            CData.social.SyncMapPlayerUpdate(data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_MAP_PLAYER_LIST:
                    {
                        stMapPlayerList data = NetMsgFactory.parseMapPlayerList(msg);
                        CData.social.SyncMapPlayerList(data);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_SHOP_ITEM:
                    {
                        stQueryShopItemOpt data = NetMsgFactory.parseQueryShopItemOpt(msg);
                        // The shop list is stored, then passed with the event.
                        CData.item.UpdateQueryShopItem(data);

                        EventDispatcher.GameWorld.DispatchEvent(EventName.QueryShopItem, data);
                        break;
                    }
                case MSGID_TYPE.MSG_SHOP_ITEM_OPT:
                    {
                        stShopItemOpt data = NetMsgFactory.parseShopItemOpt(msg);
                        if (data.ucActType == 2) //BuyEquip 购买成功
                        {
                            // A successful buy marks the shop item's state as false and records
                            // the returned buy count. Refresh (1) queries shop usage again for
                            // that shop type.
                            CData.item.UpdateShopItemState(data.ucShopType, data.nShopItemID, false);
                            CData.shop.UpdateShopUserTimes((int)data.ucShopType, data.nShopItemID, data.nBuyTimes);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.BuyShopItem, data);
                        }
                        else if (data.ucActType == 1)//Refresh 刷新
                        {
                            CData.shop.QueryShopUsers(data.ucShopType);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.RefreshShopItem, data);
                        }
                        else if (data.ucActType == 3)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.BuyShopItemSucc, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_MIN_INFO:
                    {
                        // Mine info is stored without an event.
                        stMinInfo data = NetMsgFactory.parseMinInfo(msg);
                        CData.social.UpdateMinInfo(data);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_MIN_ITEM:
                    {
                        // Mine items may span several packets, and only the end packet raises
                        // QueryMinIem.
                        stMinItem data = NetMsgFactory.parseMinItem(msg);
                        CData.social.UpdateMinItem(data);
                        if (data.ucEndFlag == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CMinMapEvent.EventName.QueryMinIem);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_MIN_OCCUPY:
                    {
                        // A win (3) records the award in CGlobalData.awardMine, lowers the
                        // remaining rob count, and sets isMinAttackSuccess only when nAmount is
                        // above 0. A loss (4) also lowers the count. The count is overwritten from
                        // ucLeftFightTimes whenever a MSG_MIN_PLAYER_LIST arrives.
                        stMinOccupyOpt data = NetMsgFactory.parseMinOccupy(msg);
                        if (data.ucActType == 0)//process for the battle
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CMinMapEvent.EventName.MinAttack, data);
                        }
                        else if (data.ucActType == 1) //Battle start
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CMinMapEvent.EventName.ActMinAttackBattleingAttack, data);
                        }
                        else if (data.ucActType == 2) //Battle start from the other one
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CMinMapEvent.EventName.ActMinAttackBattleingDefense, data);
                        }
                        else if (data.ucActType == 3) //Battle Win
                        {
                            CGlobalData.awardMine = new AwardInfo(data.nItemTypeID, data.nAmount);
                            CData.social.ucMinRobLeftTimes--;
                            if (data.nAmount > 0)
                            {
                                CData.social.isMinAttackSuccess = true;
                            }
                            EventDispatcher.GameWorld.DispatchEvent(CMinMapEvent.EventName.ActMinAttackSuccess);
                        }
                        else if (data.ucActType == 4) //Battle Fail
                        {
                            CData.social.ucMinRobLeftTimes--;
                            EventDispatcher.GameWorld.DispatchEvent(CMinMapEvent.EventName.ActMinAttackFail, data);
                        }
                        else if (data.ucActType == 5) //No In Map
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CMinMapEvent.EventName.ActMinAttackNoInMap, data);
                        }
                        else if (data.ucActType == 6) //No Passive Times
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CMinMapEvent.EventName.ActMinAttackNoPassiveTimes, data);
                        }
                        else if (data.ucActType == 7) //No Item Type
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CMinMapEvent.EventName.ActMinAttackNoItemType, data);
                        }
                        else if (data.ucActType == 8) //be robed
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CMinMapEvent.EventName.ActMinAttackEd, data);
                        }
                        else if (data.ucActType == 9)
                        {
                            // Code 9 only shows the same-corps tip.
                            CUIPanelContral.ShowTipByKey(eStringTable.MinRobInTheSameCorp);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_FUN_OPEN:
                    {
                        stFunOpenOpt data = NetMsgFactory.parseFunOpen(msg);
                        // FUNCTION_OPT_SYNC goes to SyncFunOpenList and FUNCTION_OPT_UPDATE to
                        // UpdateFunOpenList. Whatever the act type, the day-task state is
                        // recomputed and strFunOpenSync raised afterwards.
                        if (data.ucActType == eFunctionOpenOptType.FUNCTION_OPT_SYNC) //同步找到的功能开放列表
                        {
                            CData.playerInfo.SyncFunOpenList(data);
                        }
                        else if (data.ucActType == eFunctionOpenOptType.FUNCTION_OPT_UPDATE) //有新的功能开放
                        {
                            CData.playerInfo.UpdateFunOpenList(data);
                        }
                        CData.taskData.UpdateDayTaskState();//功能开启影响任务开启
                        EventDispatcher.GameWorld.DispatchEvent(EventName.strFunOpenSync, data);
                        break;
                    }
                case MSGID_TYPE.MSG_AWARD_PRIZE:
                    {
                        stAwardPrize data = NetMsgFactory.parseAwardPrize(msg);
                        // Every packet is appended. The end packet finishes with
                        // AppendAwardPrizeEnd before the event is raised.
                        CGlobalData.AppendAwardPrize(data);
                        if (data.ucEndFlag == 1)
                        {
                            CGlobalData.AppendAwardPrizeEnd();

                            EventDispatcher.GameWorld.DispatchEvent(EventName.backAwardPrizeSync, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_USER_RECHARGE:
                    {
                        stChargeShop data = NetMsgFactory.parseChargeShop(msg);
                        // The charge shop data is stored, then passed with the event.
                        CData.playerInfo.GetChargeShopInfo(data);
                        EventDispatcher.GameWorld.DispatchEvent(eEventChargeShop.GetChargeShopInfo, data);
                        break;
                    }
                case MSGID_TYPE.MSG_BOSS_OPT:
                    {
                        stBossOpt data = NetMsgFactory.parseBossOpt(msg);
                        // Only buying battle times (7) raises an event; the other types only write
                        // the duplicate store.
                        if (data.ucType == 1) //Boss Info
                        {
                            CData.duplicate.SetRoleBossData(data.nData1, data.nData2, data.nData3);
                        }
                        else if (data.ucType == 5) //Boss Result
                        {
                            CData.duplicate.SetBossResultInfo(data);
                        }
                        else if (data.ucType == 6) //Get Boss Buff
                        {
                            CData.duplicate.SetRoleBossBuff(data.nData1);
                        }
                        else if (data.ucType == 7) //Buy Boss Battle Times
                        {
                            CData.duplicate.SetRoleBossFightTimes(data.nData1, data.nData2);

                            EventDispatcher.GameWorld.DispatchEvent(EventName.actBuyBossBattleTime, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_BOSS_DAMAGE_LIST:
                    {
                        stBossDamageListOpt data = NetMsgFactory.parseBossDamageListOpt(msg);
                        // The damage list is stored, then the event is raised with two fixed
                        // integer arguments instead of the data.
                        CData.duplicate.SetBossDamageList(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.BossDamageList, 1, 0);
                        break;
                    }
                case MSGID_TYPE.MSG_BOSS_DETAIL_DAMAGE:
                    {
                        // The player's own boss damage is stored, and the event carries nothing.
                        stMyBossOpt data = NetMsgFactory.parseMyBossOpt(msg);
                        CData.duplicate.SetMyBossInfo(data);

                        EventDispatcher.GameWorld.DispatchEvent(EventName.MyBossDamageInfo);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_ACTIVITY:
                    {
                        stActive data = NetMsgFactory.parseQueryActiveInfo(msg);
                        // Type 1 is a full multi-packet refresh that raises its event at the end
                        // flag. Type 2 is a single update that raises its event at once.
                        if (data.ucType == 1)//query the active info
                        {
                            CData.active.RefreshActiveInfo(data);
                            if (data.ucEndFlag == 1)
                            {
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strQueryActivitySuccess, data);
                            }
                        }
                        else if (data.ucType == 2) //update the active info
                        {
                            CData.active.UpdateActiveInfo(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strUpdateActitySuccess, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_ACTIVITY_OPT:
                    {
                        stActiveOpt data = NetMsgFactory.parseActiveOpt(msg);
                        // The award update is stored with no event.
                        CData.active.UpdateActiveAward(data);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_CORPS:
                    {
                        stCorps data = NetMsgFactory.parseCorpsListe(msg);
                        // The corps list accumulates across packets, and the end packet raises the
                        // list event.
                        CData.corps.AppendCorpsData(data);
                        if (data.ucEndFlag == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpQueryListSuccess, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_OPT:
                    {
                        stCorpsOpt data = NetMsgFactory.parseCorpsOpt(msg);
                        // Creation (1) stores n64Data2 as the player's corps id, then queries the
                        // detail of that id. Deletion (6) resets the id to 0 and the name to
                        // empty. The other codes raise events, some after querying the corps
                        // detail again.
                        if (data.ucOperate == 1) //create corp success
                        {
                            CData.playerInfo.nCorpsID = data.n64Data2;
                            CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpCreateSuccess, data);
                        }
                        else if (data.ucOperate == 3) //cropname too long
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpCreateFailNameError, data);

                        }
                        else if (data.ucOperate == 4) //corpname existed
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpCreateFailNameRepeat, data);
                        }
                        else if (data.ucOperate == 2) // Cannot Create
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpCreateFailNameLengthLimit, data);
                        }
                        else if (data.ucOperate == 5)  //transfer position success
                        {
                            CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpTransferSuccess, data);
                        }
                        else if (data.ucOperate == 6) //delete corps success
                        {
                            CData.playerInfo.nCorpsID = 0;
                            CData.playerInfo.strCorpName = string.Empty;
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpDeleteSuccess, data);
                        }
                        else if (data.ucOperate == 7) //modify success
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpModifySuccess, data);
                        }
                        else if (data.ucOperate == 9)  //no notice
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpModifyNoticeFailError, data);
                        }
                        else if (data.ucOperate == 8) //notice str too long
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpModifyNoticeFailLength, data);
                        }
                        else if (data.ucOperate == 10) //modify other success
                        {
                            CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpModifyOptionSuccess, data);
                        }
                        else if (data.ucOperate == 12) //buy fire buff success
                        {
                            CData.corps.QueryCorpFireBuffAdd();
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.str_corp_buy_fire_buff);
                        }
                        else if (data.ucOperate == 13)  //Query Add Fire Buff
                        {
                            // n64Data1 is narrowed to int before it is passed as the fire buff
                            // value.
                            int nBuff = (int)data.n64Data1;
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.str_corp_query_fire_buff_add, nBuff);
                        }
                        else if (data.ucOperate == 14) //change name success
                        {
                            // The new corps name is taken from the packet, not from a detail
                            // query.
                            CData.playerInfo.strCorpName = data.strCorpsName;
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpChangeNameSuccess);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_APPLY_OPT:
                    {
                        // Codes 4 and 6 set nCorpsID from n64CorpsID, sync corps activity, query
                        // the detail and clear invites, and differ only in their event. Code 16
                        // sets the id and queries the detail without the other two steps. Codes 10
                        // and 12 reset the id and the name.
                        stCorpsApplyOpt data = NetMsgFactory.parseCorpsApplyOpt(msg);
                        if (data.ucOperate == 1) //apply for join
                        {
                            CData.corps.UpdateJoinFlag(data.n64CorpsID, true);
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpApplyJoin, data);
                        }
                        else if (data.ucOperate == 2) //Join Fail For Out Of Num
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpJoinFailOutNum, data);
                        }
                        else if (data.ucOperate == 3) //cancle apply
                        {
                            CData.corps.UpdateJoinFlag(data.n64CorpsID, false);
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpCancelJoin, data);
                        }
                        else if (data.ucOperate == 4) //Join To Self
                        {
                            CData.playerInfo.nCorpsID = data.n64CorpsID;
                            CData.playerInfo.SyncCorpActiveInfo();
                            CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
                            CData.corps.ClearCorpInviteInfo();
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpApplyVerifyPass, data);

                        }
                        else if (data.ucOperate == 5) //Join Fail Because Already Has Corps
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpApplyVerifyHasTop);
                        }
                        else if (data.ucOperate == 6) //Join To Target
                        {
                            CData.playerInfo.nCorpsID = data.n64CorpsID;
                            CData.playerInfo.SyncCorpActiveInfo();
                            CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
                            CData.corps.ClearCorpInviteInfo();
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpApplyVerifyPassToTarget, data);

                        }
                        else if (data.ucOperate == 7) //Refuse To Join
                        {
                            // Refusal (7) and kick-out (11) query the detail only when nCorpsID is
                            // above 0. Member change (13) queries without that check.
                            if (CData.playerInfo.nCorpsID > 0)//如果玩家加入了公司更新，没加入公司是不必要请求数据 也不能请求数据的
                            {
                                CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
                            }
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpApplyVerifyRefuse, data);
                        }
                        else if (data.ucOperate == 8) //Refuse To Join To Target
                        {
                            CData.corps.ApplyVerifyRefuse(data.n64CorpsID);
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpApplyVerifyRefuseToTarget, data);
                        }
                        else if (data.ucOperate == 9) //Change Apply Setting
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpApplyChange, data);
                        }
                        else if (data.ucOperate == 10) //Quit Corps
                        {
                            CData.playerInfo.nCorpsID = 0;
                            CData.playerInfo.strCorpName = string.Empty;
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpQuit, data);
                        }
                        else if (data.ucOperate == 11) //Kicked Out
                        {
                            if (CData.playerInfo.nCorpsID > 0)
                            {
                                CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
                            }
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpDriveOut, data);
                        }
                        else if (data.ucOperate == 12) //Driven Out
                        {
                            CData.playerInfo.nCorpsID = 0;
                            CData.playerInfo.strCorpName = string.Empty;
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpDriveOutToTarget, data);
                        }
                        else if (data.ucOperate == 13) //Corp List Change
                        {
                            CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpMemberChange, data);
                        }
                        else if (data.ucOperate == 14) //Deputy Master Can Verify
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpDeputyMasterAppoint, data);
                        }
                        else if (data.ucOperate == 15) //Deputy Master *NOT* Verify
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpDeputyMasterRelieve, data);
                        }
                        else if (data.ucOperate == 16) //Join One Key
                        {
                            CData.playerInfo.nCorpsID = data.n64CorpsID;
                            CData.corps.QueryCorpDetail(CData.playerInfo.nCorpsID);
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpApplyJoinOneKey, data);
                        }
                        else if (data.ucOperate == 17) //Join One Key Failed
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpApplyJoinOneKeyFail, data);
                        }
                        else if (data.ucOperate == 18) //Donate Success
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpAddDonate, data.n64CorpsID);
                        }
                        else if (data.ucOperate == 26) //被邀请方收到消息
                        {
                            // The tip key is built from n64CorpsID; for example 2 gives
                            // corp_invite_member_state_2. In this branch the field serves as a
                            // state code in the key.
                            string strKey = "corp_invite_member_state_" + data.n64CorpsID;
                            CUIPanelContral.ShowTipByKey(strKey);
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.str_corp_apply_over);
                        }
                        else if (data.ucOperate == 27) //被邀请方收到消息
                        {
                            // For reply code 27, n64CorpsID also forms the tip key. Only when it
                            // is 0 does the player join: the new corps id then comes from
                            // n64TargetUserID, and pending invites are cleared.
                            if (data.n64CorpsID == 0) //加入公会
                            {
                                CData.playerInfo.nCorpsID = data.n64TargetUserID;
                                CData.corps.ClearCorpInviteInfo();
                            }
                            string strKey = "corp_invite_reply_state_" + data.n64CorpsID;
                            CUIPanelContral.ShowTipByKey(strKey);
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.str_corp_apply_over);
                        }
                        else if (data.ucOperate == 28)
                        {//joind delate
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpJoinDelate, data.n64CorpsID);
                        }
                        else if (data.ucOperate == 29)
                        {//calloff delate
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpCallOffDelate, data.n64CorpsID);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_CORPS_MEMBER_DETAIL:
                    {
                        stCorpDetailed data = NetMsgFactory.parseCorpsDetailed(msg);
                        // The name, level, fire map and delate fields are copied to the player
                        // only when the detail belongs to the player's own corps. Member details
                        // are appended for any corps.
                        if (data.n64CorpsID == CData.playerInfo.nCorpsID)
                        {
                            CData.playerInfo.strCorpName = data.strCorpsName;
                            CData.playerInfo.nCorpLevel = data.nLevel;
                            CData.playerInfo.nCorpFireMapID = data.nCorpsMapID;
                            CData.corps.nDelateEndTime = data.nDelateEndTime;
                            CData.corps.nDelateAllow = data.ucDelateAllow;
                        }
                        CData.corps.AppendCorpsMemberDetals(data);
                        if (data.ucEndFlag == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpQueryMemberDetail, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_CORPS_APPLY:
                    {
                        stCorpsApplyDetail data = NetMsgFactory.parseCorpsApplyDetail(msg);
                        // Apply details accumulate, and the end packet raises the event.
                        CData.corps.AppendApplyDetails(data);
                        if (data.ucEndFlag == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpQueryApplyDetail, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_CORPS_LOG:
                    {
                        stCorpsLog data = NetMsgFactory.parseCorpsLog(msg);
                        // Logs accumulate, and the end packet runs UpdateCorpLogs before the
                        // event.
                        CData.corps.AppendCorpsLogs(data);
                        if (data.ucEndFlag == 1)
                        {
                            CData.corps.UpdateCorpLogs();

                            EventDispatcher.GameWorld.DispatchEvent(ECorpEvent.strCorpQueryLogs, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_DUPLICATE_TEAM_OPT:
                    {
                        stDuplicateTeamOpt data = NetMsgFactory.parseDuplicateTeam(msg);
                        if (data.ucType == 1)//Create a Team
                        {
                            // Team creation records nData as the player's team id and fetches
                            // members only for a non-zero id. Code 9 records the id with no query
                            // and no event.
                            CData.duplicate.SetTeamBossMyTeamID(data.nData);
                            if (data.nData != 0)
                            {
                                CData.duplicate.QueryTeamBossTeamMemberInfo(data.nData);
                            }
                            EventDispatcher.GameWorld.DispatchEvent(EventName.DuplicateTeamCreateTeam, data);
                        }
                        else if (data.ucType == 2)//Join other's team
                        {
                            CData.duplicate.DealJoinTeam(data);
                        }
                        else if (data.ucType == 3) //Leave Team
                        {
                            CData.duplicate.DealOneLeaveTeam(data.n64ID);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.DuplicateTeamLeaveTeam, data.n64ID);
                        }
                        else if (data.ucType == 4) //Start Game
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.DuplicateTeamStartBattle, data);
                        }
                        else if (data.ucType == 5)//query the left fight times and buy fight times
                        {
                            // n64ID is narrowed to int and passed as the second count, alongside
                            // nData.
                            CData.duplicate.UpdateDuplicateTeamLeftAndBuyTimes(data.nData, (int)data.n64ID);
                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.DuplicateTeamQueryLeftTimes);
                        }
                        else if (data.ucType == 9)
                        {
                            CData.duplicate.SetTeamBossMyTeamID(data.nData);
                        }
                        else if (data.ucType == 10)
                        {
                            CUIPanelContral.ShowTipByKey("team_boss_team_not_exist");
                        }
                        else if (data.ucType == 11)
                        {
                            CUIPanelContral.ShowTipByKey("team_boss_team_is_full");
                        }
                        else if (data.ucType == 12)
                        {
                            CData.duplicate.UpdateDuplicateTeamBuyTimes(data.nData);
                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.DuplicateTeamBuyFightTimes);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_ITEM_BATCH_OPT:
                    {
                        stItemBatchOpt data = NetMsgFactory.parseItemBatch(msg);
                        // Code 1 has an empty branch. Code 0 raises a string-named event, and
                        // codes 3 and 4 go to the fast equip and fast unequip store methods.
                        if (data.ucActType == 0)//SellItemBatch
                        {
                            EventDispatcher.GameWorld.DispatchEvent("BatchSellItem");
                        }
                        else if (data.ucActType == 1)//UseItemBatch
                        {
                            //没什么反应直接返回的
                        }
                        else if (data.ucActType == 2)//UseItem
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CDepotEvent.EventName.itemUseSuccess);
                        }
                        else if (data.ucActType == 3)//Role Fast Equip
                        {
                            CData.item.SetRoleFastEquip(data);
                        }
                        else if (data.ucActType == 4)//Role Fast UnEquip
                        {
                            CData.item.SetRoleFastUnEquip(data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_DUPLICATE_INVITATE://you want to invited all your firends...
                    {
                        stTeamBossFromFriendInviteOpt data = NetMsgFactory.parseTeamBossFromFriendInvite(msg);
                        // The invite reply stores nothing; only its end packet raises the over
                        // event.
                        if (data.ucEndFlag == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.TeamBossFromFriendInviteMessageOver);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_DUPLICATE_TEAM_MEMBER:
                    {
                        stTeamBossTeamateOpt data = NetMsgFactory.parseTeamBossTeamate(msg);
                        // Teammate info is stored, then the event is raised with no arguments.
                        CData.duplicate.SetTeamBossTeamateInfo(data);
                        EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.TeamBossTeamateInfo);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_GENERALS_ATTR:
                    {
                        // Full attributes are not stored, only passed to listeners. The force case
                        // below is stored first.
                        stRoleFullAttrib data = NetMsgFactory.parseRoleFullAttrib(msg);
                        EventDispatcher.GameWorld.DispatchEvent(CRoleEvent.EventName.strGetRoleFullAttrib, data);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_GENERALS_FORCE:
                    {
                        stRoleForce data = NetMsgFactory.parseRoleForce(msg);
                        CData.role.UpdateRoleForce(data);
                        EventDispatcher.GameWorld.DispatchEvent(CRoleEvent.EventName.strGetRoleForce, data);
                        break;
                    }
                case MSGID_TYPE.MSG_NEW_GUIDE_OPT:
                    {
                        stNewGuideOpt data = NetMsgFactory.parseNewGuideOpt(msg);
                        // Code 0 syncs the guide flag. Code 1 syncs the chosen name together with
                        // the flag and nActionData2. Codes 3 to 5 raise the shared name-error
                        // events, and code 6 syncs the duplicate flag.
                        if (data.ucActionType == 0) //Query Guide Flag
                        {
                            CNewbieGuideManager.singleton.SyncNewbieGuideFlag(data.nNewGuideFlag);
                        }
                        else if (data.ucActionType == 1) //Save Choose Name
                        {
                            CNewbieGuideManager.singleton.SyncNewbieGuideChooseName(data.nNewGuideFlag, data.nActionData2, data.strName);
                        }
                        else if (data.ucActionType == 3)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CNewbieGuideEvent.EventName.syncNewbieGuideChooseNameLengthLimit);
                        }
                        else if (data.ucActionType == 4)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CNewbieGuideEvent.EventName.syncNewbieGuideChooseNameIllegal);
                        }
                        else if (data.ucActionType == 5)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CNewbieGuideEvent.EventName.syncNewbieGuideChooseNameRepeat);
                        }
                        else if (data.ucActionType == 6)
                        {
                            CNewbieGuideManager.singleton.SyncOverDuplicateFlag(data.nNewGuideFlag);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_NEW_GUIDE_PROCESS_OPT:
                    {
                        stNewGuideProcessOpt data = NetMsgFactory.parsestNewGuideProcessOpt(msg);
                        // Confirms that the saved guide string reached the server.
                        CNewbieGuideManager.singleton.SyncNewbieGuideToServerSuccess(data.strNewbieGuide);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_TREASURE_CHART_INFO:
                    {
                        stTreasureOpt data = NetMsgFactory.parsestCMsgQueryTreasureChartInfoOpt(msg);
                        EventDispatcher.GameWorld.DispatchEvent(CTreasureBaoKuEvent.EventName.UpdateTreasureBaokam, data);
                        break;
                    }
                case MSGID_TYPE.MSG_MAN_ZU_OPT:
                    {
                        stManZuOpt data = NetMsgFactory.parsestCMsgManZuOpt(msg);
                        // Query, detail, auto battle, buy times and reset each sync the store
                        // before their event. Start battle (3) only raises an event.
                        if (data.ucType == 1)//query
                        {
                            CData.duplicate.SyncNMRQStep(data);
                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.strActManZuQueryStep, data);
                        }
                        else if (data.ucType == 2) //detail list
                        {
                            CData.duplicate.SyncNMRQLeftLife(data);
                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.strActManZuqQueryRoleList, data);
                        }
                        else if (data.ucType == 3) //start battle
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.strActManZuFight);
                        }
                        else if (data.ucType == 4) //auto battle
                        {
                            CData.duplicate.SyncNMRQAutoBattle(data);
                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.strActManZuAutoBattle, data);
                        }
                        else if (data.ucType == 5)//buy step times
                        {
                            CData.duplicate.SyncNMRQBuyTimes(data);
                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.strActManZuBuyTimes, data);
                        }
                        else if (data.ucType == 6) //reset step
                        {
                            CData.duplicate.SyncNMRQReset(data);
                            EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.strActManZuResetStep);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_ARENA_KERNEL:
                    {
                        stQueryArenaKernel data = NetMsgFactory.parseQueryArenaKernel(msg);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.strQueryArenaKernelSync, data);
                        break;
                    }
                case MSGID_TYPE.MSG_OCCUPY_CITY_OPT:
                    {
                        stOccupyCityOpt data = NetMsgFactory.parsestOccupyCityOpt(msg);
                        // Type 1 updates the global city data for each packet and raises its event
                        // on ucMsgEndFlag 1. Of the other types, only 3 changes state; the rest
                        // only raise events.
                        if (data.ucType == 1) //query
                        {
                            CData.cityInfo.UpdateGlobalData(data);
                            if (data.ucMsgEndFlag == 1) //传送完毕
                            {
                                EventDispatcher.GameWorld.DispatchEvent(CCityEvent.EventName.strOccupyCityQuery);
                            }
                        }
                        else if (data.ucType == 2) //battle
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strOccupyBattle, data);
                        }
                        else if (data.ucType == 3) //buy battle times
                        {
                            CData.cityInfo.nBattleBuyTimes++; //每次加一，具体次数在别处已经得到
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strOccupyBuyBattleTimes, data);
                        }
                        else if (data.ucType == 4)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strOccupyCityGuardCityFull);
                        }
                        else if (data.ucType == 5) //change success
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CCityEvent.EventName.strOccupyCityGuardExchangeDone);
                        }
                        else if (data.ucType == 6)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.str_occupy_city_master_event);
                        }
                        else if (data.ucType == 7)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.str_occupy_city_prefer_fail_time);
                        }
                        else if (data.ucType == 8)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.str_occupy_city_prefer_fail_force);
                        }
                        else if (data.ucType == 9)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.STR_OCCUPY_CITY_PREFER_FAIL_CD);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_OCCUPY_CITY_GENERALS_OPT:
                    {
                        stOccupyCityGeneralsOpt data = NetMsgFactory.parsestOccupyCityGeneralsOpt(msg);
                        // Set (2) and guard exchange (3) run identical steps.
                        if (data.ucType == 1) //query defend role
                        {
                            CData.cityInfo.UpdateAllDefendRoles(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strOccupyCityRoleQuery, data);
                        }
                        else if (data.ucType == 2) //set defend roles
                        {
                            CData.cityInfo.UpdateDefendRole(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strOccupyCityRoleSet);
                        }
                        else if (data.ucType == 3) //guard exchange
                        {
                            CData.cityInfo.UpdateDefendRole(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strOccupyCityRoleSet);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_CITY_TASK:
                    {
                        stQueryCityTask data = NetMsgFactory.parsestQueryCityTask(msg);
                        // No end flag here: every packet adds city tasks, rebuilds the list and
                        // raises the event.
                        CData.taskData.AddCityTask(data);
                        CData.taskData.UpdateCityTaskList();
                        EventDispatcher.GameWorld.DispatchEvent(EventName.strActQueryCityTask);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_CITY_TASK_PROCESS:
                    {
                        stQueryCityTaskProcess data = NetMsgFactory.parsestQueryCityTaskProcess(msg);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.strActQueryCityTaskProcess, data);
                        break;
                    }
                case MSGID_TYPE.MSG_CITY_LIST:
                    {
                        stCityInfo data = NetMsgFactory.parsestCityInfo(msg);
                        // The query (0) uses ucFlag, not ucEndFlag, as its last-packet marker.
                        // Update (1) and hp update (2) run identical steps.
                        if (data.ucType == 0) //query
                        {
                            CData.cityInfo.UpdateCityInfo(data);

                            if (data.ucFlag == 1)
                            {
                                EventDispatcher.GameWorld.DispatchEvent(EventName.strCityListQuery);
                            }
                        }
                        else if (data.ucType == 1) //update
                        {
                            CData.cityInfo.UpdateCityInfo(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strCityListUpdate);
                        }
                        else if (data.ucType == 2)// update by hp
                        {
                            CData.cityInfo.UpdateCityInfo(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strCityListUpdate);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CITY_PREFECT_OPT:
                    {
                        stCityPrefectOpt data = NetMsgFactory.parseCityPrefectOpt(msg);
                        // Code 1 raises an event, code 2 requests world prize data, and code 3
                        // updates the life of the city master's roles.
                        if (data.ucType == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.str_city_prefect_opt_buy_life);
                        }
                        else if (data.ucType == 2)
                        {
                            CData.playerInfo.QueryWorldPrize();
                        }
                        else if (data.ucType == 3)
                        {
                            // 占领地方现有武将状态信息
                            CData.cityInfo.UpdateCityMasterRolesLife(data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_USER_TRADE_INFO:
                    {
                        stQueryUserTradeInfo data = NetMsgFactory.parsestQueryUserTradeInfo(msg);
                        // Trade info is stored, then passed with the event.
                        CData.cityInfo.UpdateCityTradeInfo(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.strQueryUserTradeInfo, data);
                        break;
                    }
                case MSGID_TYPE.MSG_USER_TRADE_OPT:
                    {
                        stUserTradeOpt data = NetMsgFactory.parsestUserTradeOpt(msg);
                        if (data.ucActType == (int)eTradeOptType.eTradeOpt_Buy)//buy
                        {
                            // A buy updates nowTradeInfo only when it is not null, but the event
                            // is raised either way.
                            if (CData.cityInfo.nowTradeInfo != null)
                            {
                                CData.cityInfo.nowTradeInfo.nGoodsID = data.nData1;
                                CData.cityInfo.nowTradeInfo.nTradeBuyTimes++;
                            }
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strTradeBuy, data);
                        }
                        else if (data.ucActType == (int)eTradeOptType.eTradeOpt_Sale) //sale
                        {
                            // A sale passes three raw values instead of the struct.
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strTradeSale, data.nData1, data.nData2, data.nData3);
                        }
                        else if (data.ucActType == (int)eTradeOptType.eTradeOpt_Refres) //refresh trade list
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strTradeRefresh, data);
                        }

                        break;
                    }
                case MSGID_TYPE.MSG_WORLD_BOSS_OPT:
                    {
                        stWorldBossOpt data = NetMsgFactory.parsestWorldBossOpt(msg);
                        // Type 5 and eWorldBossOpt_Excite run the same inspire update and raise
                        // both events. ExciteRefresh updates the inspire value without the success
                        // event. Die marks the boss dead and asks for the killer before raising
                        // WorldBossDie.
                        if (data.ucType == 1)//world boss data
                        {
                            CData.duplicate.SetWorldBossInfo(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.WorldBossInfo, data);
                        }
                        else if (data.ucType == 2) //world boss status
                        {
                            CData.duplicate.SetWorldBossStatus(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.WorldBossStatus, data);
                        }
                        else if (data.ucType == 5) //world boss buff
                        {
                            CData.duplicate.SetWorldBossInspire(data.nData1);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.WorldBossInspire);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.WorldBossExciteSucc);
                        }
                        else if (data.ucType == (int)eWorldBossOpt.eWorldBossOpt_Excite) //world boss excite
                        {
                            CData.duplicate.SetWorldBossInspire(data.nData1);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.WorldBossInspire);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.WorldBossExciteSucc);
                        }
                        else if (data.ucType == (int)eWorldBossOpt.eWorldBossOpt_ExciteRefresh) //世界boss 刷新鼓舞
                        {
                            CData.duplicate.SetWorldBossInspire(data.nData1);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.WorldBossInspire);
                        }
                        else if (data.ucType == (int)eWorldBossOpt.eWorldBossOpt_Die) //世界boss死亡
                        {
                            CData.duplicate.SetWorldBossDie();

                            CData.duplicate.QueryWorldBossKiller();

                            EventDispatcher.GameWorld.DispatchEvent(EventName.WorldBossDie);
                        }
                        else if (data.ucType == (int)eWorldBossOpt.eWorldBossOpt_ExciteFail) //世界boss鼓舞失败
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.WorldBossExciteFail);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_BOSS_OPT:
                    {
                        stCorpBossOpt data = NetMsgFactory.parsestCorpBossOpt(msg);
                        // Mirrors the world boss handler with the same eWorldBossOpt codes, but
                        // writes corp boss state, and its Die branch does not query a killer.
                        if (data.ucType == 1)//corp boss data
                        {
                            CData.duplicate.SetCorpBossInfo(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.CorpBossInfo, data);
                        }
                        else if (data.ucType == 2) //corp boss status
                        {
                            CData.duplicate.SetCorpBossStatus(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.CorpBossStatus, data);
                        }
                        else if (data.ucType == 5) //corp boss buff
                        {
                            CData.duplicate.SetCorpBossInspire(data.nData1);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.CorpBossInspire);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.CorpBossExciteSucc);
                        }
                        else if (data.ucType == (int)eWorldBossOpt.eWorldBossOpt_Excite) //corp boss excite
                        {
                            CData.duplicate.SetCorpBossInspire(data.nData1);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.CorpBossInspire);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.CorpBossExciteSucc);
                        }
                        else if (data.ucType == (int)eWorldBossOpt.eWorldBossOpt_ExciteRefresh) //boss 刷新鼓舞
                        {
                            CData.duplicate.SetCorpBossInspire(data.nData1);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.CorpBossInspire);
                        }
                        else if (data.ucType == (int)eWorldBossOpt.eWorldBossOpt_Die) //boss死亡
                        {
                            CData.duplicate.SetCorpBossDie();

                            EventDispatcher.GameWorld.DispatchEvent(EventName.CorpBossDie);
                        }
                        else if (data.ucType == (int)eWorldBossOpt.eWorldBossOpt_ExciteFail) //boss鼓舞失败
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.CorpBossExciteFail);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_WORLD_BOSS_DAMAGE_LIST:
                    {
                        stWorldBossDamageList data = NetMsgFactory.parsestWorldBossDamageList(msg);
                        // The damage rank is stored, and the event carries nothing.
                        CData.duplicate.SetWorldBossDamageRank(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.WorldBossDamageRank);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_DRUNKERY_INFO:
                    {
                        stQueryDrunkeryInfo data = NetMsgFactory.parsestQueryDrunkeryInfo(msg);
                        // Pub info is stored, then passed with the event.
                        CData.cityInfo.UpdateCityPubInfo(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.strQueryDrunkeryInfo, data);
                        break;
                    }
                case MSGID_TYPE.MSG_DRUNKERY_OPT:
                    {
                        stDrunkeryOpt data = NetMsgFactory.parsestDrunkeryOpt(msg);
                        // Rob and LimitRob share one event whose arguments include the act type,
                        // so listeners can tell them apart.
                        if (data.ucActType == (int)eDrunkeryOpt.eDrunkeryOpt_Rob || data.ucActType == (int)eDrunkeryOpt.eDrunkeryOpt_LimitRob) //rob result
                        {
                            EventDispatcher.GameWorld.DispatchEvent
                            (EventName.strDrunkeryOptResult, data.ucActType, data.ucData);
                        }
                        else if (data.ucActType == (int)eDrunkeryOpt.eDrunkeryOpt_Refresh) //refresh qulity
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strDrunkeryOptRefresh);
                        }
                        else if (data.ucActType == (int)eDrunkeryOpt.eDrunkeryOpt_GetAward) //Get award
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strDrunkeryOptGetAward);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_WORLD_BOSS_OVER_INFO:
                    {
                        stWorldBossOverInfo data = NetMsgFactory.parsestWorldBossOverInfo(msg);
                        // Over info is stored without an event; the corp boss case below does the
                        // same.
                        CData.duplicate.SetWorldBossOverInfo(data);
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_BOSS_OVER_INFO:
                    {
                        stCorpBossOverInfo data = NetMsgFactory.parsestCorpBossOverInfo(msg);
                        CData.duplicate.SetCorpBossOverInfo(data);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_RED_DOT_INFO:
                    {
                        StRedDotInfo data = NetMsgFactory.parseStRedDotInfo(msg);
                        // Red dot info goes to the arena store's ParseRedDotInfo, then an
                        // argument-free event is raised.
                        CData.arena.ParseRedDotInfo(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.QeryRedDotIinfo);
                        break;
                    }
                case MSGID_TYPE.MSG_TREASURE_CHALLENGE_OPT:
                    {
                        stTreasureChallengeOpt data = NetMsgFactory.parsestTreasureChallengeOpt(msg);
                        // Score and buff store nData1. Buy times, reset buy times and award are
                        // tracked locally by incrementing counters or setting a flag. Reset,
                        // BruteEmpty and BruteEnter trigger fresh queries.
                        if (data.ucType == (int)eTreasureChallengeOpt.eQueryDuplicateStep)
                        {
                            CData.duplicate.UpdateTreasureActiveInfo(data);
                            EventDispatcher.GameWorld.DispatchEvent(CActiveEvent.EventName.strTypeQueryTreasureChallengeDuplicate, data);
                        }
                        else if (data.ucType == (int)eTreasureChallengeOpt.eQueryScore)
                        {
                            CData.duplicate.treasureActivePoint = data.nData1;
                            EventDispatcher.GameWorld.DispatchEvent(CActiveEvent.EventName.strTypeQueryTreasureChallengeScore, data);
                        }
                        else if (data.ucType == (int)eTreasureChallengeOpt.eEnterDuplicate)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CActiveEvent.EventName.strTypeEnterTreasureChallengeDuplicate, data);
                        }
                        else if (data.ucType == (int)eTreasureChallengeOpt.eResetDuplicate)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CActiveEvent.EventName.strTypeResetTreasureChallengeDuplicate, data.nDuplicateID);
                            CData.duplicate.QueryTreasureActive();
                        }
                        else if (data.ucType == (int)eTreasureChallengeOpt.eBuyTimes)
                        {
                            CData.duplicate.treasureActiveBuyTimes++;
                            EventDispatcher.GameWorld.DispatchEvent(CActiveEvent.EventName.strTypeBuyTreasureChallengeTimes, data);
                        }
                        else if (data.ucType == (int)eTreasureChallengeOpt.eTreasureChallengeAward)
                        {
                            CData.duplicate.treasureActiveGetAwardFlag = true;
                            EventDispatcher.GameWorld.DispatchEvent(CActiveEvent.EventName.strTypeAwardTreasureChallenge, data);
                        }
                        else if (data.ucType == (int)eTreasureChallengeOpt.eBuyResetTimes)
                        {
                            CData.duplicate.treasureActiveResetBuyTimes++;
                            EventDispatcher.GameWorld.DispatchEvent(CActiveEvent.EventName.strTypeBuyTreasureChallengeResetTimes, data);
                        }
                        else if (data.ucType == (int)eTreasureChallengeOpt.eBuyBuff)
                        {
                            CData.duplicate.treasureActiveBuyBuff = data.nData1;
                            EventDispatcher.GameWorld.DispatchEvent(CActiveEvent.EventName.strTypeBuyTreasureChallengeBuff, data);
                        }
                        else if (data.ucType == (int)eTreasureChallengeOpt.eBruteEmpty)
                        {
                            CData.duplicate.QueryTreasureActive();
                        }
                        else if (data.ucType == (int)eTreasureChallengeOpt.eBruteEnter)
                        {
                            CData.duplicate.QueryTreasureActiveLeftLife();
                            CData.duplicate.QueryTreasureActive();
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_COMMON_FUNUSER:
                    {
                        stFunUsers data = NetMsgFactory.parsestFunUsers(msg);
                        // Fun users are stored, the peerage flag is recomputed, then the event is
                        // raised.
                        CData.playerInfo.UpdateFunUsers(data);
                        Utils.UpdatePeerageFlag();

                        EventDispatcher.GameWorld.DispatchEvent(EventName.strCommonFunUsersSync);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_CHAPTER_INFO:
                    {
                        stQueryChapterInfo data = NetMsgFactory.parseQueryChapterInfo(msg);
                        CData.duplicate.UpdateChapterStarAndAwardInfo(data);
                        break;

                    }
                case MSGID_TYPE.MSG_MAIL_ONE_KEY_INFO:
                    {
                        stOneKeyMailInfo data = NetMsgFactory.parsestOneKeyMailInfo(msg);
                        // The award panel is shown only when data is non-null, but the one-key
                        // event is raised even when it is null.
                        if (data != null)
                        {
                            CUIPanelContral.ShowAwardPanelByCustom(data.awardList, string.Empty);
                        }
                        EventDispatcher.GameWorld.DispatchEvent(CMailEvent.EventName.strGetMailOneKey);
                        break;
                    }
                case MSGID_TYPE.MSG_WORLD_PRIZE_OPT:
                    {
                        stWorldPrizeOpt data = NetMsgFactory.parsesWorldPrizeOpt(msg);
                        // Type 1 stores the prize and notifies listeners. Type 2 only raises the
                        // award event.
                        if (data.ucType == 1) //world PRIZE   
                        {
                            CData.cityInfo.UpdateWorldPrize(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.worldPrizeNotifyPrize, data);
                        }
                        else if (data.ucType == 2)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.worldPrizeAward, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_TITLE:
                    {
                        stPeerage data = NetMsgFactory.parsePeerageInfo(msg);
                        // Types 1 and 2 update peerage data and differ in their event. Type 4 is
                        // excluded by the "!= 4" test, type 5 updates the privilege value from
                        // nData1, and other types are ignored.
                        if (data.ucType == 1)
                        {
                            CData.playerInfo.UpdatePeerageData(data);

                            EventDispatcher.GameWorld.DispatchEvent(EventName.GongXunQueryEvent);
                        }
                        else if (data.ucType == 2)
                        {
                            CData.playerInfo.UpdatePeerageData(data);

                            EventDispatcher.GameWorld.DispatchEvent(EventName.DrawPeerageBuffEvent);

                        }
                        else if (data.ucType != 4)
                        {
                            if (data.ucType == 5)
                            {
                                //更新权限值
                                CData.playerInfo.UpdatePeeragePrivilage(data.nData1);
                            }
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_RECOMMEND:
                    {
                        stQueryRecommend data = NetMsgFactory.parseQueryRecommend(msg);
                        // Recommended users are stored, then passed with the event.
                        CData.userRelation.UpdateRecommendUsers(data);

                        EventDispatcher.GameWorld.DispatchEvent(CUserRelationEvent.EventName.strActQueryRecommendSuccess, data);

                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_LUCKY_DRAW_LOG:
                    {
                        stQueryLuckyDrawLog data = NetMsgFactory.parseQueryLuckyDrawLog(msg);
                        // The draw log is stored, and the event carries nothing.
                        CData.duplicate.UpdateBGMZLucyDrawLog(data);
                        EventDispatcher.GameWorld.DispatchEvent(CBGMZEvent.EventName.strActBGMZQueryLuckyDrawLog);
                        break;
                    }
                case MSGID_TYPE.MSG_GIFT_CODE:
                    {
                        stGiftCode data = NetMsgFactory.parseGiftCode(msg);
                        // Success (1) and failure (2) each pass nActData; other codes are ignored.
                        if (data.ucActType == 1) //收到奖励
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CActionEvent.GiftCodeEvent.strActGiftCodeAwardSuccess, data.nActData);
                        }
                        else if (data.ucActType == 2) //领取失败
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CActionEvent.GiftCodeEvent.strActGiftCodeAwardFail, data.nActData);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_USER_BUY_ITEM:
                    {//mystery shop
                        stQueryUserBuyShop data = NetMsgFactory.parseQueryUserBuyShop(msg);
                        // Buy counts are stored, then passed with the event.
                        CData.shop.UpdateShopUserTimes(data);

                        EventDispatcher.GameWorld.DispatchEvent(CUserCDTimeEvent.EventName.QueryUserBuyItemSuccess, data);

                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_GENERALS_ROLE_SKIN:
                    {
                        stQueryGeneralsRoleSkin data = NetMsgFactory.parseQueryGeneralsRoleSkin(msg);
                        // The skin list is stored before its argument-free event.
                        CData.role.UpdateGeneralSkinList(data);
                        EventDispatcher.GameWorld.DispatchEvent(CPlayerEvent.EventName.updategeneralskinlist);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_PHALANX:
                    {
                        stPhalanx data = NetMsgFactory.parseQueryPhalanx(msg);
                        // The same phalanx data updates both the role store and the phalanx store
                        // before the event.
                        CData.role.UpdatePhalanx(data);
                        CData.phalanx.UpdateData(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.query_phalanx);
                        break;
                    }
                case MSGID_TYPE.MSG_MYSTERY_SHOP_OPT:
                    {
                        stMysteryShopOpt data = NetMsgFactory.parseMysteryShopOpt(msg);
                        // Code 3 stores the shop info, and code 2 sets nMySteryShopEndTime to 0.
                        // Code 1 raises the start event before requesting the info.
                        if (data.ucAction == 3) //MYSTERY_SHOP_INFO
                        {
                            CData.shop.UpdateMysteryInfo(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.queryMysteryShopOpt);
                        }
                        else if (data.ucAction == 2) //MYSTERY_SHOP_END
                        {
                            CData.shop.nMySteryShopEndTime = 0;
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strMysteryShopOver);
                        }
                        else if (data.ucAction == 1) //MYSTERY_SHOP_START
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strMysteryShopStart);
                            CData.shop.QueryMysteryShopInfo();
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_ITEM_TYPE_COMPOSE_FAIL:
                    {
                        stItemComposeFailOpt data = NetMsgFactory.parseItemComposeFail(msg);
                        // fragmentList is built from the packet before the action-type test, so
                        // every branch uses the same list.
                        List<AwardInfo> fragmentList = CData.item.GetTreasureComposeFailItems(data);

                        if (data.ucActionType == 1) //Treasure Compose Result
                        {
                            CUIPanelContral.ShowAwardPanelByCustom(fragmentList, CConfig.CString.GetStr("treasure_composite_success"));
                            EventDispatcher.GameWorld.DispatchEvent(CDepotEvent.EventName.actTreasureComposeSuccess, fragmentList);
                        }
                        else if (data.ucActionType == 2) //Treasure Compose Result
                        {
                            // An empty list on a failed treasure compose shows the compose-fail
                            // tip instead of an empty award panel. The event is raised in both
                            // cases.
                            if (fragmentList.Count > 0)
                            {
                                CUIPanelContral.ShowAwardPanelByCustom(fragmentList, CConfig.CString.GetStr("treasure_composite_fail"));
                            }
                            else
                            {
                                CUIPanelContral.ShowTipByKey(CStringDefine.STR_TIPS_COMPOSE_FAIL);
                            }
                            EventDispatcher.GameWorld.DispatchEvent(CDepotEvent.EventName.actTreasureComposeFail, fragmentList);
                        }//Sell Equip Batch
                        else if (data.ucActionType == 5)
                        {
                            CUIPanelContral.ShowAwardPanelByCustom(fragmentList, string.Empty);
                            EventDispatcher.GameWorld.DispatchEvent(CDepotEvent.EventName.SellItemBatch);
                        }
                        else if (data.ucActionType == 6) //Equip Compose Result
                        {
                            CUIPanelContral.ShowAwardPanelByCustom(fragmentList, CConfig.CString.GetStr("equip_compose_success"));
                            EventDispatcher.GameWorld.DispatchEvent(CDepotEvent.EventName.itemTypeComposeSucc);
                        }
                        else if (data.ucActionType == 4)  //Equip Compose Result Fail
                        {
                            CUIPanelContral.ShowAwardPanelByCustom(fragmentList, CConfig.CString.GetStr("equip_compose_fail"));
                            EventDispatcher.GameWorld.DispatchEvent(CDepotEvent.EventName.itemTypeComposeSucc);
                        }
                        else if (data.ucActionType == 3) //Decompose
                        {
                            CUIPanelContral.ShowAwardPanelByCustom(fragmentList, CConfig.CString.GetStr("tips_decompose_success"));
                            EventDispatcher.GameWorld.DispatchEvent(CDepotEvent.EventName.actTreasureComposeFail, fragmentList);
                        }
                        else if (data.ucActionType == 7) //treasure fragment
                        {
                            CUIPanelContral.ShowAwardPanelByCustom(fragmentList, CConfig.CString.GetStr("tips_fragment_success"));
                            EventDispatcher.GameWorld.DispatchEvent(CDepotEvent.EventName.actTreasureComposeFail, fragmentList);
                        }
                        else if (data.ucActionType == 9) //Equip Forge Succ
                        {
                            CUIPanelContral.ShowAwardPanelByCustom(fragmentList, CConfig.CString.GetStr("equip_forge_succ"));
                            EventDispatcher.GameWorld.DispatchEvent(CDepotEvent.EventName.itemTypeComposeSucc);
                        }
                        else if (data.ucActionType == 8)   //Equip Forge Fail
                        {
                            CUIPanelContral.ShowAwardPanelByCustom(fragmentList, CConfig.CString.GetStr("equip_forge_fail"));
                            EventDispatcher.GameWorld.DispatchEvent(CDepotEvent.EventName.itemTypeComposeSucc);
                        }
                        else if (data.ucActionType == (int)eComposeFailType.eFusionRoleSuccess) //Fusion Role Success
                        {
                            CUIPanelContral.ShowAwardPanelByCustom(fragmentList, string.Empty);
                            CData.role.UpdateRoleDataAfterGuiZhen(0);
                            CGlobalData.nGuiZhenSelectRoleData = null;
                            EventDispatcher.GameWorld.DispatchEvent(EventName.eventGuizhenRoleSuccess);
                        }
                        else if (data.ucActionType == (int)eComposeFailType.eFusionEquipSuccess)//Fusion Weapon Success
                        {
                            CUIPanelContral.ShowAwardPanelByCustom(fragmentList, string.Empty);
                            CData.item.UpdateGodWeaponInfoAfterGuiZhen();
                            CGlobalData.nGuiZhenSelectRoleData = null;
                            EventDispatcher.GameWorld.DispatchEvent(EventName.eventGuizhenWeaponSuccess);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_ITEM_WASH_OPT:
                    {
                        stItemWashOpt data = NetMsgFactory.parseItemWashOpt(msg);
                        // Types 1 to 3 store the wash info and pass nWashState. Types 4 and 5
                        // store it and pass the item id.
                        if (data.ucActType == 1 || data.ucActType == 2 || data.ucActType == 3)
                        {
                            CData.item.SetItemWashInfo(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strActItemWashQueryInfo, data.nWashState);
                        }
                        else if (data.ucActType == 4) //ok
                        {
                            CData.item.SetItemWashInfo(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strActItemWashOK, data.nItemID);
                        }
                        else if (data.ucActType == 5) //cancel
                        {
                            CData.item.SetItemWashInfo(data);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strActItemWashCancel, data.nItemID);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_MONEY_BUY:
                    {
                        stCoinBuyOpt data = NetMsgFactory.parseCoinBuyOpt(msg);
                        // Buy results and both query kinds only raise events carrying the packet.
                        if (data.ucOperateType == (int)eMoneyBuyOptType.MONEY_BUY_OPT_BUY)//buy coin
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CBuyDataEvent.EventName.coinBuySuccess, data);
                        }
                        else if (data.ucOperateType == (int)eMoneyBuyOptType.MONEY_BUY_OPT_QUERY_TIMES || data.ucOperateType == (int)eMoneyBuyOptType.MONEY_BUY_OPT_QUERY_CUR_BUY_TIMES) //query the buy times
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CBuyDataEvent.EventName.coinQueryBuyTimes, data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_LEAGUE_ESTABLISH:
                    {
                        // An empty case, so this id is consumed here without parsing.
                        break;
                    }
                case MSGID_TYPE.MSG_LEAGUE:
                    {
                        stLeagueOpt data = NetMsgFactory.parseLeagueOpt(msg);
                        // League info is stored for every operation type. Only the buy-fight-times
                        // type raises an event, carrying nData.
                        CData.martialArts.UpdateLeagueInfo(data);

                        if (data.ucOperateType == (int)eLeagueOptType.LEAGUE_OPT_BYU_FIGHT_TIMES)
                        {
                            EventDispatcher.GameWorld.DispatchEvent("strLeagueBuyFightTimes", data.nData);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_LEAGUE_RIVALS:
                    {
                        stLeagueRivals data = NetMsgFactory.parseLeagueRivalsOpt(msg);

                        CData.martialArts.UpdateLeagueRivals(data);

                        break;
                    }
                case MSGID_TYPE.MSG_LEAGUE_MATCH_RIVAL:
                    {
                        // The rival match yields a plain int list, which is passed to
                        // UpdateWatchRival.
                        List<int> data = NetMsgFactory.parseRivalGenerals(msg);
                        CData.martialArts.UpdateWatchRival(data);

                        EventDispatcher.GameWorld.DispatchEvent(CMartialArtsEvent.EventName.strLeagueRivalMatch);
                        break;
                    }
                case MSGID_TYPE.MSG_LEAGUE_BATTLE_RESULT:
                    {
                        stLeagueBattleResult data = NetMsgFactory.parseLeagueBattleResultOpt(msg);

                        CData.martialArts.UpdateLeagueBattleResult(data);

                        break;
                    }
                case MSGID_TYPE.MSG_LEAGUE_HISTORY_RESPONSE:
                    {
                        // The history list is assigned directly to m_lstHistoryRecord, and the
                        // same reference is passed as the event argument.
                        CData.martialArts.m_lstHistoryRecord = NetMsgFactory.parseLeagueHistory(msg);

                        EventDispatcher.GameWorld.DispatchEvent(CMartialArtsEvent.EventName.strLeagueHistory, CData.martialArts.m_lstHistoryRecord);

                        break;
                    }
                case MSGID_TYPE.MSG_LEAGUE_BASE_INFO:
                    {
                        LeagueBaseInfo data = NetMsgFactory.parseLeagueBaseInfo(msg);

                        // The base info replaces m_BaseInfo before the event.
                        CData.martialArts.m_BaseInfo = data;
                        EventDispatcher.GameWorld.DispatchEvent(CMartialArtsEvent.EventName.str_league_base_info);
                        break;
                    }
                case MSGID_TYPE.MSG_EMONEY_DRAW:
                    {
                        stDrawTreasureOpt data = NetMsgFactory.parseDrawTreasureOpt(msg);
                        // m_stInfo is updated on every draw message. Type 0 raises the success
                        // event with the full packet; any other type raises the info event with
                        // only info.
                        CData.item.m_stInfo = data.info;
                        if (data.ucOperateType == 0)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CDrawTreasureEvent.EventName.drawTreasureSuccess, data);
                        }
                        else
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CDrawTreasureEvent.EventName.drawTreasureInfo, data.info);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_ACTIVE_START_TIME:
                    {
                        stActivityTimeOpt data = NetMsgFactory.parseActivityTimeOpt(msg);
                        // Activity times are stored with no event.
                        CData.playerInfo.UpdateActivityTime(data);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_EXPEDITION_OTHER_PLAYER_INFO:
                    {
                        stQueryExpeditionOtherPlayerInfo data = NetMsgFactory.parseQueryExpeditionOtherPlayerInfo(msg);
                        EventDispatcher.GameWorld.DispatchEvent(CDuplicateEvent.EventName.event_query_expedition_other_player_info, data);
                        break;
                    }
                case MSGID_TYPE.MSG_TIP_STR_INFO:
                    {
                        stTipStrInfo data = NetMsgFactory.parseTipStrInfo(msg);
                        // Type 0 shows the server-supplied text as a plain tip. Type 1 shows it in
                        // a confirm dialog titled comm_prompt with null callbacks. Other types are
                        // ignored.
                        if (data.ucTipType == 0) //tips
                        {
                            CUIPanelContral.ShowTip(data.strTipDesc);
                        }
                        else if (data.ucTipType == 1)//common tip
                        {
                            CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), data.strTipDesc, null, null);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CITY_PLAYER_DAMAGE_LIST:
                    {
                        stCityPlayerDamageList data = NetMsgFactory.parseCityPlayerDamageList(msg);
                        // Damage entries accumulate, and the end packet calls
                        // SyncPlayerDamageListEnd.
                        CData.cityInfo.SyncPlayerDamageList(data);
                        if (data.ucEndFlag == 1)
                        {
                            CData.cityInfo.SyncPlayerDamageListEnd();
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_GOLDHEART:
                    {
                        stGoldHeart data = NetMsgFactory.parseGoldHeart(msg);
                        // Both values are stored before the event that carries the packet.
                        CData.playerInfo.UpdateGoldHeartData(data.nData, data.nExData);
                        EventDispatcher.GameWorld.DispatchEvent(CTaskEvent.EventName.strGoldHeartUpgradeSuccess, data);
                        break;
                    }
                case MSGID_TYPE.MSG_HONOR:
                    {
                        stHonor data = NetMsgFactory.parseHonor(msg);
                        if (data.ucActionType == (int)eHonorOptType.HONOR_OPT_EXCHANGE)
                        {
                            // Exchange passes nData2 first, then nData. Query only stores.
                            EventDispatcher.GameWorld.DispatchEvent("ExchangeHonor", data.nData2, data.nData);
                        }
                        else if (data.ucActionType == (int)eHonorOptType.HONOR_OPT_QUERY)
                        {
                            CData.playerInfo.UpdateHonor(data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_TALENT:
                    {
                        stTalentOpt data = NetMsgFactory.parseTalengOpt(msg);
                        // Only the query stores data. Upgrade passes two values, while buy and
                        // one-key upgrade only raise events.
                        if (data.ucType == (int)eTalentType.TALENT_QUERY)//query talent opt
                        {
                            CData.playerInfo.UpdateTalengData(data.nData1, data.nData2);
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strTalentSync, data.nData1, data.nData2);
                        }
                        else if (data.ucType == (int)eTalentType.TALENT_UPGRADE) //upgrade talent
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strTalentUpgradeSuccess, data.nData1, data.nData2);
                        }
                        else if (data.ucType == (int)eTalentType.TALENT_BUY) //buy talent
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strTalentBuySuccess);
                        }
                        else if (data.ucType == (int)eTalentType.TALENT_ONE_KEY_UPGRADE) //upgrade many times
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.strTalentUpgradeOneKeySuccess);
                        }

                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_ARTIFACT:
                    {
                        stArtifact data = NetMsgFactory.parseArtifactMsg(msg);

                        // The artifact data is stored, then the event is raised with no arguments.
                        CData.artifact.UpdateArtifactData(data);

                        EventDispatcher.GameWorld.DispatchEvent(CArtifactEvent.EventName.event_artifact_query_success);
                        break;
                    }
                case MSGID_TYPE.MSG_ARTIFACT_OPT:
                    {
                        stArtifactOpt data = NetMsgFactory.parseArtifactOptMsg(msg);
                        // Unlock passes nData1; refine and save pass nData6.
                        if (data.ucAction == 0) //解锁
                        {
                            CData.artifact.UpdateUnlockArtifactOpt(data);

                            EventDispatcher.GameWorld.DispatchEvent(CArtifactEvent.EventName.event_artifact_unlock_success, data.nData1);
                        }
                        else if (data.ucAction == 1)  //提炼
                        {
                            CData.artifact.UpdateArtifactRefineOptData(data);
                            EventDispatcher.GameWorld.DispatchEvent(CArtifactEvent.EventName.event_artifact_refine_success, data.nData6);
                        }
                        else if (data.ucAction == 2) //保存
                        {
                            CData.artifact.UpdateArtifactSaveOptData(data);
                            EventDispatcher.GameWorld.DispatchEvent(CArtifactEvent.EventName.event_artifact_save_success, data.nData6);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_NEW_SERVER_SHOP:
                    {
                        stNewSvrShopOpt data = NetMsgFactory.parsesNewSvrShopOpt(msg);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.strOperateActiveRushShopQuery, data);
                        break;
                    }
                case MSGID_TYPE.MSG_TOP_PLAYER_SHOW:
                    {
                        stTopPlayerShow data = NetMsgFactory.parseTopPlayerShow(msg);
                        CData.worldTour.SetData(data);
                        EventDispatcher.GameWorld.DispatchEvent(CWorldTourEvent.worldTourUIUpdate);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_USER_ACHIEVEMENT:
                    {
                        stUserAchievement data = NetMsgFactory.parseUserAchievementMsg(msg);
                        // The peerage flag is refreshed only after the last achievement packet.
                        CData.playerInfo.UpdateUserAchievement(data);
                        if (data.ucEndFlag == 1)
                        {
                            Utils.UpdatePeerageFlag();
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_MOUNT:
                    {
                        stMount data = NetMsgFactory.parseMountMsg(msg);
                        // Every mount message updates the store first. Type 0 raises the query
                        // event.
                        CData.mount.UpdateMountInfo(data);
                        if (data.ucActType == 0)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CMountEvent.EventName.strMountQuery);
                        }
                        else if (data.ucActType == 1)
                        {
                            if (data.mountList.Count > 0)
                            {
                                // State 0 turns the id into 0 before both events. Example: a first
                                // entry with nMountID 12 and ucMountState 0 sends 0, and the same
                                // entry with state 1 sends 12. An empty list raises neither event.
                                int nMountID = data.mountList[0].nMountID;
                                if (data.mountList[0].ucMountState == 0)//false
                                {
                                    nMountID = 0;
                                }

                                EventDispatcher.GameWorld.DispatchEvent(CMountEvent.EventName.saveMount, nMountID);//save 

                                EventDispatcher.GameWorld.DispatchEvent(CMountEvent.EventName.strMountSetState, nMountID);
                            }
                        }
                        else if (data.ucActType == 2)
                        {
                            if (data.mountList.Count > 0)
                            {
                                int nMountID = data.mountList[0].nMountID;
                                EventDispatcher.GameWorld.DispatchEvent(CMountEvent.EventName.strMountGetSuccess, nMountID);
                            }
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CHANGE_NAME:
                    {
                        stChangeNameOpt data = NetMsgFactory.parseChangeNameMsg(msg);
                        // Codes 2 to 4 reuse the newbie-guide name error events. Code 6 stores
                        // strNewName as the player name.
                        if (data.ucActType == 2)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CNewbieGuideEvent.EventName.syncNewbieGuideChooseNameLengthLimit);
                        }
                        else if (data.ucActType == 3)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CNewbieGuideEvent.EventName.syncNewbieGuideChooseNameIllegal);
                        }
                        else if (data.ucActType == 4)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CNewbieGuideEvent.EventName.syncNewbieGuideChooseNameRepeat);
                        }
                        else if (data.ucActType == 6)
                        {
                            CData.playerInfo.strPlayerName = data.strNewName;
                            EventDispatcher.GameWorld.DispatchEvent(CNewbieGuideEvent.EventName.syncNewbieGuideChangeNameSuccess);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_BGMZ_OPT:
                    {
                        stBgmzOpt data = NetMsgFactory.parsestCMsgBgmzOpt(msg);
                        // Battle (2) and sweep (5) both go through FightBGMZ and differ only in
                        // the event.
                        if (data.ucActType == 1) //query ready bout
                        {
                            CData.duplicate.SyncBGMZInfo(data);
                            EventDispatcher.GameWorld.DispatchEvent(CBGMZEvent.EventName.strActBGMZreadyQuery);
                        }
                        else if (data.ucActType == 2) //battle
                        {
                            CData.duplicate.FightBGMZ(data);
                            EventDispatcher.GameWorld.DispatchEvent(CBGMZEvent.EventName.strActBGMZFight);
                        }
                        else if (data.ucActType == 3) // notify choose
                        {
                            CData.duplicate.SyncBGMZChoose(data);
                            EventDispatcher.GameWorld.DispatchEvent(CBGMZEvent.EventName.strActBGMZNotifyDuplicate);
                        }
                        else if (data.ucActType == 4)  //buy time
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CBGMZEvent.EventName.actBGMZBuyTimeSuccess);
                        }
                        else if (data.ucActType == 5) //sweep the next bout
                        {
                            CData.duplicate.FightBGMZ(data);
                            EventDispatcher.GameWorld.DispatchEvent(CBGMZEvent.EventName.strActBGMZSweep);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_PHALANX_FORCE:
                    {
                        stPhalanxForce data = NetMsgFactory.parsePhalanxForceMsg(msg);
                        // The force bonus updates both the role store and the phalanx store before
                        // the event.
                        CData.role.UpdatePhalanxForceBouns(data);
                        CData.phalanx.UpdateForceData(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.strPhalanxSetFight, data);
                        break;
                    }
                case MSGID_TYPE.MSG_MIN_PLAYER_LIST:
                    {
                        stMinPlayerList data = NetMsgFactory.parseMinPlayerList(msg);
                        // The server's remaining fight count overwrites the local count, including
                        // any decrements made by MSG_MIN_OCCUPY results.
                        CData.social.ucMinRobLeftTimes = data.ucLeftFightTimes;
                        CData.social.UpdateMinPlayerList(data);
                        EventDispatcher.GameWorld.DispatchEvent(CEventUnderDigEvent.EventName.strDigQueryMinPlayer);
                        break;
                    }
                case MSGID_TYPE.MSG_MIN_REVENGE_PLAYER_LIST:
                    {
                        stMinRevengePlayerList data = NetMsgFactory.parseMinRevengePlayerList(msg);
                        // Uses the same overwrite rule for the revenge count.
                        CData.social.ucMinRevengeLeftTimes = data.ucLeftFightTimes;
                        CData.social.UpdateMinRevengePlayerList(data);
                        EventDispatcher.GameWorld.DispatchEvent(CEventUnderDigEvent.EventName.strDigQueryMinRevenge);
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_FIRE_AWARD:
                    {
                        stCorpFireAward data = NetMsgFactory.parseCorpFireAwardMsg(msg);
                        // Only type 1 raises the award event, carrying three separate values.
                        if (data.ucType == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.event_family_fire_award, data.nUserExp, data.nTiteExp, data.nCorpsDonate);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_ITEM_REAL:
                    {
                        stItemReal data = NetMsgFactory.parseItemRealMsg(msg);
                        // Action 0 and action 2 only raise events. Action 1 empties the wash cache
                        // before its event.
                        if (data.ucAction == 0) //处理完成
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.actTypeTreasureWashRefine);
                        }
                        else if (data.ucAction == 1) //确认洗练
                        {
                            CGlobalData.saveTreasureWashData.Clear();//洗练成功之后清除缓存

                            EventDispatcher.GameWorld.DispatchEvent(EventName.actTypeTreasureWashConfirm);
                        }
                        else if (data.ucAction == 2) //传承成功
                        {
                            EventDispatcher.GameWorld.DispatchEvent(EventName.actTypeTreasureInheritSuccess);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_ITEM_REAL_RESPONSE:
                    {
                        stItemRealResponse data = NetMsgFactory.parseItemRealReponseMsg(msg);
                        // The wash response updates the cache before being passed on.
                        CGlobalData.saveTreasureWashData.UpdateWashData(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.actTypeTreasureWashRefineReponse, data);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_WORLD_BOSS_LAST_KILLER_INFO:
                    {
                        stWorldBossKillerInfo data = NetMsgFactory.parseWorldBossKillerInfo(msg);
                        CData.duplicate.UpdateWorldBossKiller(data);

                        EventDispatcher.GameWorld.DispatchEvent(EventName.world_boss_query_killer);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_GENERALS_LEFT_LIFE:
                    {
                        stQueryGeneralsLeftLife data = NetMsgFactory.parseGeneralsLeftLife(msg);
                        // Types 1 (generals) and 2 (monsters) write different treasure stores but
                        // raise the same event. Type 3 updates guild war hp.
                        if (data.ucType == 1) //general
                        {
                            CData.duplicate.UpdateTreasureActiveGeneralsLife(data.m_lstUnit);
                            EventDispatcher.GameWorld.DispatchEvent(CActiveEvent.EventName.strTypeResetGeneralsLeftLife);
                        }
                        else if (data.ucType == 2) //monster
                        {
                            CData.duplicate.UpdateTreasureActiveMonsterLife(data.m_lstUnit);
                            EventDispatcher.GameWorld.DispatchEvent(CActiveEvent.EventName.strTypeResetGeneralsLeftLife);

                        }
                        else if (data.ucType == 3)
                        {
                            CData.guildwar.UpdateRoleHp(data);
                            EventDispatcher.GameWorld.DispatchEvent(CGuildWarEvent.EventName.event_query_guard_war_generals_hp_success);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_MONSTER_EVENT:
                    {
                        stWorldMonsterEvent data = NetMsgFactory.parseWorldMonsterEventInfo(msg);
                        // Only nData is passed to the world monster store.
                        CData.worldMonster.UpdateActivifyState(data.nData);
                        break;
                    }
                case MSGID_TYPE.MSG_MONSTER_LST:
                    {
                        stWorldMonsterList data = NetMsgFactory.parseWorldMonsterListInfo(msg);
                        // Type 0 updates the monster list, and type 1 updates activity data;
                        // neither raises an event.
                        if (data.ucActType == 0)
                        {
                            CData.worldMonster.UpdateMonsterList(data);
                        }
                        else if (data.ucActType == 1)
                        {
                            CData.worldMonster.UpdateActivifyData(data);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_FIGHT_WORLD_MONSTER:
                    {
                        stFightWorldMonster data = NetMsgFactory.parseFightWorldMonsterInfo(msg);
                        // States 1 to 4 only pick a tip, and other states show nothing.
                        if (data.nState == 1)
                        {
                            CUIPanelContral.ShowTipByKey(CStringDefine.STR_WORLD_MONSTER_TIP_REFRESH);
                        }
                        else if (data.nState == 2)
                        {
                            CUIPanelContral.ShowTipByKey(CStringDefine.STR_WORLD_MONSTER_TIP_BATTLE);
                        }
                        else if (data.nState == 3)
                        {
                            CUIPanelContral.ShowTipByKey(CStringDefine.STR_ARENA_BATTLE_CD_TIME_ENOUGH);
                        }
                        else if (data.nState == 4)
                        {
                            CUIPanelContral.ShowTipByKey(CStringDefine.ACTIVE_OVER);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_ACTIVITY_LOTTERY:
                    {
                        stActivityLottery data = NetMsgFactory.parseActivityLottery(msg);
                        // Only nData is passed on; the record query below passes the full struct.
                        EventDispatcher.GameWorld.DispatchEvent(CLotteryEvent.EventName.activityLottery, data.nData);
                        break;
                    }
                case MSGID_TYPE.MSG_ACTIVITY_LOTTERY_QUERY:
                    {
                        stLotteryRecoed data = NetMsgFactory.parseLotteryRecoed(msg);
                        EventDispatcher.GameWorld.DispatchEvent(CLotteryEvent.EventName.activityLotteryQuery, data);
                        break;

                    }
                case MSGID_TYPE.MSG_CORPS_BOSS_DAMAGE_LIST:
                    {
                        stCorpBossDamageList data = NetMsgFactory.parsestCorpBossDamageList(msg);
                        // The damage rank is stored, then the event is raised with no arguments.
                        CData.duplicate.SetCorpBossDamageRank(data);
                        EventDispatcher.GameWorld.DispatchEvent(CCorpBossEvent.EventName.CorpBossDamageRank);
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_INVITE_APPLY:
                    {
                        stCorpsInvite data = NetMsgFactory.parseCorpsInviteInfo(msg);
                        // The invite is stored without an event.
                        CData.corps.AddCorpInviteInfo(data);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_USER_GET_BACK_AWARD:
                    {
                        stUserGetBackAward data = NetMsgFactory.parseQueryUserGetBackAwardInfo(msg);
                        // Get-back awards and their option times below are stored without events.
                        CData.active.UpdateUserGetBackAwardList(data);

                        break;
                    }
                case MSGID_TYPE.MSG_USER_GET_BACK_AWARD_OPT:
                    {
                        stGetBackAwardOpt data = NetMsgFactory.parseGetBackAwardOpt(msg);
                        CData.active.UpdateGetBackAwardTimes(data);

                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_RESOURCE_OPT:
                    {
                        stCorpsResourceOpt data = NetMsgFactory.parseCorpsResourceOpt(msg);
                        // Act types are compared against CDTimeType constants. BATTLE_OVER,
                        // BATTLE_START and BOSS_REPORT have empty branches. NO_SCORE shows a tip
                        // and then requests the can-fight list.
                        if (data.ucActType == (int)CDTimeType.CORPS_RESOURCE_UPDATE)
                        {
                            CData.corps.UpdateCorpResBossInfo(data);
                        }
                        else if (data.ucActType == (int)CDTimeType.CORPS_RESOURCE_BOSS_HP_UPDATE)
                        {
                            CData.corps.UpdateCorpResBossHP(data);
                        }
                        else if (data.ucActType == (int)CDTimeType.CORPS_RESOURCE_BOSS_DIE_TIME)
                        {
                            CData.corps.SetCorpResBossDie();
                        }
                        else if (data.ucActType == (int)CDTimeType.CORPS_RESOURCE_BOSS_BATTLE_OVER)
                        {
                        }
                        else if (data.ucActType == (int)CDTimeType.CORPS_RESOURCE_BOSS_BATTLE_START)
                        {
                        }
                        else if (data.ucActType == (int)CDTimeType.CORPS_RESOURCE_BOSS_BATTLE_IS_EXIST)
                        {
                            CUIPanelContral.ShowTipByKey(CStringDefine.STR_CORP_RES_BOSS_IS_BATTING);
                        }
                        else if (data.ucActType == (int)CDTimeType.CORPS_RESOURCE_BOSS_BATTLE_NOT_EXIST)
                        {
                            CUIPanelContral.ShowTipByKey(CStringDefine.STR_CORP_RES_BOSS_BATTLEING);
                        }
                        else if (data.ucActType == (int)CDTimeType.CORPS_RESOURCE_BOSS_PVP_BATTLE_WIN)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpResBossFightPvpWin, data.n64Data);
                        }
                        else if (data.ucActType == (int)CDTimeType.CORPS_RESOURCE_BOSS_PVP_BATTLE_LOST)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpResBossFightPvpLost, data.n64Data);
                        }
                        else if (data.ucActType == (int)CDTimeType.CORPS_RESOURCE_PVP_BATTLE_NO_SCORE)
                        {
                            CUIPanelContral.ShowTipByKey(CStringDefine.STR_CORP_RES_BOSS_NO_SCORE);
                            CData.corps.QueryCorpsResourceCanFight();
                        }
                        else if (data.ucActType == (int)CDTimeType.CORPS_RESOURCE_SCORE_SYNC)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpResBossScoreSync);
                        }
                        else if (data.ucActType == (int)CDTimeType.CORPS_RESOURCE_BOSS_REPORT)
                        {

                        }
                        else if (data.ucActType == (int)CDTimeType.CORPS_RESOURCE_BOSS_BATTLE_BOSS_WIN)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpResBossFightBossSuccess, data.n64Data, data.nData2);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_USER_CORPS_RESOURCE:
                    {
                        stQueryUserCorpsResource data = NetMsgFactory.parseQueryUserCorpsResource(msg);
                        // This and the resource, rank and can-fight replies below are only stored,
                        // with no events.
                        CData.corps.UpdateUserCorpsResourceInfo(data);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_CORPS_RESOURCE:
                    {
                        stQueryCorpsResource data = NetMsgFactory.parseQueryCorpsResource(msg);
                        CData.corps.UpdateCorpsResourceInfo(data);


                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_USER_CORPS_RESOURCE_RANK:
                    {
                        stQueryUserCorpsResourceRank data = NetMsgFactory.parseQueryUserCorpsResourceRank(msg);
                        CData.corps.UpdateUserCorpsResourceRank(data);

                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_CORPS_RESOURCE_RANK:
                    {
                        stQueryCorpsResourceRank data = NetMsgFactory.parseQueryCorpsResourceRank(msg);
                        CData.corps.UpdateCorpsResourceRank(data);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_CORPS_RESOURCE_CAN_FIGHT:
                    {
                        stQueryCorpsResourceCanFight data = NetMsgFactory.parseQueryCorpsResourceCanFight(msg);
                        CData.corps.UpdateQueryCorpsResourceCanFightList(data);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_CONFIG:
                    {
                        stConfigInfo data = NetMsgFactory.parseServerConfig(msg);
                        // Server config is stored with no event.
                        CData.playerInfo.SyncServerConfig(data);
                        break;
                    }
                case MSGID_TYPE.MSG_RED_BAG:
                    {
                        stRedPacket data = NetMsgFactory.parseRedPacket(msg);
                        // Send success (2) shows a tip, queries both packet lists and raises an
                        // event. Code 3 queries both lists and opens the view panel.
                        if (data.ucActType == 2)
                        {
                            CUIPanelContral.ShowTipByKey(CStringDefine.STR_CORP_RED_PACKET_SEND_SUCCESS);
                            CData.corps.QueryMyRedPacket();
                            CData.corps.QueryCorpRedPacket();
                            EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpRedPacketActPay);
                        }
                        else if (data.ucActType == 3)
                        {
                            CData.corps.QueryMyRedPacket();
                            CData.corps.QueryCorpRedPacket();
                            CUIPanelContral.ShowCorpsRedPacketViewPanel();
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_RED_BAG_MINE_RESPONSE:
                    {
                        stRedPacketMine data = NetMsgFactory.parseCorpMyRedPacket(msg);
                        // Stored on every packet, but the event fires only when the list is
                        // non-empty, so an empty answer reaches no listener.
                        CData.corps.AddMyRedPacket(data);
                        if (data.lstRedPacketMine.Count > 0)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpRedPacketQueryMineSuccess);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_RED_BAG_CORPS_RESPONSE:
                    {
                        stRedPacketCorps data = NetMsgFactory.parseCorpRedPacket(msg);
                        // Follows the same non-empty rule for the corps packet list.
                        CData.corps.AddCorpRedPacket(data);
                        if (data.lstRedPacketCorps.Count > 0)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpRedPacketQueryCorpsSuccess);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_RED_BAG_SPLIT_LST:
                    {
                        stRedPacketSplit data = NetMsgFactory.parseCorpRedPacketSplitInfo(msg);
                        // Split info is stored before the event.
                        CData.corps.AddSplitRedPacket(data);
                        EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpRedPacketSplitList);
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_AUCTION:
                    {
                        // Bid (action 1) and auction (action 2) handle their own ucRes codes and
                        // bonus; a shared chain then checks ucRes 2, 1 and 4 for either action.
                        // Example: action 1 with ucRes 2 matches neither 0 nor 6 and checks nData
                        // for a bonus. It then shows the item-gone tip, removes the item and
                        // raises the one-shot event with 0.
                        stCorpAuction data = NetMsgFactory.parseCorpAuction(msg);

                        if (data.ucAction == 1)  //出价
                        {
                            // A bid with ucRes 0 removes the item and passes its id. With ucRes 6
                            // the item is also removed, and the event gets the packet plus two
                            // flags.
                            if (data.ucRes == 0)
                            {
                                CUIPanelContral.ShowTipByKey(CStringDefine.STR_CORP_AUCTION_ONE_PRICE_SUCCESS);
                                CData.corps.DelAuctionItemData(data.n64Data);
                                EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpAuctionActAutionOnce, data.n64Data);
                            }
                            else if (data.ucRes == 6)
                            {
                                bool isSelt = true;
                                // IsHasAuctioned is read before DelAuctionItemData, so the flag
                                // reflects the item as it was before removal.
                                bool isHas = CData.corps.IsHasAuctioned(data.n64Data);
                                CData.corps.DelAuctionItemData(data.n64Data);
                                EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpAuctionActAuction, data, isSelt, isHas);
                            }

                            //通知界面拍卖奖励地方于更新
                            if (data.nData != 0)
                            {
                                // Action 1 takes the bonus from nData, while action 2 below takes
                                // it from nData2.
                                CData.corps.nAuctionBonus = data.nData;
                                EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpAuctionAuctionBonus);
                            }
                        }
                        else if (data.ucAction == 2) //拍卖
                        {
                            if (data.ucRes == 0)
                            {
                                CUIPanelContral.ShowTipByKey(CStringDefine.STR_CORP_AUCTION_ACT_AUCTION_SUCCESS);
                                // A successful auction with nData above 0 updates the item; with 0
                                // the item is removed instead.
                                if (data.nData > 0)
                                {
                                    bool isSelt = false;
                                    bool isHas = false;
                                    CData.corps.UpdateAuctionItemData(data);
                                    EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpAuctionActAuction, data, isSelt, isHas);
                                }
                                else
                                {
                                    CData.corps.DelAuctionItemData(data.n64Data);
                                    EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpAuctionActAutionOnce, data.n64Data);
                                }
                            }
                            else if (data.ucRes == 3)
                            {
                                // The price changes only when an item is selected, but the event
                                // is raised either way.
                                if (CData.corps.selectAuctionData != null)
                                {
                                    CData.corps.selectAuctionData.nCurPrice = data.nData;
                                }
                                EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpAuctionPriceChange);

                            }
                            else if (data.ucRes == 5)	//拍卖成功
                            {
                                bool isSelt = true;
                                bool isHas = CData.corps.IsHasAuctioned(data.n64Data);
                                // For ucRes 5, an nData of 0 deletes the item; otherwise it is
                                // updated with the extra true argument.
                                if (data.nData == 0)
                                {
                                    CData.corps.DelAuctionItemData(data.n64Data);
                                }
                                else
                                {
                                    CData.corps.UpdateAuctionItemData(data, true);
                                }
                                EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpAuctionActAuction, data, isSelt, isHas);
                            }


                            //通知界面拍卖奖励地方于更新
                            if (data.nData2 != 0)
                            {
                                CData.corps.nAuctionBonus = data.nData2;
                                EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpAuctionAuctionBonus);
                            }
                        }


                        // Runs for both actions after the branches above.
                        if (data.ucRes == 2) //拍卖品已被拍走
                        {
                            CUIPanelContral.ShowTipByKey(CStringDefine.STR_CORP_AUCTION_ITEM_HAS_GONE);
                            CData.corps.DelAuctionItemData(data.n64Data);
                            EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpAuctionActAutionOnce, 0);
                        }
                        else if (data.ucRes == 1) //拍卖时间已过
                        {
                            CUIPanelContral.ShowTipByKey(CStringDefine.STR_CORP_AUCTION_IS_OVER);
                            CData.corps.QueryAuctionItemLst();
                        }
                        else if (data.ucRes == 4) //自篮对同一物品的拍卖个数超过限制
                        {
                            if (CData.corps.selectAuctionData != null)
                            {
                                // The limit for the selected item type is read from config and
                                // used to fill the tip. Nothing is shown when no item is selected.
                                int nBuyLimit = CConfig.auctions.GetBuyLimitByItemTypeID(CData.corps.selectAuctionData.nItemTypeID);
                                CUIPanelContral.ShowTipByKey(CStringDefine.STR_CORP_AUCTION_BUY_LIMIT, nBuyLimit);
                            }
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_AUCTION_ITEM_LST:
                    {
                        stCorpAuctionItemList data = NetMsgFactory.parseCorpAuctionItemLst(msg);
                        // Items accumulate, and the packet with ucEnd 1, not ucEndFlag, raises the
                        // event. The log list below uses the same marker.
                        CData.corps.AddAuctionItemData(data);
                        if (data.ucEnd == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpAuctionItemList);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_CORPS_AUCTION_LOG_LST:
                    {
                        stCorpAuctionLog data = NetMsgFactory.parseCorpAuctionLogLst(msg);
                        CData.corps.AddAuctionLogData(data);
                        if (data.ucEnd == 1)
                        {
                            EventDispatcher.GameWorld.DispatchEvent(CCorpEvent.EventName.strCorpAuctionLogList);
                        }
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_TITLE_RIGHT_EXTENSION:
                    {
                        stQueryTitleRightExtension data = NetMsgFactory.parseQueryTitleRightExtension(msg);
                        // The privilege list is stored without an event.
                        CData.playerInfo.UpdatePrivilageList(data);
                        break;
                    }
                case MSGID_TYPE.MSG_TITLE_RIGHT_EXTENSION_OPT:
                    {
                        stTitleRightExtensionOpt data = NetMsgFactory.parseTitleRightExtensionOpt(msg);
                        // Only the title right id is passed on.
                        EventDispatcher.GameWorld.DispatchEvent(CPeerageEvent.EventName.strPrivilageUpgradeSuccess, data.nTitleRightID);
                        break;
                    }
                case MSGID_TYPE.MSG_LAST_ARENA_FAIL:
                    {
                        stLastArenaFail data = NetMsgFactory.parseLastArenaFail(msg);
                        // The last arena loss and the city battle notice below both raise
                        // strHUDfailRemind after storing their data.
                        CData.lastArenaFail.AddLastFailData(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.strHUDfailRemind);
                        break;
                    }
                case MSGID_TYPE.MSG_CITY_BATTLE_NOTIFY:
                    {
                        stCityBattleNotify data = NetMsgFactory.parseCityBattleNotify(msg);
                        CData.lastArenaFail.AddCityBattleNotifyData(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.strHUDfailRemind);
                        break;
                    }
                case MSGID_TYPE.MSG_QUERY_DRUNKERY_RANK:
                    {
                        stCityPubRank data = NetMsgFactory.parseCityPubRank(msg);
                        // Rank data is added to nowPubInfo before the event.
                        CData.cityInfo.nowPubInfo.AddCityPubRankData(data);
                        EventDispatcher.GameWorld.DispatchEvent(EventName.strDrunkeryOptQueryRank);
                        break;
                    }
                default:
                    {
                        // Unknown ids end here and are ignored.
                        break;
                    }
            }
        }

        /// <summary>
        /// Empty body; within this class it is called only from the finalizer.
        /// </summary>
        private void OnDestroy()
        {

        }
    }
}
