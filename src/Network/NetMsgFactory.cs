/*
 * Turns each received server message into its reply structure. Each public static parse method
 * handles one message, reading from the NetMsgBase it is given. Private static read helpers decode
 * one repeated entry each and are called from inside the parse loops. The class keeps no state of
 * its own. The only shared state is the read position inside the message, which every Read call
 * moves forward, so the order of calls in a method is the message layout, and two parses must not
 * run on one message at the same time. Picking which parse method fits a message is left to the
 * caller.
 */
using System.Collections.Generic;

namespace Network
{
    /// <summary>
    /// 网络消息解析: builds each reply structure (st*) from a received message with the NetMsgBase
    /// readers, field by field in the order of the st* class, which is the order on the wire.
    /// Lists without a count field of their own carry a one-byte count before their entries, as the
    /// CMsg writers send them (WriteByte((byte)list.Count)); fixed arrays send every slot. Names
    /// travel as fixed 16-byte fields (WriteMultiByte(name, 16)), other strings as a one-byte length
    /// and the bytes (WriteString).
    /// </summary>
    public class NetMsgFactory
    {
        #region 消息解析
        /// <summary>
        /// Reads the register reply in this order: type byte, role type and face ints, the 16-byte
        /// player name, then the login info string. The login info is the only variable-length
        /// field and it comes last, so no fixed field depends on how long it is. A field added
        /// after it has to be read after ReadLowStr.
        /// </summary>
        public static stRegister parseRegister(NetMsgBase msg)
        {
            stRegister data = new stRegister();
            data.ucType = msg.ReadByte();
            data.nRoleType = msg.ReadInt();
            data.nFace = msg.ReadInt();
            data.strPlayerName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strLoginInfo = msg.ReadLowStr(NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// The peer address is read as a plain int into dwPeerIP, before the type byte. The parser
        /// stores it as read, with no conversion or check.
        /// </summary>
        public static stLogin parseLogin(NetMsgBase msg)
        {
            stLogin data = new stLogin();
            data.dwPeerIP = msg.ReadInt();
            data.ucType = msg.ReadByte();
            return data;
        }

        /// <summary>
        /// Builds the whole player record in one straight pass with no lists. Account and corps IDs
        /// are 64-bit reads and the other counters are ints. Using ReadInt where ReadInt64 belongs,
        /// or the other way round, would move the start of every later field and corrupt the rest
        /// of the record without any error.
        /// </summary>
        public static stPlayerInfo parsePlayerInfo(NetMsgBase msg)
        {
            stPlayerInfo data = new stPlayerInfo();
            data.nAccountID = msg.ReadInt64();
            data.nLev = msg.ReadInt();
            data.nExp = msg.ReadInt();
            data.nFace = msg.ReadInt();
            data.nCorpsDonate = msg.ReadInt();
            data.nMoney = msg.ReadInt();
            data.nEmoney = msg.ReadInt();
            data.nEMoneyPay = msg.ReadInt();
            data.nVip = msg.ReadInt();
            data.nArenaScore = msg.ReadInt();
            data.nStrength = msg.ReadInt();
            data.nSignTimes = msg.ReadInt();
            data.nSkillPoint = msg.ReadInt();
            data.nDrawItemFreeTime = msg.ReadInt();
            data.nDrawGeneralsFreeTime = msg.ReadInt();
            data.nProactivePoint = msg.ReadInt();
            data.nEnsureGeneralsFlag = msg.ReadInt();
            data.nMapID = msg.ReadInt();
            data.nCorpsID = msg.ReadInt64();
            data.nCorpFireMapID = msg.ReadInt();
            data.strPlayerName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            // The newbie guide progress comes as a 256-byte fixed field, read with the same page
            // code as the 16-byte names. Because its width is fixed, the ints after it are found
            // no matter how much of it is filled.
            data.strNewGuideProcess = msg.ReadMultiByte(256, NetDefine.PAGE_CODE);
            data.nBlessValue = msg.ReadInt();
            data.nWonderPoint = msg.ReadInt();
            data.nNewbieGuideFlag = msg.ReadInt();
            data.nFriendLev = msg.ReadInt();
            data.nFriendExp = msg.ReadInt();
            data.nArmySciencePoint = msg.ReadInt();
            data.nAutoBattle = msg.ReadInt();
            data.nTitle = msg.ReadInt();
            data.nTitleStateExp = msg.ReadInt();
            data.nOfficalMoney = msg.ReadInt();
            data.nAchievementCompleteTimes = msg.ReadInt();
            data.nWorldGeneralsTypeID = msg.ReadInt();
            data.nWorldSkin = msg.ReadInt();
            // The account name is the one length-prefixed string in this record, and it sits
            // between fixed fields. The three ints after it can only be read correctly once
            // ReadLowStr has consumed the whole string.
            data.strAccountName = msg.ReadLowStr(NetDefine.PAGE_CODE);
            data.nGeneralsPoint = msg.ReadInt();
            data.nExpeditionScore = msg.ReadInt();
            // The server time is the last field. It is copied into the record unchanged, and the
            // parser does no clock arithmetic with it.
            data.nServerTime = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Reads one page of the item bag: nDataAddition, the end flag, then the entries, each
        /// decoded by readItemListSub. The end flag is stored but not acted on here. With a count
        /// of 0 the list stays as the structure created it.
        /// </summary>
        public static stItemList parseItemList(NetMsgBase msg)
        {
            stItemList data = new stItemList();
            data.nDataAddition = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            // The count is a local byte, so one message holds at most 255 items. The count is not
            // kept on the structure; the list's size is the only record of how many entries
            // arrived.
            byte ucLstListCount = msg.ReadByte();
            for (int i = 0; i < ucLstListCount; i++)
            {
                data.lstList.Add(readItemListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Uses the same page header as the item list (addition int, end flag, count byte), but
        /// each entry is a general decoded by readRoleListSub.
        /// </summary>
        public static stRoleList parseRoleList(NetMsgBase msg)
        {
            stRoleList data = new stRoleList();
            data.nDataAddition = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            byte ucLstListCount = msg.ReadByte();
            for (int i = 0; i < ucLstListCount; i++)
            {
                data.lstList.Add(readRoleListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Reply to an operation on a general: action byte, 64-bit general ID, a 64-bit data value
        /// and an int addition. nData is 64 bits and nDataAdd is 32 bits, so the two reads cannot
        /// be swapped.
        /// </summary>
        public static stRoleOpt parseRoleOpt(NetMsgBase msg)
        {
            stRoleOpt data = new stRoleOpt();
            data.ucActionType = msg.ReadByte();
            data.nGeneralsID = msg.ReadInt64();
            data.nData = msg.ReadInt64();
            data.nDataAdd = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Reply to a single item operation. ucActType carries the codes listed in ITEM_ACT_TYPE,
        /// such as 7 for a quality upgrade success or 17 for a breakthrough. It is stored without
        /// being checked against that list, so an unlisted code still produces a record.
        /// </summary>
        public static stItemOpt parseItemOpt(NetMsgBase msg)
        {
            stItemOpt data = new stItemOpt();
            data.ucActType = msg.ReadByte();
            data.nGeneralsID = msg.ReadInt64();
            data.nItemID = msg.ReadInt64();
            data.nItemData = msg.ReadInt64();
            return data;
        }

        /// <summary>
        /// Lucky draw reply: the draw type int, a time int, then one readLuckyDrawSub per result.
        /// The draw type is a full int, which holds the general draw codes of
        /// ENUM_LUCK_DRAW_GENERAL (5, 6, 7 and 18) unchanged.
        /// </summary>
        public static stLuckyDrawOpt parseLuckyDrawOpt(NetMsgBase msg)
        {
            stLuckyDrawOpt data = new stLuckyDrawOpt();
            data.nLuckyDrawType = msg.ReadInt();
            data.nTime = msg.ReadInt();
            byte ucLstListCount = msg.ReadByte();
            for (int i = 0; i < ucLstListCount; i++)
            {
                data.lstList.Add(readLuckyDrawSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Three bytes only: the operation type and two data bytes. Because of the byte type, each
        /// data value is limited to 0–255.
        /// </summary>
        public static stStrengthOpt parseStrengthOpt(NetMsgBase msg)
        {
            stStrengthOpt data = new stStrengthOpt();
            data.ucOperateType = msg.ReadByte();
            data.ucData1 = msg.ReadByte();
            data.ucData2 = msg.ReadByte();
            return data;
        }

        /// <summary>
        /// Generic action reply. ucAction holds one of the MSG_ACTION codes, for example 11 for the
        /// end of login data. nData and nDataAddition mean different things for each action and are
        /// stored as read.
        /// </summary>
        public static stAction parseAction(NetMsgBase msg)
        {
            stAction data = new stAction();
            data.ucAction = msg.ReadByte();
            data.nData = msg.ReadInt();
            data.nDataAddition = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Stage operation reply with a list in the middle: type, stage ID, the general IDs, then
        /// three data ints. The list comes before nData1, so the data ints are read only after it.
        /// With a count byte of 3, three 64-bit IDs are read first.
        /// </summary>
        public static stDuplicateOpt parseDuplicateOpt(NetMsgBase msg)
        {
            stDuplicateOpt data = new stDuplicateOpt();
            data.ucType = msg.ReadByte();
            data.nDuplicateID = msg.ReadInt();
            byte ucN64GeneralsIDCount = msg.ReadByte();
            for (int i = 0; i < ucN64GeneralsIDCount; i++)
            {
                data.n64GeneralsID.Add(msg.ReadInt64());
            }
            data.nData1 = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            data.nData3 = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// The reply is only a list of stage ID / star byte pairs. The count byte is read even when
        /// the list is empty, so the message has at least that one byte.
        /// </summary>
        public static stDuplicateStar parseDuplicateStar(NetMsgBase msg)
        {
            stDuplicateStar data = new stDuplicateStar();
            byte ucLstDuplicateStarCount = msg.ReadByte();
            for (int i = 0; i < ucLstDuplicateStarCount; i++)
            {
                data.lstDuplicateStar.Add(readDuplicateStarSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Mail action reply: an action byte and a 64-bit value. Here nDataAddition is 64 bits,
        /// unlike the int field of the same name in the list replies, so the two cannot share a
        /// reader.
        /// </summary>
        public static stMailOpt parseMailOpt(NetMsgBase msg)
        {
            stMailOpt data = new stMailOpt();
            data.ucActType = msg.ReadByte();
            data.nDataAddition = msg.ReadInt64();
            return data;
        }

        /// <summary>
        /// One page of mail headers: addition int, end flag, then entries from readMailListSub.
        /// Each entry has sender, title, times and an icon item, but no body.
        /// </summary>
        public static stMailList parseMailList(NetMsgBase msg)
        {
            stMailList data = new stMailList();
            data.nDataAddition = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            byte ucLstListCount = msg.ReadByte();
            for (int i = 0; i < ucLstListCount; i++)
            {
                data.lstList.Add(readMailListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Full mail: ID, three currency amounts, then five item / amount pairs read as flat fields
        /// rather than a list, the times, and finally sender, title and content. All five item
        /// slots are read every time; a slot with no item holds whatever value came, and none are
        /// skipped.
        /// </summary>
        public static stMailInfo parseMailInfo(NetMsgBase msg)
        {
            stMailInfo data = new stMailInfo();
            data.nID = msg.ReadInt64();
            data.nMoney = msg.ReadInt();
            data.nEMoney = msg.ReadInt();
            data.nArenaScore = msg.ReadInt();
            data.nItem1 = msg.ReadInt();
            data.nItemAmount1 = msg.ReadInt();
            data.nItem2 = msg.ReadInt();
            data.nItemAmount2 = msg.ReadInt();
            data.nItem3 = msg.ReadInt();
            data.nItemAmount3 = msg.ReadInt();
            data.nItem4 = msg.ReadInt();
            data.nItemAmount4 = msg.ReadInt();
            data.nItem5 = msg.ReadInt();
            data.nItemAmount5 = msg.ReadInt();
            data.nSendTime = msg.ReadInt();
            data.nRecvTime = msg.ReadInt();
            data.nReadRemainTime = msg.ReadInt();
            data.strSendName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            // The title is a fixed 31-byte field, not the 16 bytes used for names. Reading it as
            // 16 would misplace the content string after it.
            data.strTitle = msg.ReadMultiByte(31, NetDefine.PAGE_CODE);
            // The content is the only length-prefixed text in the mail and closes the record.
            data.strContent = msg.ReadLowStr(NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// Chat line: channel, then sender and receiver IDs, seven display ints, player and corps
        /// names, and last the spoken words as a length-prefixed string. The words must stay last,
        /// because only the fixed-width fields before them have known positions.
        /// </summary>
        public static stChatBroadcast parseChatBroadcast(NetMsgBase msg)
        {
            stChatBroadcast data = new stChatBroadcast();
            data.ucChannel = msg.ReadByte();
            data.nSendAccountID = msg.ReadInt64();
            data.nRecvAccountID = msg.ReadInt64();
            data.nFace = msg.ReadInt();
            data.nNoticeType = msg.ReadInt();
            data.nServiceFlag = msg.ReadInt();
            data.nLev = msg.ReadInt();
            data.nVip = msg.ReadInt();
            data.nBroadCastTwist = msg.ReadInt();
            data.nChatTwist = msg.ReadInt();
            data.nShowLine = msg.ReadInt();
            data.strPlayerName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strCorpsName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strChatWords = msg.ReadLowStr(NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// Formation reply with three general IDs held as separate fields, not an array. All three
        /// are read every time, and the parser treats no value as empty.
        /// </summary>
        public static stGeneralsEstablish parseGeneralsEstablish(NetMsgBase msg)
        {
            stGeneralsEstablish data = new stGeneralsEstablish();
            data.ucActType = msg.ReadByte();
            data.ucType = msg.ReadByte();
            data.nGeneralsID1 = msg.ReadInt64();
            data.nGeneralsID2 = msg.ReadInt64();
            data.nGeneralsID3 = msg.ReadInt64();
            return data;
        }

        /// <summary>
        /// Mixes field widths: byte action, int chapter ID, byte level, short chapter value. ucLev
        /// is a byte, so this reply cannot carry a level above 255. usChapter is read with
        /// ReadShort.
        /// </summary>
        public static stChapterReward parseChapterReward(NetMsgBase msg)
        {
            stChapterReward data = new stChapterReward();
            data.ucActType = msg.ReadByte();
            data.nChapterID = msg.ReadInt();
            data.ucLev = msg.ReadByte();
            data.usChapter = msg.ReadShort();
            return data;
        }

        /// <summary>
        /// One attribute change for one general: action byte, 64-bit general ID, then the value and
        /// an extra int.
        /// </summary>
        public static stRoleAttribute parseRoleAttribute(NetMsgBase msg)
        {
            stRoleAttribute data = new stRoleAttribute();
            data.ucActionType = msg.ReadByte();
            data.nGeneralsID = msg.ReadInt64();
            data.nData = msg.ReadInt();
            data.nDataExtra = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// One page of general fragment counts: the same addition / end flag / count header as the
        /// item and role lists, then general type ID and amount pairs.
        /// </summary>
        public static stRoleFragmentListInfo parseRoleFragmentListInfo(NetMsgBase msg)
        {
            stRoleFragmentListInfo data = new stRoleFragmentListInfo();
            data.nDataAddition = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            byte ucLstListCount = msg.ReadByte();
            for (int i = 0; i < ucLstListCount; i++)
            {
                data.lstList.Add(readRoleFragmentListInfoSub(msg));
            }
            return data;
        }

        /// <summary>
        /// One player attribute change. The attribute type is a short, the value an int, and the
        /// type code is stored without any lookup.
        /// </summary>
        public static stPlayerAttribChange parsePlayerAttribChange(NetMsgBase msg)
        {
            stPlayerAttribChange data = new stPlayerAttribChange();
            data.usAttribType = msg.ReadShort();
            data.nData = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Item compose reply: action, target type, bless byte, a book item type and two returned
        /// item types, then a list of 64-bit item IDs with its own count byte. The list is last, so
        /// its count does not change where the fixed fields are.
        /// </summary>
        public static stItemTypeCompose parseItemTypeCompose(NetMsgBase msg)
        {
            stItemTypeCompose data = new stItemTypeCompose();
            data.ucActType = msg.ReadByte();
            data.nTargetItemTypeID = msg.ReadInt();
            data.ucBless = msg.ReadByte();
            data.bookItemTypeID = msg.ReadInt();
            data.nBackItemTypeID1 = msg.ReadInt();
            data.nBackItemTypeID2 = msg.ReadInt();
            byte ucLstListCount = msg.ReadByte();
            for (int i = 0; i < ucLstListCount; i++)
            {
                data.lstList.Add(msg.ReadInt64());
            }
            return data;
        }

        /// <summary>
        /// The count is an int and comes before the end flag, so the entries start only after the
        /// flag byte. Because the count is an int, more than 255 entries can arrive; a negative
        /// value reads none.
        /// </summary>
        public static stFriendApplyAllInfo parseFriendApplyInfo(NetMsgBase msg)
        {
            stFriendApplyAllInfo data = new stFriendApplyAllInfo();
            data.nAmount = msg.ReadInt();
            data.bEndFlag = msg.ReadByte();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.lstInfo.Add(readFriendApplyInfo(msg));
            }
            return data;
        }

        /// <summary>
        /// Ends with a fixed array of general IDs. The loop reads exactly n64GeneralsID.Length
        /// 64-bit values, and that length comes from the stCorpsBattle class, not from the message.
        /// The message has to carry that many.
        /// </summary>
        public static stCorpsBattle parseCorpsBattle(NetMsgBase msg)
        {
            stCorpsBattle data = new stCorpsBattle();
            data.ucType = msg.ReadByte();
            data.nData1 = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            data.nData3 = msg.ReadInt();
            for (int i = 0; i < data.n64GeneralsID.Length; i++)
            {
                data.n64GeneralsID[i] = msg.ReadInt64();
            }
            return data;
        }

        /// <summary>
        /// Castle list page: type, end flag, occupy flag and target castle, then a count byte kept
        /// on the structure as ucAmount before the castles. Each castle entry holds its own fixed
        /// array (see readCorpsCastleListSub), so the size of an entry depends on
        /// stCorpsCastleListSub.
        /// </summary>
        public static stCorpsCastleList parseCorpsCastleList(NetMsgBase msg)
        {
            stCorpsCastleList data = new stCorpsCastleList();
            data.ucType = msg.ReadByte();
            data.ucEndFlag = msg.ReadByte();
            data.ucOccupyFlag = msg.ReadByte();
            data.nTargetCastleID = msg.ReadInt();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.lstCastle.Add(readCorpsCastleListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Guards of one tower. The header holds type, end flag, tower ID byte, castle, free time,
        /// the owning corps ID and its 16-byte name, and then ucAmount guard entries follow.
        /// Because the name comes before the count, its fixed width is what keeps the count in
        /// place.
        /// </summary>
        public static stCorpsBattleTowerGuard parseCorpsBattleTowerGuard(NetMsgBase msg)
        {
            stCorpsBattleTowerGuard data = new stCorpsBattleTowerGuard();
            data.ucType = msg.ReadByte();
            data.ucEndFlag = msg.ReadByte();
            data.ucTowerID = msg.ReadByte();
            data.nCastleID = msg.ReadInt();
            data.nFreeTime = msg.ReadInt();
            data.n64CorpsID = msg.ReadInt64();
            data.strCorpsName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.lstSub.Add(readCorpsBattleTowerGuardSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Guard assignment reply: type, tower and guard bytes, castle int, then the fixed
        /// arrRoleID array filled one 64-bit ID per slot.
        /// </summary>
        public static stCorpsBattleGeneralsOpt parseCorpsBattleGeneralsOpt(NetMsgBase msg)
        {
            stCorpsBattleGeneralsOpt data = new stCorpsBattleGeneralsOpt();
            data.ucType = msg.ReadByte();
            data.ucTowerID = msg.ReadByte();
            data.ucGuardID = msg.ReadByte();
            data.nCastleID = msg.ReadInt();
            for (int i = 0; i < data.arrRoleID.Length; i++)
            {
                data.arrRoleID[i] = msg.ReadInt64();
            }
            return data;
        }

        /// <summary>
        /// Score list of the war city: city ID, end flag, then a stored count of corps score
        /// entries.
        /// </summary>
        public static stCorpsBattleScoreList parseCorpsBattleScoreList(NetMsgBase msg)
        {
            stCorpsBattleScoreList data = new stCorpsBattleScoreList();
            data.nWarCityID = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.lstSub.Add(readCorpsBattleScoreListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Battle result: castle, winning corps ID and score, then two 16-byte names, the corps
        /// name before its master's name.
        /// </summary>
        public static stCorpsBattleOver parseCorpsBattleOver(NetMsgBase msg)
        {
            stCorpsBattleOver data = new stCorpsBattleOver();
            data.nWarCastleID = msg.ReadInt();
            data.n64WinnerCorpsID = msg.ReadInt64();
            data.nScore = msg.ReadInt();
            data.strWinnerCorpsName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strWinnerMasterName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// Tower owners of one castle: castle ID, then a stored count of tower entries, each with a
        /// flag and the owner corps.
        /// </summary>
        public static stCorpsBattleTowerOwnerInfo parseCorpsBattleTowerOwnerInfo(NetMsgBase msg)
        {
            stCorpsBattleTowerOwnerInfo data = new stCorpsBattleTowerOwnerInfo();
            data.nWarCastleID = msg.ReadInt();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.lstSub.Add(readCorpsBattleTowerOwnerInfoSub(msg));
            }
            return data;
        }

        /// <summary>
        /// The reply is only a stored count and the player score entries.
        /// </summary>
        public static stCorpsBattlePlayerScoreList parseCorpsBattlePlayerScoreList(NetMsgBase msg)
        {
            stCorpsBattlePlayerScoreList data = new stCorpsBattlePlayerScoreList();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.lstSub.Add(readCorpsBattlePlayerScoreListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Four IDs in the order attacker user, defender user, attacker corps, defender corps, then
        /// four 16-byte names in that same order. All four names have the same type, so mixing up
        /// the order would swap labels with no error.
        /// </summary>
        public static stCorpsBattleReport parseCorpsBattleReport(NetMsgBase msg)
        {
            stCorpsBattleReport data = new stCorpsBattleReport();
            data.ucType = msg.ReadByte();
            data.ucTowerID = msg.ReadByte();
            data.n64AtkUserID = msg.ReadInt64();
            data.n64DefUserID = msg.ReadInt64();
            data.n64AtkCorpsID = msg.ReadInt64();
            data.n64DefCorpsID = msg.ReadInt64();
            data.strAtkUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strDefUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strAtkCorpsName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strDefCorpsName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// A single relation record, read field for field in the same order as
        /// readUserRelationInfo. A change to this layout has to be made in both places.
        /// </summary>
        public static stUserRelationInfo parseUserRelationInfo(NetMsgBase msg)
        {
            stUserRelationInfo data = new stUserRelationInfo();
            data.ucOperate = msg.ReadByte();
            data.ucRelationType = msg.ReadByte();
            data.strTargetUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.targetUserID = msg.ReadInt64();
            data.nTargetUserFace = msg.ReadInt();
            data.nTargetUserLev = msg.ReadInt();
            data.nTargetUserVip = msg.ReadInt();
            data.ucOnline = msg.ReadByte();
            data.ucState = msg.ReadByte();
            data.ucStrengthFlag1 = msg.ReadByte();
            data.ucStrengthFlag2 = msg.ReadByte();
            data.nCreateSec = msg.ReadInt();
            data.nForce = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Relation list: type, end flag and a 16-byte target name come before the count, then each
        /// entry is read through readUserRelationInfo.
        /// </summary>
        public static stUserRelationList parseUserRelationList(NetMsgBase msg)
        {
            stUserRelationList data = new stUserRelationList();
            data.ucRelationType = msg.ReadByte();
            data.ucEndFlag = msg.ReadByte();
            data.strTargetName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            byte ucUserRelationListCount = msg.ReadByte();
            for (int i = 0; i < ucUserRelationListCount; i++)
            {
                data.userRelationList.Add(readUserRelationInfo(msg));
            }
            return data;
        }

        // 查询玩家信息的应答与玩家关系列表同一结构
        public static stUserRelationList parseQueryUserInfo(NetMsgBase msg)
        {
            // Delegates entirely, so this reply and a relation list decode the same way. Any
            // change to parseUserRelationList changes both.
            return parseUserRelationList(msg);
        }

        /// <summary>
        /// Recharge success: recharge ID, the currency amount, then the order ID as a
        /// length-prefixed string, read last.
        /// </summary>
        public static stRechargeBuySuccess parseRechargeBuySuccess(NetMsgBase msg)
        {
            stRechargeBuySuccess data = new stRechargeBuySuccess();
            data.nRechargeID = msg.ReadInt();
            data.nEMoney = msg.ReadInt();
            data.strOrderID = msg.ReadLowStr(NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// Rank list page: rank type byte, two value ints, end flag, current and old rank, then
        /// readRankInfo entries. Each entry carries its own fixed array of generals, so it is much
        /// larger than its header fields suggest.
        /// </summary>
        public static stRankList parseRankList(NetMsgBase msg)
        {
            stRankList data = new stRankList();
            data.ucRankType = msg.ReadByte();
            data.typeValue = msg.ReadInt();
            data.nValue2 = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            data.currentRank = msg.ReadInt();
            data.oldRank = msg.ReadInt();
            byte ucRankListCount = msg.ReadByte();
            for (int i = 0; i < ucRankListCount; i++)
            {
                data.rankList.Add(readRankInfo(msg));
            }
            return data;
        }

        /// <summary>
        /// Sign-in summary of four ints (today's sign, sign award, running days and their award),
        /// with no list.
        /// </summary>
        public static stSignInfo parseSignInfo(NetMsgBase msg)
        {
            stSignInfo data = new stSignInfo();
            data.nTodaySign = msg.ReadInt();
            data.nSignAward = msg.ReadInt();
            data.nRunningDays = msg.ReadInt();
            data.nRuninngDaysAward = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Returns a stSignOpt, built from an action byte and two ints: the sign day and the award.
        /// </summary>
        public static stSignOpt parseSignInDays(NetMsgBase msg)
        {
            stSignOpt data = new stSignOpt();
            data.ucActType = msg.ReadByte();
            data.nSignDay = msg.ReadInt();
            data.nSignAward = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Task list page: addition int, end flag, then readTaskInfo entries under a local count
        /// byte.
        /// </summary>
        public static stTaskList parseTaskListData(NetMsgBase msg)
        {
            stTaskList data = new stTaskList();
            data.nDataAddition = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            byte ucTaskListCount = msg.ReadByte();
            for (int i = 0; i < ucTaskListCount; i++)
            {
                data.taskList.Add(readTaskInfo(msg));
            }
            return data;
        }

        /// <summary>
        /// Task action reply: action byte, a 64-bit data value, four ints and a time. All values
        /// are stored raw.
        /// </summary>
        public static stTaskOpt parseTaskOptData(NetMsgBase msg)
        {
            stTaskOpt data = new stTaskOpt();
            data.ucActType = msg.ReadByte();
            data.n64ActData = msg.ReadInt64();
            data.nData1 = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            data.nData3 = msg.ReadInt();
            data.nData4 = msg.ReadInt();
            data.nTime = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Battle record. After the header ints, usSize gives the length of the battle text that
        /// follows, so the text is read with ReadMultiByte(usSize) instead of a fixed width. A size
        /// of 0 asks for zero bytes.
        /// </summary>
        public static stSingleBattle parseSingleBattle(NetMsgBase msg)
        {
            stSingleBattle data = new stSingleBattle();
            data.ucSetInfo = msg.ReadByte();
            data.ucType = msg.ReadByte();
            data.ucBtFlag = msg.ReadByte();
            data.nBattleID = msg.ReadInt();
            data.nID = msg.ReadInt();
            data.usSize = msg.ReadShort();
            // Depends on usSize being read one step before. In the other order, the size would be
            // taken from the first bytes of the text.
            data.szbattleMsg = msg.ReadMultiByte(data.usSize, NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// Battle side action: action byte, battle ID, a 64-bit general ID and one data int.
        /// </summary>
        public static stBattleOtherOpt parseBattleOtherOpt(NetMsgBase msg)
        {
            stBattleOtherOpt data = new stBattleOtherOpt();
            data.ucActType = msg.ReadByte();
            data.nBattleID = msg.ReadInt();
            data.nGeneralsID = msg.ReadInt64();
            data.nData = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// VIP reward status: action byte, VIP level, and VipLevAward as an int.
        /// </summary>
        public static stVipOpt parseVipRewardGetStatus(NetMsgBase msg)
        {
            stVipOpt data = new stVipOpt();
            data.ucActType = msg.ReadByte();
            data.nVipLev = msg.ReadInt();
            data.VipLevAward = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Another player's general together with its items: general header ints and skin, end
        /// flag, then item entries through readOthersGeneralsInfoSub.
        /// </summary>
        public static stOthersGeneralsInfo parseOtherGeneralsInfo(NetMsgBase msg)
        {
            stOthersGeneralsInfo data = new stOthersGeneralsInfo();
            data.n64GeneralsID = msg.ReadInt64();
            data.nGeneralsTypeID = msg.ReadInt();
            data.nLev = msg.ReadInt();
            data.nExp = msg.ReadInt();
            data.nForce = msg.ReadInt();
            data.nRank = msg.ReadInt();
            data.nArmyType = msg.ReadInt();
            data.nSkinID = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            byte ucOthersGeneralsInfoListCount = msg.ReadByte();
            for (int i = 0; i < ucOthersGeneralsInfoListCount; i++)
            {
                data.othersGeneralsInfoList.Add(readOthersGeneralsInfoSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Another player's profile. Its general list reuses readRankListSub, the same five-field
        /// entry the rank list uses, not the item entry of parseOtherGeneralsInfo.
        /// </summary>
        public static stOthersPlayerInfo parseOtherPlayerInfo(NetMsgBase msg)
        {
            stOthersPlayerInfo data = new stOthersPlayerInfo();
            data.ucShowType = msg.ReadByte();
            data.n64AccountID = msg.ReadInt64();
            data.nLev = msg.ReadInt();
            data.nExp = msg.ReadInt();
            data.nFace = msg.ReadInt();
            data.nMultiForce = msg.ReadInt();
            data.nArenaRank = msg.ReadInt();
            data.nVIP = msg.ReadInt();
            data.nTitle = msg.ReadInt();
            data.nGoldHeart = msg.ReadInt();
            data.strCorpsName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.ucEndFlag = msg.ReadByte();
            byte ucOthersGeneralsListCount = msg.ReadByte();
            for (int i = 0; i < ucOthersGeneralsListCount; i++)
            {
                data.othersGeneralsList.Add(readRankListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Award reply: ucWallowCheck is read before the award type, and ucAmount is kept on the
        /// structure as the loop bound.
        /// </summary>
        public static stAwardCommonPrize parseAwardCommonPrize(NetMsgBase msg)
        {
            stAwardCommonPrize data = new stAwardCommonPrize();
            data.ucWallowCheck = msg.ReadByte();
            data.nAwardType = msg.ReadInt();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.lstAwardPrize.Add(readAwardCommonPrizeSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Tip by code: type byte, tip code, tip data. This message carries no text;
        /// parseTipStrInfo is the one that reads text.
        /// </summary>
        public static stTipInfoOpt parseTipInfo(NetMsgBase msg)
        {
            stTipInfoOpt data = new stTipInfoOpt();
            data.ucTipType = msg.ReadByte();
            data.nTipCode = msg.ReadInt();
            data.nTipData = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Arena action. nData comes after the fixed array of general IDs, so the length of
        /// n64GeneralsIDs decides where nData is read.
        /// </summary>
        public static stArenaRankOpt parseArenaRankOpt(NetMsgBase msg)
        {
            stArenaRankOpt data = new stArenaRankOpt();
            data.ucActType = msg.ReadByte();
            data.n64UserID = msg.ReadInt64();
            data.nRank = msg.ReadInt();
            for (int i = 0; i < data.n64GeneralsIDs.Length; i++)
            {
                data.n64GeneralsIDs[i] = msg.ReadInt64();
            }
            data.nData = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Own arena state: rank fields, CD, two shorts for used and bought times, then the
        /// opponent list through readPlayerInfoSub. Each opponent entry holds its own nested list.
        /// </summary>
        public static stArenaRank parseArenaRank(NetMsgBase msg)
        {
            stArenaRank data = new stArenaRank();
            data.n64UserID = msg.ReadInt64();
            data.nHighestRank = msg.ReadInt();
            data.nAchPrizeRank = msg.ReadInt();
            data.nDailyScore = msg.ReadInt();
            data.nDailyScorePrizeFlag = msg.ReadInt();
            data.nRank = msg.ReadInt();
            data.nForce = msg.ReadInt();
            data.nCDTime = msg.ReadInt();
            // Use and buy counts are shorts. Reading either one with another width would misalign
            // the player list that follows.
            data.usArenaUseTimes = msg.ReadShort();
            data.usArenaBuyTimes = msg.ReadShort();
            byte ucPlayerListCount = msg.ReadByte();
            for (int i = 0; i < ucPlayerListCount; i++)
            {
                data.playerList.Add(readPlayerInfoSub(msg));
            }
            return data;
        }

        /// <summary>
        /// The reply is only a list of arena records, each from readArenaRankRecSub.
        /// </summary>
        public static stArenaRankRec parseArenaRankRec(NetMsgBase msg)
        {
            stArenaRankRec data = new stArenaRankRec();
            byte ucRecListCount = msg.ReadByte();
            for (int i = 0; i < ucRecListCount; i++)
            {
                data.recList.Add(readArenaRankRecSub(msg));
            }
            return data;
        }

        /// <summary>
        /// A refresh carries only the opponent list, with the same entries as the end of
        /// parseArenaRank.
        /// </summary>
        public static stRefreshArenaRank parseRefreshArenaRank(NetMsgBase msg)
        {
            stRefreshArenaRank data = new stRefreshArenaRank();
            byte ucPlayerListCount = msg.ReadByte();
            for (int i = 0; i < ucPlayerListCount; i++)
            {
                data.playerList.Add(readPlayerInfoSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Operation byte and an amount byte kept as ucAmonut, then type / time / flag entries.
        /// </summary>
        public static stUserCDTimeOpt parseUserCDTime(NetMsgBase msg)
        {
            stUserCDTimeOpt data = new stUserCDTimeOpt();
            data.ucOperate = msg.ReadByte();
            data.ucAmonut = msg.ReadByte();
            for (int i = 0; i < data.ucAmonut; i++)
            {
                data.cd_list.Add(readUserCDTimeSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Position update: player ID, map, three int coordinates and a short direction. The
        /// coordinates stay as ints; nothing is scaled here.
        /// </summary>
        public static stPlayerMove parsePlayerMove(NetMsgBase msg)
        {
            stPlayerMove data = new stPlayerMove();
            data.nPlayerID = msg.ReadInt64();
            data.nMapID = msg.ReadInt();
            data.nPosX = msg.ReadInt();
            data.nPosY = msg.ReadInt();
            data.nPosZ = msg.ReadInt();
            data.usDirection = msg.ReadShort();
            return data;
        }

        /// <summary>
        /// Map operation for one player, for example entering a map (type 0 in enPlayerMapOpt). The
        /// fields run in the same order as readMapPlayerListSub, except this record also has the
        /// type, map ID, link ID and corps ID.
        /// </summary>
        public static stPlayerMapOpt parsePlayerMapOpt(NetMsgBase msg)
        {
            stPlayerMapOpt data = new stPlayerMapOpt();
            data.ucType = msg.ReadByte();
            data.nPlayerID = msg.ReadInt64();
            data.nMapID = msg.ReadInt();
            data.nPosX = msg.ReadInt();
            data.nPosY = msg.ReadInt();
            data.nPosZ = msg.ReadInt();
            data.usDirection = msg.ReadShort();
            data.usLinkID = msg.ReadShort();
            data.ucStatus = msg.ReadByte();
            data.nGeneralsTypeID = msg.ReadInt();
            data.nGeneralsSkinID = msg.ReadInt();
            data.nVipLev = msg.ReadInt();
            data.nUserLev = msg.ReadInt();
            data.nTitle = msg.ReadInt();
            data.nMountID = msg.ReadInt();
            data.nCorpsID = msg.ReadInt64();
            data.strPlayerName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strCorpName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// Players of one map: map ID, then readMapPlayerListSub entries under a local count byte.
        /// </summary>
        public static stMapPlayerList parseMapPlayerList(NetMsgBase msg)
        {
            stMapPlayerList data = new stMapPlayerList();
            data.nMapID = msg.ReadInt();
            byte ucLstListCount = msg.ReadByte();
            for (int i = 0; i < ucLstListCount; i++)
            {
                data.lstList.Add(readMapPlayerListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Shop listing: shop type, refresh time, then shop item ID / state pairs.
        /// </summary>
        public static stQueryShopItemOpt parseQueryShopItemOpt(NetMsgBase msg)
        {
            stQueryShopItemOpt data = new stQueryShopItemOpt();
            data.ucShopType = msg.ReadByte();
            data.nRefreshTime = msg.ReadInt();
            byte ucShop_item_listCount = msg.ReadByte();
            for (int i = 0; i < ucShop_item_listCount; i++)
            {
                data.shop_item_list.Add(readShopItemSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Shop action reply. ucActType carries the stShopItemOpt.TYPE actions named in
        /// LIMIT_SHOP_BUY_TYPE (refresh, buy, new-server rush buy), followed by shop, item and buy
        /// counts.
        /// </summary>
        public static stShopItemOpt parseShopItemOpt(NetMsgBase msg)
        {
            stShopItemOpt data = new stShopItemOpt();
            data.ucActType = msg.ReadByte();
            data.ucShopType = msg.ReadByte();
            data.nShopItemID = msg.ReadInt();
            data.nItemTypeID = msg.ReadInt();
            data.nBuyTimes = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Mine state with no list: times, area, treasure window, a stage ID, and the ucKernelMin
        /// byte last.
        /// </summary>
        public static stMinInfo parseMinInfo(NetMsgBase msg)
        {
            stMinInfo data = new stMinInfo();
            data.nMinTime = msg.ReadInt();
            data.nStartTime = msg.ReadInt();
            data.nEndTime = msg.ReadInt();
            data.nArea = msg.ReadInt();
            data.nTreasureStartTime = msg.ReadInt();
            data.nTreasureEndTime = msg.ReadInt();
            data.nDuplicateID = msg.ReadInt();
            data.ucKernelMin = msg.ReadByte();
            return data;
        }

        /// <summary>
        /// End flag, then item type / amount pairs.
        /// </summary>
        public static stMinItem parseMinItem(NetMsgBase msg)
        {
            stMinItem data = new stMinItem();
            data.ucEndFlag = msg.ReadByte();
            byte ucMin_item_listCount = msg.ReadByte();
            for (int i = 0; i < ucMin_item_listCount; i++)
            {
                data.min_item_list.Add(readMinItemSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Mine occupy action: action byte, a 64-bit value, item type and amount.
        /// </summary>
        public static stMinOccupyOpt parseMinOccupy(NetMsgBase msg)
        {
            stMinOccupyOpt data = new stMinOccupyOpt();
            data.ucActType = msg.ReadByte();
            data.n64Data = msg.ReadInt64();
            data.nItemTypeID = msg.ReadInt();
            data.nAmount = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// After the action byte comes a list of plain int IDs. No sub reader is needed because
        /// each entry is a single int.
        /// </summary>
        public static stFunOpenOpt parseFunOpen(NetMsgBase msg)
        {
            stFunOpenOpt data = new stFunOpenOpt();
            data.ucActType = msg.ReadByte();
            byte ucFun_open_listCount = msg.ReadByte();
            for (int i = 0; i < ucFun_open_listCount; i++)
            {
                data.fun_open_list.Add(msg.ReadInt());
            }
            return data;
        }

        /// <summary>
        /// Award list: type byte, condition and star ints, end flag, then extra / type / amount
        /// entries.
        /// </summary>
        public static stAwardPrize parseAwardPrize(NetMsgBase msg)
        {
            stAwardPrize data = new stAwardPrize();
            data.ucType = msg.ReadByte();
            data.nCondition = msg.ReadInt();
            data.nStar = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            byte ucLstAwardPrizeCount = msg.ReadByte();
            for (int i = 0; i < ucLstAwardPrizeCount; i++)
            {
                data.lstAwardPrize.Add(readAwardPrizeSub(msg));
            }
            return data;
        }

        /// <summary>
        /// The reply is only a list of charge shop entries: item ID, count and end time.
        /// </summary>
        public static stChargeShop parseChargeShop(NetMsgBase msg)
        {
            stChargeShop data = new stChargeShop();
            byte ucCharge_shop_listCount = msg.ReadByte();
            for (int i = 0; i < ucCharge_shop_listCount; i++)
            {
                data.charge_shop_list.Add(readChargeShopSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Same shape as parseCorpsBattle: type, three data ints, then a fixed array of 64-bit
        /// general IDs whose length comes from stBossOpt.
        /// </summary>
        public static stBossOpt parseBossOpt(NetMsgBase msg)
        {
            stBossOpt data = new stBossOpt();
            data.ucType = msg.ReadByte();
            data.nData1 = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            data.nData3 = msg.ReadInt();
            for (int i = 0; i < data.n64GeneralsID.Length; i++)
            {
                data.n64GeneralsID[i] = msg.ReadInt64();
            }
            return data;
        }

        /// <summary>
        /// Paged damage list: group, page, total page, then entries. Each entry ends with its own
        /// list of general IDs, and those IDs are read as ints, not 64-bit values.
        /// </summary>
        public static stBossDamageListOpt parseBossDamageListOpt(NetMsgBase msg)
        {
            stBossDamageListOpt data = new stBossDamageListOpt();
            data.nGroupType = msg.ReadInt();
            data.nPage = msg.ReadInt();
            data.nTotalPage = msg.ReadInt();
            byte ucBossDamageListCount = msg.ReadByte();
            for (int i = 0; i < ucBossDamageListCount; i++)
            {
                data.bossDamageList.Add(readBossDamageListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Own boss attempt: three general ID / type / damage triples as flat fields, then time,
        /// the boss's total life, level and the user name.
        /// </summary>
        public static stMyBossOpt parseMyBossOpt(NetMsgBase msg)
        {
            stMyBossOpt data = new stMyBossOpt();
            data.n64UserID = msg.ReadInt64();
            data.n64GeneralsID1 = msg.ReadInt64();
            data.nGeneralsTypeID1 = msg.ReadInt();
            data.nDamage1 = msg.ReadInt();
            data.n64GeneralsID2 = msg.ReadInt64();
            data.nGeneralsTypeID2 = msg.ReadInt();
            data.nDamage2 = msg.ReadInt();
            data.n64GeneralsID3 = msg.ReadInt64();
            data.nGeneralsTypeID3 = msg.ReadInt();
            data.nDamage3 = msg.ReadInt();
            data.nTime = msg.ReadInt();
            data.nBossTotalLife = msg.ReadInt();
            data.nUserLev = msg.ReadInt();
            data.szUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// Activity list: type byte, end flag, then readActiveInfo entries.
        /// </summary>
        public static stActive parseQueryActiveInfo(NetMsgBase msg)
        {
            stActive data = new stActive();
            data.ucType = msg.ReadByte();
            data.ucEndFlag = msg.ReadByte();
            byte ucStActiveInfoListCount = msg.ReadByte();
            for (int i = 0; i < ucStActiveInfoListCount; i++)
            {
                data.stActiveInfoList.Add(readActiveInfo(msg));
            }
            return data;
        }

        /// <summary>
        /// Activity action reply: action byte, activity ID, a data int and a draw index.
        /// </summary>
        public static stActiveOpt parseActiveOpt(NetMsgBase msg)
        {
            stActiveOpt data = new stActiveOpt();
            data.ucActType = msg.ReadByte();
            data.nActiveID = msg.ReadInt();
            data.nData = msg.ReadInt();
            data.nDrawIndex = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Corps list: own corps ID and name, leave time, then an int count and the end flag before
        /// the entries.
        /// </summary>
        public static stCorps parseCorpsListe(NetMsgBase msg)
        {
            stCorps data = new stCorps();
            data.nCorpsID = msg.ReadInt64();
            data.strCorpsName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.nLeaveCorpsTime = msg.ReadInt();
            data.nAmount = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.corps.Add(readCorpInfoSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Corps action reply: operation byte, two 64-bit values, two ints, the corps name, then a
        /// 256-byte notice.
        /// </summary>
        public static stCorpsOpt parseCorpsOpt(NetMsgBase msg)
        {
            stCorpsOpt data = new stCorpsOpt();
            data.ucOperate = msg.ReadByte();
            data.n64Data1 = msg.ReadInt64();
            data.n64Data2 = msg.ReadInt64();
            data.nData3 = msg.ReadInt();
            data.nData4 = msg.ReadInt();
            data.strCorpsName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strNotice = msg.ReadMultiByte(256, NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// Apply action: operation byte, corps ID and target user ID.
        /// </summary>
        public static stCorpsApplyOpt parseCorpsApplyOpt(NetMsgBase msg)
        {
            stCorpsApplyOpt data = new stCorpsApplyOpt();
            data.ucOperate = msg.ReadByte();
            data.n64CorpsID = msg.ReadInt64();
            data.n64TargetUserID = msg.ReadInt64();
            return data;
        }

        /// <summary>
        /// Corps details. Four fields come after the member list (map ID, delate end time, delate
        /// allow flag and end flag), so they are read only once every member has been consumed.
        /// </summary>
        public static stCorpDetailed parseCorpsDetailed(NetMsgBase msg)
        {
            stCorpDetailed data = new stCorpDetailed();
            data.ucOperate = msg.ReadByte();
            data.n64CorpsID = msg.ReadInt64();
            data.nFace = msg.ReadInt();
            data.nLevel = msg.ReadInt();
            data.nJoinType = msg.ReadInt();
            data.nNeedForce = msg.ReadInt();
            data.nNeedLev = msg.ReadInt();
            data.nRank = msg.ReadInt();
            data.nExp = msg.ReadInt();
            data.nCornate = msg.ReadInt();
            data.strCorpsName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strMasterName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strNotice = msg.ReadMultiByte(256, NetDefine.PAGE_CODE);
            data.nAmount = msg.ReadInt();
            // nAmount is the corps' stated member total; the members of this packet have their own count
            byte ucMembersCount = msg.ReadByte();
            for (int i = 0; i < ucMembersCount; i++)
            {
                data.members.Add(readCorpMemberDetail(msg));
            }
            data.nCorpsMapID = msg.ReadInt();
            data.nDelateEndTime = msg.ReadInt();
            data.ucDelateAllow = msg.ReadByte();
            data.ucEndFlag = msg.ReadByte();
            return data;
        }

        /// <summary>
        /// Applicant list: corps ID, then an int count and the end flag before the entries.
        /// </summary>
        public static stCorpsApplyDetail parseCorpsApplyDetail(NetMsgBase msg)
        {
            stCorpsApplyDetail data = new stCorpsApplyDetail();
            data.nCorpsID = msg.ReadInt64();
            data.nAmount = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.users.Add(readCorpsApplyDetailSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Corps log: corps ID, then an int count and the end flag before the log entries.
        /// </summary>
        public static stCorpsLog parseCorpsLog(NetMsgBase msg)
        {
            stCorpsLog data = new stCorpsLog();
            data.nCorpsID = msg.ReadInt64();
            data.nAmount = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.logs.Add(readCorpsLogSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Team operation for a stage: type, a data int and a 64-bit ID.
        /// </summary>
        public static stDuplicateTeamOpt parseDuplicateTeam(NetMsgBase msg)
        {
            stDuplicateTeamOpt data = new stDuplicateTeamOpt();
            data.ucType = msg.ReadByte();
            data.nData = msg.ReadInt();
            data.n64ID = msg.ReadInt64();
            return data;
        }

        /// <summary>
        /// Batch reply. The action holds the ITEM_BATCH_OPT_TYPE codes (for example 0 for sell).
        /// Next come a 64-bit value, then item ID to int pairs stored in a dictionary.
        /// </summary>
        public static stItemBatchOpt parseItemBatch(NetMsgBase msg)
        {
            stItemBatchOpt data = new stItemBatchOpt();
            data.ucActType = msg.ReadByte();
            data.nActData = msg.ReadInt64();
            byte ucItemIDListCount = msg.ReadByte();
            for (int i = 0; i < ucItemIDListCount; i++)
            {
                long key = msg.ReadInt64();
                // Uses indexer assignment, so a repeated item ID replaces the earlier value
                // instead of throwing. With entries (5, 2) and (5, 7), the dictionary ends with
                // one key 5 mapped to 7, though two entries were read.
                data.itemIDList[key] = msg.ReadInt();
            }
            return data;
        }

        /// <summary>
        /// Invitations: end flag, then readFromFriendInviteSub entries.
        /// </summary>
        public static stTeamBossFromFriendInviteOpt parseTeamBossFromFriendInvite(NetMsgBase msg)
        {
            stTeamBossFromFriendInviteOpt data = new stTeamBossFromFriendInviteOpt();
            data.ucEndFlag = msg.ReadByte();
            byte ucInviteListCount = msg.ReadByte();
            for (int i = 0; i < ucInviteListCount; i++)
            {
                data.inviteList.Add(readFromFriendInviteSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Team of a boss fight: leader ID, team ID, then the teammate entries.
        /// </summary>
        public static stTeamBossTeamateOpt parseTeamBossTeamate(NetMsgBase msg)
        {
            stTeamBossTeamateOpt data = new stTeamBossTeamateOpt();
            data.teamLeaderID = msg.ReadInt64();
            data.teamID = msg.ReadInt();
            byte ucTeamateListCount = msg.ReadByte();
            for (int i = 0; i < ucTeamateListCount; i++)
            {
                data.teamateList.Add(readTeamBossTeamateInfoSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Full battle attributes of one general: user and general IDs and a stage type, then 23
        /// stat ints ending with nLifeCover. None of them has a count, so adding a stat means
        /// adding a read at its exact place.
        /// </summary>
        public static stRoleFullAttrib parseRoleFullAttrib(NetMsgBase msg)
        {
            stRoleFullAttrib data = new stRoleFullAttrib();
            data.nUserID = msg.ReadInt64();
            data.nGeneralsID = msg.ReadInt64();
            data.nDuplicateType = msg.ReadInt();
            data.nLife = msg.ReadInt();
            data.nMoveSpeed = msg.ReadInt();
            data.nPhysicalAttack = msg.ReadInt();
            data.nMagicAttack = msg.ReadInt();
            data.nPhysicalDefense = msg.ReadInt();
            data.nMagicDefense = msg.ReadInt();
            data.nPhysicalThrough = msg.ReadInt();
            data.nMagicThrough = msg.ReadInt();
            data.nCrit = msg.ReadInt();
            data.nCounterCrit = msg.ReadInt();
            data.nCritDamage = msg.ReadInt();
            data.nHit = msg.ReadInt();
            data.nDoge = msg.ReadInt();
            data.nPhysicalVampire = msg.ReadInt();
            data.nMagicVampire = msg.ReadInt();
            data.nAttackSpeed = msg.ReadInt();
            data.nSkillCoolTime = msg.ReadInt();
            data.nNormalAttackAddition = msg.ReadInt();
            data.nPhysicalProtective = msg.ReadInt();
            data.nMagicProtective = msg.ReadInt();
            data.nPhysicalDamageRebound = msg.ReadInt();
            data.nMagicDamageRebound = msg.ReadInt();
            data.nLifeCover = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Force list for a stage type: bFlag is read as a byte, then the user / role / force
        /// entries follow.
        /// </summary>
        public static stRoleForce parseRoleForce(NetMsgBase msg)
        {
            stRoleForce data = new stRoleForce();
            data.nDuplicateTypeID = msg.ReadInt();
            data.bFlag = msg.ReadByte();
            byte ucLstListCount = msg.ReadByte();
            for (int i = 0; i < ucLstListCount; i++)
            {
                data.lstList.Add(readRoleForceSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Guide action: action byte, two data ints, a flag int, then a 16-byte name.
        /// </summary>
        public static stNewGuideOpt parseNewGuideOpt(NetMsgBase msg)
        {
            stNewGuideOpt data = new stNewGuideOpt();
            data.ucActionType = msg.ReadByte();
            data.nActionData1 = msg.ReadInt();
            data.nActionData2 = msg.ReadInt();
            data.nNewGuideFlag = msg.ReadInt();
            data.strName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// Holds only the 256-byte guide progress, the same width as strNewGuideProcess in
        /// parsePlayerInfo.
        /// </summary>
        public static stNewGuideProcessOpt parsestNewGuideProcessOpt(NetMsgBase msg)
        {
            stNewGuideProcessOpt data = new stNewGuideProcessOpt();
            data.strNewbieGuide = msg.ReadMultiByte(256, NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// Treasure chart: chart level, then treasure type / star / active entries.
        /// </summary>
        public static stTreasureOpt parsestCMsgQueryTreasureChartInfoOpt(NetMsgBase msg)
        {
            stTreasureOpt data = new stTreasureOpt();
            data.ntreasureChartLev = msg.ReadInt();
            byte ucM_treasureListCount = msg.ReadByte();
            for (int i = 0; i < ucM_treasureListCount; i++)
            {
                data.m_treasureList.Add(readTreasureSub(msg));
            }
            return data;
        }

        /// <summary>
        /// NMRQ reply: ucType holds the ManZu operation codes (query, left life, fight, auto
        /// battle, buy times, reset). Then come reset and bought times, a stored count of generals'
        /// life entries, two stage IDs, and a fixed array of current stage IDs.
        /// </summary>
        public static stManZuOpt parsestCMsgManZuOpt(NetMsgBase msg)
        {
            stManZuOpt data = new stManZuOpt();
            data.ucType = msg.ReadByte();
            data.nResetTimes = msg.ReadInt();
            data.nBuyTimes = msg.ReadInt();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.roleList.Add(readManZuOptSub(msg));
            }
            data.nDuplicateID = msg.ReadInt();
            data.nHighestDuplicateID = msg.ReadInt();
            // Reads one int per slot of nCurDuplicateID. The message must carry exactly that many
            // after the highest stage ID.
            for (int i = 0; i < data.nCurDuplicateID.Length; i++)
            {
                data.nCurDuplicateID[i] = msg.ReadInt();
            }
            return data;
        }

        /// <summary>
        /// Arena kernel list: arena / kernel time pairs.
        /// </summary>
        public static stQueryArenaKernel parseQueryArenaKernel(NetMsgBase msg)
        {
            stQueryArenaKernel data = new stQueryArenaKernel();
            byte ucLstListCount = msg.ReadByte();
            for (int i = 0; i < ucLstListCount; i++)
            {
                data.lstList.Add(readQueryArenaKernelSub(msg));
            }
            return data;
        }

        /// <summary>
        /// ucAmount is read before the two fixed general ID arrays but used only after them,
        /// because the sub entries come last in the message.
        /// </summary>
        public static stOccupyCityOpt parsestOccupyCityOpt(NetMsgBase msg)
        {
            stOccupyCityOpt data = new stOccupyCityOpt();
            data.ucType = msg.ReadByte();
            data.ucMsgEndFlag = msg.ReadByte();
            data.nCityID = msg.ReadInt();
            data.nIndex = msg.ReadInt();
            data.nCDTime = msg.ReadInt();
            data.nFightTimes = msg.ReadInt();
            data.nFightBuyTimes = msg.ReadInt();
            data.nPreferEMoney = msg.ReadInt();
            data.nLifePercent = msg.ReadInt();
            data.nPrefectPrizeFlag = msg.ReadInt();
            data.nPrefectChangeGeneralsTime = msg.ReadInt();
            data.nPreferBuyLifePer = msg.ReadInt();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.n64GeneralsID1.Length; i++)
            {
                data.n64GeneralsID1[i] = msg.ReadInt64();
            }
            for (int i = 0; i < data.n64GeneralsID2.Length; i++)
            {
                data.n64GeneralsID2[i] = msg.ReadInt64();
            }
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.subList.Add(readOccupyCityOptSub(msg));
            }
            return data;
        }

        /// <summary>
        /// City generals: type, a stored count, then entries, each holding two fixed arrays of
        /// general IDs.
        /// </summary>
        public static stOccupyCityGeneralsOpt parsestOccupyCityGeneralsOpt(NetMsgBase msg)
        {
            stOccupyCityGeneralsOpt data = new stOccupyCityGeneralsOpt();
            data.ucType = msg.ReadByte();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.roleList.Add(readOccupyCityGeneralsOptSub(msg));
            }
            return data;
        }

        /// <summary>
        /// City tasks: a stored count, then readCityTaskSub entries.
        /// </summary>
        public static stQueryCityTask parsestQueryCityTask(NetMsgBase msg)
        {
            stQueryCityTask data = new stQueryCityTask();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.taskList.Add(readCityTaskSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Task progress: publish ID, a stored count, then user ID / name entries.
        /// </summary>
        public static stQueryCityTaskProcess parsestQueryCityTaskProcess(NetMsgBase msg)
        {
            stQueryCityTaskProcess data = new stQueryCityTaskProcess();
            data.nPublishID = msg.ReadInt();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.infoList.Add(readCityTaskProcessSub(msg));
            }
            return data;
        }

        /// <summary>
        /// City info: type, flag, a stored count, then readCityInfoSub entries.
        /// </summary>
        public static stCityInfo parsestCityInfo(NetMsgBase msg)
        {
            stCityInfo data = new stCityInfo();
            data.ucType = msg.ReadByte();
            data.ucFlag = msg.ReadByte();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.cityList.Add(readCityInfoSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Prefect reply: type, two data ints, a stored count, then general type / life / max life
        /// entries.
        /// </summary>
        public static stCityPrefectOpt parseCityPrefectOpt(NetMsgBase msg)
        {
            stCityPrefectOpt data = new stCityPrefectOpt();
            data.ucType = msg.ReadByte();
            data.nData1 = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.lstGenerals.Add(readCityPrefectSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Trade state of six ints with no list.
        /// </summary>
        public static stQueryUserTradeInfo parsestQueryUserTradeInfo(NetMsgBase msg)
        {
            stQueryUserTradeInfo data = new stQueryUserTradeInfo();
            data.nBuyCityID = msg.ReadInt();
            data.nSaleCityID = msg.ReadInt();
            data.nGoodsID = msg.ReadInt();
            data.nNewsLev = msg.ReadInt();
            data.nTradeBuyTimes = msg.ReadInt();
            data.nTradeRefreshTimes = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Trade action: action byte and three data ints.
        /// </summary>
        public static stUserTradeOpt parsestUserTradeOpt(NetMsgBase msg)
        {
            stUserTradeOpt data = new stUserTradeOpt();
            data.ucActType = msg.ReadByte();
            data.nData1 = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            data.nData3 = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// World boss action: type byte followed by five data ints.
        /// </summary>
        public static stWorldBossOpt parsestWorldBossOpt(NetMsgBase msg)
        {
            stWorldBossOpt data = new stWorldBossOpt();
            data.ucType = msg.ReadByte();
            data.nData1 = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            data.nData3 = msg.ReadInt();
            data.nData4 = msg.ReadInt();
            data.nData5 = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Same layout as parsestWorldBossOpt, kept as a separate reader for the corps boss.
        /// </summary>
        public static stCorpBossOpt parsestCorpBossOpt(NetMsgBase msg)
        {
            stCorpBossOpt data = new stCorpBossOpt();
            data.ucType = msg.ReadByte();
            data.nData1 = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            data.nData3 = msg.ReadInt();
            data.nData4 = msg.ReadInt();
            data.nData5 = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// World boss damage ranking: a list of readWorldBossDamageListSub entries.
        /// </summary>
        public static stWorldBossDamageList parsestWorldBossDamageList(NetMsgBase msg)
        {
            stWorldBossDamageList data = new stWorldBossDamageList();
            byte ucListWorldBossDamageCount = msg.ReadByte();
            for (int i = 0; i < ucListWorldBossDamageCount; i++)
            {
                data.listWorldBossDamage.Add(readWorldBossDamageListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Tavern state. ucType is read with ReadInt, unlike the three byte counters read after
        /// nValue; giving it a byte width would shift every field after it.
        /// </summary>
        public static stQueryDrunkeryInfo parsestQueryDrunkeryInfo(NetMsgBase msg)
        {
            stQueryDrunkeryInfo data = new stQueryDrunkeryInfo();
            data.nCityID = msg.ReadInt();
            data.nGeneralsFragment = msg.ReadInt();
            data.ucType = msg.ReadInt();
            data.nValue = msg.ReadInt();
            data.ucBigTimes = msg.ReadByte();
            data.ucLittleTimes = msg.ReadByte();
            data.ucSureWinTimes = msg.ReadByte();
            data.nWinFlag = msg.ReadInt();
            data.nAwardFlag = msg.ReadInt();
            data.nLucketDrawID = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Tavern action: two bytes, action and data.
        /// </summary>
        public static stDrunkeryOpt parsestDrunkeryOpt(NetMsgBase msg)
        {
            stDrunkeryOpt data = new stDrunkeryOpt();
            data.ucActType = msg.ReadByte();
            data.ucData = msg.ReadByte();
            return data;
        }

        /// <summary>
        /// Result of a world boss fight: total damage, then general ID / damage entries.
        /// </summary>
        public static stWorldBossOverInfo parsestWorldBossOverInfo(NetMsgBase msg)
        {
            stWorldBossOverInfo data = new stWorldBossOverInfo();
            data.iTotalDamage = msg.ReadInt();
            byte ucListWorldBossGeneralDamageCount = msg.ReadByte();
            for (int i = 0; i < ucListWorldBossGeneralDamageCount; i++)
            {
                data.listWorldBossGeneralDamage.Add(readWorldBossOverInfoSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Same layout as parsestWorldBossOverInfo, for the corps boss.
        /// </summary>
        public static stCorpBossOverInfo parsestCorpBossOverInfo(NetMsgBase msg)
        {
            stCorpBossOverInfo data = new stCorpBossOverInfo();
            data.iTotalDamage = msg.ReadInt();
            byte ucListCorpBossGeneralDamageCount = msg.ReadByte();
            for (int i = 0; i < ucListCorpBossGeneralDamageCount; i++)
            {
                data.listCorpBossGeneralDamage.Add(readCorpBossOverInfoSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Red dot list: type byte / data int entries.
        /// </summary>
        public static StRedDotInfo parseStRedDotInfo(NetMsgBase msg)
        {
            StRedDotInfo data = new StRedDotInfo();
            byte ucDataListCount = msg.ReadByte();
            for (int i = 0; i < ucDataListCount; i++)
            {
                data.dataList.Add(readRedDotInfoSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Challenge reply. After the stage ID and six data ints, the method creates nGenerals
        /// itself with length 3. Exactly three 64-bit IDs are read, whatever array
        /// stTreasureChallengeOpt starts with.
        /// </summary>
        public static stTreasureChallengeOpt parsestTreasureChallengeOpt(NetMsgBase msg)
        {
            stTreasureChallengeOpt data = new stTreasureChallengeOpt();
            data.ucType = msg.ReadByte();
            data.nDuplicateID = msg.ReadInt();
            data.nData1 = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            data.nData3 = msg.ReadInt();
            data.nData4 = msg.ReadInt();
            data.nData5 = msg.ReadInt();
            data.nData6 = msg.ReadInt();
            data.nGenerals = new long[3];
            for (int i = 0; i < data.nGenerals.Length; i++)
            {
                data.nGenerals[i] = msg.ReadInt64();
            }
            return data;
        }

        /// <summary>
        /// Function use counts: a stored count, then type byte / short times entries.
        /// </summary>
        public static stFunUsers parsestFunUsers(NetMsgBase msg)
        {
            stFunUsers data = new stFunUsers();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.subList.Add(readFunUsersSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Chapter info: stage type byte, then chapter / star / award flag entries.
        /// </summary>
        public static stQueryChapterInfo parseQueryChapterInfo(NetMsgBase msg)
        {
            stQueryChapterInfo data = new stQueryChapterInfo();
            data.ucDuplciateType = msg.ReadByte();
            byte ucListInfoCount = msg.ReadByte();
            for (int i = 0; i < ucListInfoCount; i++)
            {
                data.listInfo.Add(readQueryChapterInfoSub(msg));
            }
            return data;
        }

        /// <summary>
        /// One-key mail result: a list of AwardInfo entries (type ID, value, param).
        /// </summary>
        public static stOneKeyMailInfo parsestOneKeyMailInfo(NetMsgBase msg)
        {
            stOneKeyMailInfo data = new stOneKeyMailInfo();
            byte ucAwardListCount = msg.ReadByte();
            for (int i = 0; i < ucAwardListCount; i++)
            {
                data.awardList.Add(readAwardInfo(msg));
            }
            return data;
        }

        /// <summary>
        /// World prize: type, the prefect prize flag, then readWorldPrizeOptSub entries.
        /// </summary>
        public static stWorldPrizeOpt parsesWorldPrizeOpt(NetMsgBase msg)
        {
            stWorldPrizeOpt data = new stWorldPrizeOpt();
            data.ucType = msg.ReadByte();
            data.nPrefectPrizeFlag = msg.ReadInt();
            byte ucSubListCount = msg.ReadByte();
            for (int i = 0; i < ucSubListCount; i++)
            {
                data.subList.Add(readWorldPrizeOptSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Peerage reply: type byte, three data ints, then required type / current value entries.
        /// </summary>
        public static stPeerage parsePeerageInfo(NetMsgBase msg)
        {
            stPeerage data = new stPeerage();
            data.ucType = msg.ReadByte();
            data.nData1 = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            data.nData3 = msg.ReadInt();
            byte ucSubListCount = msg.ReadByte();
            for (int i = 0; i < ucSubListCount; i++)
            {
                data.subList.Add(readPeerageSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Recommended players: a stored count, then readQueryRecommendUnitData entries.
        /// </summary>
        public static stQueryRecommend parseQueryRecommend(NetMsgBase msg)
        {
            stQueryRecommend data = new stQueryRecommend();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.userList.Add(readQueryRecommendUnitData(msg));
            }
            return data;
        }

        /// <summary>
        /// Draw log: type range begin and end, a stored count, then the log entries.
        /// </summary>
        public static stQueryLuckyDrawLog parseQueryLuckyDrawLog(NetMsgBase msg)
        {
            stQueryLuckyDrawLog data = new stQueryLuckyDrawLog();
            data.nLuckyDrawTypeBegin = msg.ReadInt();
            data.nLuckyDrawTypeEnd = msg.ReadInt();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.subList.Add(readQueryLuckDrawLogSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Gift code reply: the code is a fixed 128-byte field between the action byte and the data
        /// int.
        /// </summary>
        public static stGiftCode parseGiftCode(NetMsgBase msg)
        {
            stGiftCode data = new stGiftCode();
            data.ucActType = msg.ReadByte();
            data.strGiftCode = msg.ReadMultiByte(128, NetDefine.PAGE_CODE);
            data.nActData = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Purchase counts of a shop: shop type, then an int count, so more than 255 items can
        /// arrive.
        /// </summary>
        public static stQueryUserBuyShop parseQueryUserBuyShop(NetMsgBase msg)
        {
            stQueryUserBuyShop data = new stQueryUserBuyShop();
            data.ucShopType = msg.ReadByte();
            data.nAmount = msg.ReadInt();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.itemList.Add(readQueryUserBuyShopSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Skins of one general: general ID, then a list of int skin IDs.
        /// </summary>
        public static stQueryGeneralsRoleSkin parseQueryGeneralsRoleSkin(NetMsgBase msg)
        {
            stQueryGeneralsRoleSkin data = new stQueryGeneralsRoleSkin();
            data.nGeneralID = msg.ReadInt64();
            byte ucListSkinIDCount = msg.ReadByte();
            for (int i = 0; i < ucListSkinIDCount; i++)
            {
                data.listSkinID.Add(msg.ReadInt());
            }
            return data;
        }

        /// <summary>
        /// Formation rows: three row levels, a stored count, then row / position / general entries.
        /// </summary>
        public static stPhalanx parseQueryPhalanx(NetMsgBase msg)
        {
            stPhalanx data = new stPhalanx();
            data.nRow1Lev = msg.ReadInt();
            data.nRow2Lev = msg.ReadInt();
            data.nRow3Lev = msg.ReadInt();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.lstPhalanxNodes.Add(readPhalanxSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Mystery shop state: action byte (for example the query code of EMysteryShopAction),
        /// city, expiry time and shop type.
        /// </summary>
        public static stMysteryShopOpt parseMysteryShopOpt(NetMsgBase msg)
        {
            stMysteryShopOpt data = new stMysteryShopOpt();
            data.ucAction = msg.ReadByte();
            data.nCityID = msg.ReadInt();
            data.nExpTime = msg.ReadInt();
            data.nShopType = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Compose failures: action byte, then item type / amount entries.
        /// </summary>
        public static stItemComposeFailOpt parseItemComposeFail(NetMsgBase msg)
        {
            stItemComposeFailOpt data = new stItemComposeFailOpt();
            data.ucActionType = msg.ReadByte();
            byte ucListComposeFailCount = msg.ReadByte();
            for (int i = 0; i < ucListComposeFailCount; i++)
            {
                data.listComposeFail.Add(readItemComposeFailSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Wash reply: after the item ID come five base values, then five random values in the same
        /// stat order (life, physical attack, physical defense, magic attack, magic defense), then
        /// the wash state.
        /// </summary>
        public static stItemWashOpt parseItemWashOpt(NetMsgBase msg)
        {
            stItemWashOpt data = new stItemWashOpt();
            data.ucActType = msg.ReadByte();
            data.nItemID = msg.ReadInt64();
            data.nLife = msg.ReadInt();
            data.nPhysicalAttack = msg.ReadInt();
            data.nPhysicalDefense = msg.ReadInt();
            data.nMagicAttack = msg.ReadInt();
            data.nMagicDefense = msg.ReadInt();
            data.nLifeRandom = msg.ReadInt();
            data.nPhysicalAttackRandom = msg.ReadInt();
            data.nPhysicalDefenseRandom = msg.ReadInt();
            data.nMagicAttackRandom = msg.ReadInt();
            data.nMagicDefenseRandom = msg.ReadInt();
            data.nWashState = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// ucBuyTimes is read with ReadShort and sits between two byte-sized reads, so its width
        /// decides where ucOpenChestTime is read.
        /// </summary>
        public static stCoinBuyOpt parseCoinBuyOpt(NetMsgBase msg)
        {
            stCoinBuyOpt data = new stCoinBuyOpt();
            data.ucOperateType = msg.ReadByte();
            data.ucBuyTimes = msg.ReadShort();
            data.ucOpenChestTime = msg.ReadByte();
            data.nGainMoney = msg.ReadInt();
            data.nData = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// League action: operation byte, a 64-bit value and an int.
        /// </summary>
        public static stLeagueOpt parseLeagueOpt(NetMsgBase msg)
        {
            stLeagueOpt data = new stLeagueOpt();
            data.ucOperateType = msg.ReadByte();
            data.lData = msg.ReadInt64();
            data.nData = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Three rivals stored as parallel fields, grouped by field rather than by rival: all IDs,
        /// then all names, forces, scores, general types, then VIP levels. Rival 2's data is spread
        /// across every group.
        /// </summary>
        public static stLeagueRivals parseLeagueRivalsOpt(NetMsgBase msg)
        {
            stLeagueRivals data = new stLeagueRivals();
            data.n64UserID_1 = msg.ReadInt64();
            data.n64UserID_2 = msg.ReadInt64();
            data.n64UserID_3 = msg.ReadInt64();
            data.strUserName_1 = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strUserName_2 = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strUserName_3 = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.nForce_1 = msg.ReadInt();
            data.nForce_2 = msg.ReadInt();
            data.nForce_3 = msg.ReadInt();
            data.nScore_1 = msg.ReadInt();
            data.nScore_2 = msg.ReadInt();
            data.nScore_3 = msg.ReadInt();
            data.nGeneralType_1 = msg.ReadInt();
            data.nGeneralType_2 = msg.ReadInt();
            data.nGeneralType_3 = msg.ReadInt();
            data.nVIP_1 = msg.ReadInt();
            data.nVIP_2 = msg.ReadInt();
            data.nVIP_3 = msg.ReadInt();
            return data;
        }

        // 匹配对手的武将: 前一半是武将类型, 后一半是对应的军衔 (CMartialArtsData.UpdateWatchRival)
        public static List<int> parseRivalGenerals(NetMsgBase msg)
        {
            // Returned as a bare list, with no wrapping structure. A count byte limits it to 255
            // ints.
            List<int> data = new List<int>();
            byte ucAmount = msg.ReadByte();
            for (int i = 0; i < ucAmount; i++)
            {
                data.Add(msg.ReadInt());
            }
            return data;
        }

        /// <summary>
        /// Returns a bare list of history entries under a count byte; there is no header structure.
        /// </summary>
        public static List<stLeagueHistory> parseLeagueHistory(NetMsgBase msg)
        {
            List<stLeagueHistory> data = new List<stLeagueHistory>();
            byte ucAmount = msg.ReadByte();
            for (int i = 0; i < ucAmount; i++)
            {
                data.Add(readLeagueHistory(msg));
            }
            return data;
        }

        /// <summary>
        /// Result of a league battle: opponent ID and name, three attacking and three defending
        /// general types, old and new scores for both sides, then three result bytes.
        /// </summary>
        public static stLeagueBattleResult parseLeagueBattleResultOpt(NetMsgBase msg)
        {
            stLeagueBattleResult data = new stLeagueBattleResult();
            data.n64UserID = msg.ReadInt64();
            data.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.nAtkGeneralType_1 = msg.ReadInt();
            data.nAtkGeneralType_2 = msg.ReadInt();
            data.nAtkGeneralType_3 = msg.ReadInt();
            data.nDefGeneralType_1 = msg.ReadInt();
            data.nDefGeneralType_2 = msg.ReadInt();
            data.nDefGeneralType_3 = msg.ReadInt();
            data.nAtkOldScore = msg.ReadInt();
            data.nDefOldScore = msg.ReadInt();
            data.nAtkScore = msg.ReadInt();
            data.nDefScore = msg.ReadInt();
            data.ucRes_1 = msg.ReadByte();
            data.ucRes_2 = msg.ReadByte();
            data.ucRes_3 = msg.ReadByte();
            return data;
        }

        /// <summary>
        /// League base info: rank, score and a group byte.
        /// </summary>
        public static LeagueBaseInfo parseLeagueBaseInfo(NetMsgBase msg)
        {
            LeagueBaseInfo data = new LeagueBaseInfo();
            data.nRank = msg.ReadInt();
            data.nScore = msg.ReadInt();
            data.ucGroup = msg.ReadByte();
            return data;
        }

        /// <summary>
        /// Treasure draw reply. The nested info block is read by readDrawTreasureInfo after the
        /// operation and data, and that reader consumes a pool of fixed size.
        /// </summary>
        public static stDrawTreasureOpt parseDrawTreasureOpt(NetMsgBase msg)
        {
            stDrawTreasureOpt data = new stDrawTreasureOpt();
            data.ucOperateType = msg.ReadByte();
            data.nData = msg.ReadInt();
            data.info = readDrawTreasureInfo(msg);
            return data;
        }

        /// <summary>
        /// Activity times as int key to int value pairs in a dictionary. A repeated key keeps the
        /// last value read.
        /// </summary>
        public static stActivityTimeOpt parseActivityTimeOpt(NetMsgBase msg)
        {
            stActivityTimeOpt data = new stActivityTimeOpt();
            byte ucDicActivityTimeSubCount = msg.ReadByte();
            for (int i = 0; i < ucDicActivityTimeSubCount; i++)
            {
                int key = msg.ReadInt();
                data.dicActivityTimeSub[key] = msg.ReadInt();
            }
            return data;
        }

        /// <summary>
        /// Another player's expedition state: stage, user, level, name and force, then the
        /// generals' life entries.
        /// </summary>
        public static stQueryExpeditionOtherPlayerInfo parseQueryExpeditionOtherPlayerInfo(NetMsgBase msg)
        {
            stQueryExpeditionOtherPlayerInfo data = new stQueryExpeditionOtherPlayerInfo();
            data.nDuplicateID = msg.ReadInt();
            data.n64UserID = msg.ReadInt64();
            data.nUserLev = msg.ReadInt();
            data.strPlayerName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.nForce = msg.ReadInt();
            byte ucLstSubInfoCount = msg.ReadByte();
            for (int i = 0; i < ucLstSubInfoCount; i++)
            {
                data.lstSubInfo.Add(readQueryExpeditionOtherPlayerInfoSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Tip with text: usTipSize is read before the text and sets how many bytes ReadMultiByte
        /// takes, the same pattern as parseSingleBattle.
        /// </summary>
        public static stTipStrInfo parseTipStrInfo(NetMsgBase msg)
        {
            stTipStrInfo data = new stTipStrInfo();
            data.ucTipType = msg.ReadByte();
            data.usTipSize = msg.ReadShort();
            data.strTipDesc = msg.ReadMultiByte(data.usTipSize, NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// City damage ranking: end flag, then readCityPlayerDamageListSub entries.
        /// </summary>
        public static stCityPlayerDamageList parseCityPlayerDamageList(NetMsgBase msg)
        {
            stCityPlayerDamageList data = new stCityPlayerDamageList();
            data.ucEndFlag = msg.ReadByte();
            byte ucSubListCount = msg.ReadByte();
            for (int i = 0; i < ucSubListCount; i++)
            {
                data.subList.Add(readCityPlayerDamageListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Two lists one after the other, each with its own count byte, and then nExData. With
        /// counts 2 and 3, five ints are read before nExData.
        /// </summary>
        public static stGoldHeart parseGoldHeart(NetMsgBase msg)
        {
            stGoldHeart data = new stGoldHeart();
            data.ucAction = msg.ReadByte();
            data.nData = msg.ReadInt();
            byte ucBombListCount = msg.ReadByte();
            for (int i = 0; i < ucBombListCount; i++)
            {
                data.bombList.Add(msg.ReadInt());
            }
            byte ucExpListCount = msg.ReadByte();
            for (int i = 0; i < ucExpListCount; i++)
            {
                data.expList.Add(msg.ReadInt());
            }
            data.nExData = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Honor reply: action byte and six data ints.
        /// </summary>
        public static stHonor parseHonor(NetMsgBase msg)
        {
            stHonor data = new stHonor();
            data.ucActionType = msg.ReadByte();
            data.nData = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            data.nData3 = msg.ReadInt();
            data.nData4 = msg.ReadInt();
            data.nData5 = msg.ReadInt();
            data.nData6 = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Talent reply: type, a 64-bit role ID and two data ints.
        /// </summary>
        public static stTalentOpt parseTalengOpt(NetMsgBase msg)
        {
            stTalentOpt data = new stTalentOpt();
            data.ucType = msg.ReadByte();
            data.nRoleID = msg.ReadInt64();
            data.nData1 = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Artifacts: unlock bit field and last refined ID, then a fixed array of artifact entries
        /// and a fixed array of ints. Both lengths come from stArtifact.
        /// </summary>
        public static stArtifact parseArtifactMsg(NetMsgBase msg)
        {
            stArtifact data = new stArtifact();
            data.nUnlockBitFiled = msg.ReadInt();
            data.nLastRefineArtifactID = msg.ReadInt();
            for (int i = 0; i < data.arrayArtifact.Length; i++)
            {
                data.arrayArtifact[i] = readArtifactSub(msg);
            }
            for (int i = 0; i < data.arrayLastRefineAttr.Length; i++)
            {
                data.arrayLastRefineAttr[i] = msg.ReadInt();
            }
            return data;
        }

        /// <summary>
        /// Artifact action: action byte and six data ints.
        /// </summary>
        public static stArtifactOpt parseArtifactOptMsg(NetMsgBase msg)
        {
            stArtifactOpt data = new stArtifactOpt();
            data.ucAction = msg.ReadByte();
            data.nData1 = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            data.nData3 = msg.ReadInt();
            data.nData4 = msg.ReadInt();
            data.nData5 = msg.ReadInt();
            data.nData6 = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// ucAmount is read with ReadShort after the list, not before it. It is not the list's
        /// count; the count is the local byte read first.
        /// </summary>
        public static stNewSvrShopOpt parsesNewSvrShopOpt(NetMsgBase msg)
        {
            stNewSvrShopOpt data = new stNewSvrShopOpt();
            data.ucShopType = msg.ReadByte();
            byte ucLstShopItemCount = msg.ReadByte();
            for (int i = 0; i < ucLstShopItemCount; i++)
            {
                data.lstShopItem.Add(readSvrShopItem(msg));
            }
            data.ucAmount = msg.ReadShort();
            return data;
        }

        /// <summary>
        /// The loop stops at whichever is smaller, ucAmount or rankList.Length. With an amount of
        /// 12 and an array length of 10, ten entries are read.
        /// </summary>
        public static stTopPlayerShow parseTopPlayerShow(NetMsgBase msg)
        {
            stTopPlayerShow data = new stTopPlayerShow();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount && i < data.rankList.Length; i++)
            {
                data.rankList[i] = readTopPlayerShowSub(msg);
            }
            return data;
        }

        /// <summary>
        /// Here the end flag comes before the int count, the reverse of the corps lists. Entries
        /// follow the count.
        /// </summary>
        public static stUserAchievement parseUserAchievementMsg(NetMsgBase msg)
        {
            stUserAchievement data = new stUserAchievement();
            data.ucEndFlag = msg.ReadByte();
            data.nAmount = msg.ReadInt();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.subList.Add(readUserAchievementSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Mount reply: action byte, a stored count, then mount ID / state entries.
        /// </summary>
        public static stMount parseMountMsg(NetMsgBase msg)
        {
            stMount data = new stMount();
            data.ucActType = msg.ReadByte();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.mountList.Add(readMountSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Rename reply: action and data bytes, then the new 16-byte name.
        /// </summary>
        public static stChangeNameOpt parseChangeNameMsg(NetMsgBase msg)
        {
            stChangeNameOpt data = new stChangeNameOpt();
            data.ucActType = msg.ReadByte();
            data.ucData = msg.ReadByte();
            data.strNewName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// Fixed array of stage IDs after the action and data, then a list of 64-bit values with
        /// its own count byte.
        /// </summary>
        public static stBgmzOpt parsestCMsgBgmzOpt(NetMsgBase msg)
        {
            stBgmzOpt data = new stBgmzOpt();
            data.ucActType = msg.ReadByte();
            data.nData = msg.ReadInt();
            for (int i = 0; i < data.nCanFightDuplicateID.Length; i++)
            {
                data.nCanFightDuplicateID[i] = msg.ReadInt();
            }
            byte ucLstDataListCount = msg.ReadByte();
            for (int i = 0; i < ucLstDataListCount; i++)
            {
                data.lstDataList.Add(msg.ReadInt64());
            }
            return data;
        }

        /// <summary>
        /// Formation force: nine ints in three groups of three, row 1 to row 3, each group being
        /// physical add, magic add and initiative.
        /// </summary>
        public static stPhalanxForce parsePhalanxForceMsg(NetMsgBase msg)
        {
            stPhalanxForce data = new stPhalanxForce();
            data.nRow1AddPhysicalForce = msg.ReadInt();
            data.nRow1AddMagicForce = msg.ReadInt();
            data.nRow1Intitate = msg.ReadInt();
            data.nRow2AddPhysicalForce = msg.ReadInt();
            data.nRow2AddMagicForce = msg.ReadInt();
            data.nRow2Intitate = msg.ReadInt();
            data.nRow3AddPhysicalForce = msg.ReadInt();
            data.nRow3AddMagicForce = msg.ReadInt();
            data.nRow3Intitate = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Mine opponents: type, fights left, then readMinPlayerListSub entries.
        /// </summary>
        public static stMinPlayerList parseMinPlayerList(NetMsgBase msg)
        {
            stMinPlayerList data = new stMinPlayerList();
            data.ucType = msg.ReadByte();
            data.ucLeftFightTimes = msg.ReadByte();
            byte ucPlayerListCount = msg.ReadByte();
            for (int i = 0; i < ucPlayerListCount; i++)
            {
                data.playerList.Add(readMinPlayerListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Revenge list: type, fights left, then readMinRevengePlayerListSub entries.
        /// </summary>
        public static stMinRevengePlayerList parseMinRevengePlayerList(NetMsgBase msg)
        {
            stMinRevengePlayerList data = new stMinRevengePlayerList();
            data.ucType = msg.ReadByte();
            data.ucLeftFightTimes = msg.ReadByte();
            byte ucMinRevengePlayerListCount = msg.ReadByte();
            for (int i = 0; i < ucMinRevengePlayerListCount; i++)
            {
                data.minRevengePlayerList.Add(readMinRevengePlayerListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Corps fire award: type byte and three ints.
        /// </summary>
        public static stCorpFireAward parseCorpFireAwardMsg(NetMsgBase msg)
        {
            stCorpFireAward data = new stCorpFireAward();
            data.ucType = msg.ReadByte();
            data.nUserExp = msg.ReadInt();
            data.nTiteExp = msg.ReadInt();
            data.nCorpsDonate = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Item refine action: action byte, a 64-bit value, two ints and a second 64-bit value.
        /// </summary>
        public static stItemReal parseItemRealMsg(NetMsgBase msg)
        {
            stItemReal data = new stItemReal();
            data.ucAction = msg.ReadByte();
            data.n64Data = msg.ReadInt64();
            data.nData = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            data.n64Data2 = msg.ReadInt64();
            return data;
        }

        /// <summary>
        /// Refine results of one item: item ID, then an int count of readItemRealResponseSub
        /// entries.
        /// </summary>
        public static stItemRealResponse parseItemRealReponseMsg(NetMsgBase msg)
        {
            stItemRealResponse data = new stItemRealResponse();
            data.nItemID = msg.ReadInt64();
            data.nAmount = msg.ReadInt();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.subList.Add(readItemRealResponseSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Boss killer: user name, then a fixed array of killer general entries whose length comes
        /// from stWorldBossKillerInfo.
        /// </summary>
        public static stWorldBossKillerInfo parseWorldBossKillerInfo(NetMsgBase msg)
        {
            stWorldBossKillerInfo data = new stWorldBossKillerInfo();
            data.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            for (int i = 0; i < data.arrayKillerGenerals.Length; i++)
            {
                data.arrayKillerGenerals[i] = readWorldBossKillerInfoSub(msg);
            }
            return data;
        }

        /// <summary>
        /// Generals' life left: type, a stored count, then ID / life / max life / death time
        /// entries.
        /// </summary>
        public static stQueryGeneralsLeftLife parseGeneralsLeftLife(NetMsgBase msg)
        {
            stQueryGeneralsLeftLife data = new stQueryGeneralsLeftLife();
            data.ucType = msg.ReadByte();
            data.ucAmount = msg.ReadByte();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.m_lstUnit.Add(readGeneralLeftLife(msg));
            }
            return data;
        }

        /// <summary>
        /// A single int, with no header.
        /// </summary>
        public static stWorldMonsterEvent parseWorldMonsterEventInfo(NetMsgBase msg)
        {
            stWorldMonsterEvent data = new stWorldMonsterEvent();
            data.nData = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// ucAmount is read before nNextRefreshTime but bounds the loop after it, so the entries
        /// start only after the refresh time.
        /// </summary>
        public static stWorldMonsterList parseWorldMonsterListInfo(NetMsgBase msg)
        {
            stWorldMonsterList data = new stWorldMonsterList();
            data.ucActType = msg.ReadByte();
            data.ucAmount = msg.ReadByte();
            data.nNextRefreshTime = msg.ReadInt();
            for (int i = 0; i < data.ucAmount; i++)
            {
                data.subList.Add(readWorldMonsterListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// A single state int.
        /// </summary>
        public static stFightWorldMonster parseFightWorldMonsterInfo(NetMsgBase msg)
        {
            stFightWorldMonster data = new stFightWorldMonster();
            data.nState = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Lottery action: action byte and a data int.
        /// </summary>
        public static stActivityLottery parseActivityLottery(NetMsgBase msg)
        {
            stActivityLottery data = new stActivityLottery();
            data.ucAction = msg.ReadByte();
            data.nData = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Lottery records: ucCnt count, then name / amount entries.
        /// </summary>
        public static stLotteryRecoed parseLotteryRecoed(NetMsgBase msg)
        {
            stLotteryRecoed data = new stLotteryRecoed();
            data.ucCnt = msg.ReadByte();
            for (int i = 0; i < data.ucCnt; i++)
            {
                data.recoedList.Add(readLotteryRecoedSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Corps boss damage ranking: a list of readCorpBossDamageListSub entries.
        /// </summary>
        public static stCorpBossDamageList parsestCorpBossDamageList(NetMsgBase msg)
        {
            stCorpBossDamageList data = new stCorpBossDamageList();
            byte ucListCorpBossDamageCount = msg.ReadByte();
            for (int i = 0; i < ucListCorpBossDamageCount; i++)
            {
                data.listCorpBossDamage.Add(readCorpBossDamageListSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Corps invite: two 16-byte names (user first, then corps), corps ID, flag and level.
        /// </summary>
        public static stCorpsInvite parseCorpsInviteInfo(NetMsgBase msg)
        {
            stCorpsInvite data = new stCorpsInvite();
            data.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.strCorpName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.nCorpID = msg.ReadInt64();
            data.nCorpFlag = msg.ReadInt();
            data.nCorpLev = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Get-back awards: an int count of function ID / times entries.
        /// </summary>
        public static stUserGetBackAward parseQueryUserGetBackAwardInfo(NetMsgBase msg)
        {
            stUserGetBackAward data = new stUserGetBackAward();
            data.nAmount = msg.ReadInt();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.subList.Add(readUserGetBackAwardSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Get-back action: type and function open ID.
        /// </summary>
        public static stGetBackAwardOpt parseGetBackAwardOpt(NetMsgBase msg)
        {
            stGetBackAwardOpt data = new stGetBackAwardOpt();
            data.ucType = msg.ReadByte();
            data.nFunOpenID = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Corps resource action: action byte, a 64-bit value and four ints.
        /// </summary>
        public static stCorpsResourceOpt parseCorpsResourceOpt(NetMsgBase msg)
        {
            stCorpsResourceOpt data = new stCorpsResourceOpt();
            data.ucActType = msg.ReadByte();
            data.n64Data = msg.ReadInt64();
            data.nData2 = msg.ReadInt();
            data.nData3 = msg.ReadInt();
            data.nData4 = msg.ReadInt();
            data.nData5 = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// User resource log: addition byte, then an int count of entries.
        /// </summary>
        public static stQueryUserCorpsResource parseQueryUserCorpsResource(NetMsgBase msg)
        {
            stQueryUserCorpsResource data = new stQueryUserCorpsResource();
            data.ucAddition = msg.ReadByte();
            data.nAmount = msg.ReadInt();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.subList.Add(readQueryUserCorpsResourceSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Corps resource log: addition byte, then an int count of entries.
        /// </summary>
        public static stQueryCorpsResource parseQueryCorpsResource(NetMsgBase msg)
        {
            stQueryCorpsResource data = new stQueryCorpsResource();
            data.ucAddition = msg.ReadByte();
            data.nAmount = msg.ReadInt();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.subList.Add(readQueryCorpsResourceSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Own user rank and score, end flag, then an int count of rank entries.
        /// </summary>
        public static stQueryUserCorpsResourceRank parseQueryUserCorpsResourceRank(NetMsgBase msg)
        {
            stQueryUserCorpsResourceRank data = new stQueryUserCorpsResourceRank();
            data.nRank = msg.ReadInt();
            data.nScore = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            data.nAmount = msg.ReadInt();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.subList.Add(readQueryUserCorpsResourceRankSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Same header as the user rank list; entries come from readQueryCorpsResourceRankSub.
        /// </summary>
        public static stQueryCorpsResourceRank parseQueryCorpsResourceRank(NetMsgBase msg)
        {
            stQueryCorpsResourceRank data = new stQueryCorpsResourceRank();
            data.nRank = msg.ReadInt();
            data.nScore = msg.ReadInt();
            data.ucEndFlag = msg.ReadByte();
            data.nAmount = msg.ReadInt();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.subList.Add(readQueryCorpsResourceRankSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Fightable targets: an int count of entries, each with its own list of generals.
        /// </summary>
        public static stQueryCorpsResourceCanFight parseQueryCorpsResourceCanFight(NetMsgBase msg)
        {
            stQueryCorpsResourceCanFight data = new stQueryCorpsResourceCanFight();
            data.nAmount = msg.ReadInt();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.subList.Add(readQueryCorpsResourceCanFightSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Server config: an int count of readServerConfig entries, each a type and five data ints.
        /// </summary>
        public static stConfigInfo parseServerConfig(NetMsgBase msg)
        {
            stConfigInfo data = new stConfigInfo();
            data.nAmount = msg.ReadInt();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.m_lstConfig.Add(readServerConfig(msg));
            }
            return data;
        }

        /// <summary>
        /// Red packet action: action byte, a 64-bit value and two ints.
        /// </summary>
        public static stRedPacket parseRedPacket(NetMsgBase msg)
        {
            stRedPacket data = new stRedPacket();
            data.ucActType = msg.ReadByte();
            data.n64Data = msg.ReadInt64();
            data.nData = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Own red packets: end byte, then readRedPacketInofSub entries.
        /// </summary>
        public static stRedPacketMine parseCorpMyRedPacket(NetMsgBase msg)
        {
            stRedPacketMine data = new stRedPacketMine();
            data.ucEnd = msg.ReadByte();
            byte ucLstRedPacketMineCount = msg.ReadByte();
            for (int i = 0; i < ucLstRedPacketMineCount; i++)
            {
                data.lstRedPacketMine.Add(readRedPacketInofSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Corps red packets: a 16-byte name and the end byte come before the list, which shares
        /// its entry reader with parseCorpMyRedPacket.
        /// </summary>
        public static stRedPacketCorps parseCorpRedPacket(NetMsgBase msg)
        {
            stRedPacketCorps data = new stRedPacketCorps();
            data.strName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.ucEnd = msg.ReadByte();
            byte ucLstRedPacketCorpsCount = msg.ReadByte();
            for (int i = 0; i < ucLstRedPacketCorpsCount; i++)
            {
                data.lstRedPacketCorps.Add(readRedPacketInofSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Split state: end byte, total and remaining amount, total and remaining split counts as
        /// bytes, then the split entries.
        /// </summary>
        public static stRedPacketSplit parseCorpRedPacketSplitInfo(NetMsgBase msg)
        {
            stRedPacketSplit data = new stRedPacketSplit();
            data.ucEnd = msg.ReadByte();
            data.nTotalEmoney = msg.ReadInt();
            data.nRemainEmoney = msg.ReadInt();
            data.ucTotalSplit = msg.ReadByte();
            data.ucRemainSplit = msg.ReadByte();
            byte ucLstRedPacketSplitCount = msg.ReadByte();
            for (int i = 0; i < ucLstRedPacketSplitCount; i++)
            {
                data.lstRedPacketSplit.Add(readRedPacketSplitSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Auction action: action and result bytes, a 64-bit value and two ints.
        /// </summary>
        public static stCorpAuction parseCorpAuction(NetMsgBase msg)
        {
            stCorpAuction data = new stCorpAuction();
            data.ucAction = msg.ReadByte();
            data.ucRes = msg.ReadByte();
            data.n64Data = msg.ReadInt64();
            data.nData = msg.ReadInt();
            data.nData2 = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Auction items: end byte, the bonus int, then readCorpAuctionItem entries.
        /// </summary>
        public static stCorpAuctionItemList parseCorpAuctionItemLst(NetMsgBase msg)
        {
            stCorpAuctionItemList data = new stCorpAuctionItemList();
            data.ucEnd = msg.ReadByte();
            data.nBonus = msg.ReadInt();
            byte ucLstItemCount = msg.ReadByte();
            for (int i = 0; i < ucLstItemCount; i++)
            {
                data.lstItem.Add(readCorpAuctionItem(msg));
            }
            return data;
        }

        /// <summary>
        /// Auction log: end byte, then readCorpAuctionLogSub entries.
        /// </summary>
        public static stCorpAuctionLog parseCorpAuctionLogLst(NetMsgBase msg)
        {
            stCorpAuctionLog data = new stCorpAuctionLog();
            data.ucEnd = msg.ReadByte();
            byte ucLstAuctionLogCount = msg.ReadByte();
            for (int i = 0; i < ucLstAuctionLogCount; i++)
            {
                data.lstAuctionLog.Add(readCorpAuctionLogSub(msg));
            }
            return data;
        }

        /// <summary>
        /// Title right extensions: an int count of plain int IDs.
        /// </summary>
        public static stQueryTitleRightExtension parseQueryTitleRightExtension(NetMsgBase msg)
        {
            stQueryTitleRightExtension data = new stQueryTitleRightExtension();
            data.nAmount = msg.ReadInt();
            for (int i = 0; i < data.nAmount; i++)
            {
                data.idList.Add(msg.ReadInt());
            }
            return data;
        }

        /// <summary>
        /// A single title right ID.
        /// </summary>
        public static stTitleRightExtensionOpt parseTitleRightExtensionOpt(NetMsgBase msg)
        {
            stTitleRightExtensionOpt data = new stTitleRightExtensionOpt();
            data.nTitleRightID = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// Last arena loss: attacker ID and 16-byte name, then the rank.
        /// </summary>
        public static stLastArenaFail parseLastArenaFail(NetMsgBase msg)
        {
            stLastArenaFail data = new stLastArenaFail();
            data.n64AtkerID = msg.ReadInt64();
            data.szAtkerName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.nRank = msg.ReadInt();
            return data;
        }

        /// <summary>
        /// City battle notice: action byte, city, then two 16-byte names.
        /// </summary>
        public static stCityBattleNotify parseCityBattleNotify(NetMsgBase msg)
        {
            stCityBattleNotify data = new stCityBattleNotify();
            data.ucAct = msg.ReadByte();
            data.nCityID = msg.ReadInt();
            data.szName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            data.szName2 = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return data;
        }

        /// <summary>
        /// Tavern rank: a list of name / amount entries.
        /// </summary>
        public static stCityPubRank parseCityPubRank(NetMsgBase msg)
        {
            stCityPubRank data = new stCityPubRank();
            byte ucLstCityPubRankCount = msg.ReadByte();
            for (int i = 0; i < ucLstCityPubRankCount; i++)
            {
                data.lstCityPubRank.Add(readCityPubRankSub(msg));
            }
            return data;
        }

        #endregion

        #region 子结构读取

        /// <summary>
        /// One league history entry. The rival name is read between the group byte and the VIP
        /// byte, so both bytes depend on the name's fixed width.
        /// </summary>
        private static stLeagueHistory readLeagueHistory(NetMsgBase msg)
        {
            stLeagueHistory sub = new stLeagueHistory();
            sub.ucRole = msg.ReadByte();
            sub.ucRes = msg.ReadByte();
            sub.nScore = msg.ReadInt();
            sub.nTimestamp = msg.ReadInt();
            sub.lRivalID = msg.ReadInt64();
            sub.nRivalForce = msg.ReadInt();
            sub.nRivalBestGeneralTypeID = msg.ReadInt();
            sub.ucRivalGroup = msg.ReadByte();
            sub.strRivalName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.ucVip = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// One item. After the stats come nRefineCnt and five refine type / value pairs, which are
        /// always read in full whatever nRefineCnt says.
        /// </summary>
        private static stItemListSub readItemListSub(NetMsgBase msg)
        {
            stItemListSub sub = new stItemListSub();
            sub.nItemID = msg.ReadInt64();
            sub.nItemTypeID = msg.ReadInt();
            sub.nOwnerID = msg.ReadInt64();
            sub.nSaverID = msg.ReadInt64();
            sub.nAmount = msg.ReadInt();
            sub.nStrengthLev = msg.ReadInt();
            sub.nStar = msg.ReadInt();
            sub.nPosition = msg.ReadInt();
            sub.nQuality = msg.ReadInt();
            sub.nStrengExp = msg.ReadInt();
            sub.nBreakThroughLev = msg.ReadInt();
            sub.nLife = msg.ReadInt();
            sub.nPhysicalAttack = msg.ReadInt();
            sub.nPhysicalDefense = msg.ReadInt();
            sub.nMagicAttack = msg.ReadInt();
            sub.nMagicDefense = msg.ReadInt();
            sub.nRefineCnt = msg.ReadInt();
            sub.nRefine_1 = msg.ReadInt();
            sub.nRefineVal_1 = msg.ReadInt();
            sub.nRefine_2 = msg.ReadInt();
            sub.nRefineVal_2 = msg.ReadInt();
            sub.nRefine_3 = msg.ReadInt();
            sub.nRefineVal_3 = msg.ReadInt();
            sub.nRefine_4 = msg.ReadInt();
            sub.nRefineVal_4 = msg.ReadInt();
            sub.nRefine_5 = msg.ReadInt();
            sub.nRefineVal_5 = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// One general. Level and position are bytes, and the name sits between the life field and
        /// the seven talent ints.
        /// </summary>
        private static stRoleListSub readRoleListSub(NetMsgBase msg)
        {
            stRoleListSub sub = new stRoleListSub();
            sub.nID = msg.ReadInt64();
            sub.nTypeID = msg.ReadInt();
            sub.nLookface = msg.ReadInt();
            sub.nRank = msg.ReadInt();
            sub.nRankEXP = msg.ReadInt();
            sub.ucLevel = msg.ReadByte();
            sub.ucPos = msg.ReadByte();
            sub.nExp = msg.ReadInt();
            sub.nWuSkill1 = msg.ReadInt();
            sub.nWuSkill2 = msg.ReadInt();
            sub.nWuSkill3 = msg.ReadInt();
            sub.nSkinID = msg.ReadInt();
            sub.nWeapon = msg.ReadInt();
            sub.nWeaponExp = msg.ReadInt();
            sub.nExpeditionLeftLife = msg.ReadInt();
            sub.nLife = msg.ReadInt();
            sub.strName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.nTalentType1 = msg.ReadInt();
            sub.nTalentType2 = msg.ReadInt();
            sub.nTalentType3 = msg.ReadInt();
            sub.nTalentType4 = msg.ReadInt();
            sub.nTalentType5 = msg.ReadInt();
            sub.nTalentType6 = msg.ReadInt();
            sub.nTalentType7 = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// One draw result: ID, fragment byte, then amount. readQueryLuckDrawLogSub has the
        /// fragment byte after the amount, so the two readers cannot be swapped.
        /// </summary>
        private static stLuckyDrawSub readLuckyDrawSub(NetMsgBase msg)
        {
            stLuckyDrawSub sub = new stLuckyDrawSub();
            sub.nLuckDrawID = msg.ReadInt();
            sub.ucFragment = msg.ReadByte();
            sub.nNum = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Stage ID and its star byte.
        /// </summary>
        private static stDuplicateStarSub readDuplicateStarSub(NetMsgBase msg)
        {
            stDuplicateStarSub sub = new stDuplicateStarSub();
            sub.nDuplicateID = msg.ReadInt();
            sub.ucDuplicateStar = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// Mail header: ID, icon item, times, a 16-byte sender and the 31-byte title.
        /// </summary>
        private static stMailListSub readMailListSub(NetMsgBase msg)
        {
            stMailListSub sub = new stMailListSub();
            sub.nID = msg.ReadInt64();
            sub.nMailIconItemTypeID = msg.ReadInt();
            sub.nSendTime = msg.ReadInt();
            sub.nRecvTime = msg.ReadInt();
            sub.strSendName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.strTitle = msg.ReadMultiByte(31, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// General type ID and fragment amount.
        /// </summary>
        private static stRoleFragmentListInfoSub readRoleFragmentListInfoSub(NetMsgBase msg)
        {
            stRoleFragmentListInfoSub sub = new stRoleFragmentListInfoSub();
            sub.nGeneralsTypeID = msg.ReadInt();
            sub.nNum = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// One application. ucOnline is read with ReadInt before the name, so its width decides
        /// where the name starts.
        /// </summary>
        private static stFriendApplyInfo readFriendApplyInfo(NetMsgBase msg)
        {
            stFriendApplyInfo sub = new stFriendApplyInfo();
            sub.lUserID = msg.ReadInt64();
            sub.nFace = msg.ReadInt();
            sub.nlevel = msg.ReadInt();
            sub.nVip = msg.ReadInt();
            sub.nApplyTime = msg.ReadInt();
            sub.ucOnline = msg.ReadInt();
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// One castle. The fixed array of wanted corps entries comes before the castle's own corps
        /// name.
        /// </summary>
        private static stCorpsCastleListSub readCorpsCastleListSub(NetMsgBase msg)
        {
            stCorpsCastleListSub sub = new stCorpsCastleListSub();
            sub.nCastleID = msg.ReadInt();
            sub.nWantedAmount = msg.ReadInt();
            sub.nDefenderAmount = msg.ReadInt();
            sub.n64CorpsID = msg.ReadInt64();
            for (int i = 0; i < sub.arrayWantedCorps.Length; i++)
            {
                sub.arrayWantedCorps[i] = readCorpsCastleListSubWanted(msg);
            }
            sub.strCorpName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// One guard. Three fixed int arrays are read one after another (types, ranks, life), each
        /// with its length from stCorpsBattleTowerGuardSub.
        /// </summary>
        private static stCorpsBattleTowerGuardSub readCorpsBattleTowerGuardSub(NetMsgBase msg)
        {
            stCorpsBattleTowerGuardSub sub = new stCorpsBattleTowerGuardSub();
            sub.ucState = msg.ReadByte();
            sub.ucTowerID = msg.ReadByte();
            sub.nGuardID = msg.ReadInt();
            sub.n64UserID = msg.ReadInt64();
            sub.n64CorpsID = msg.ReadInt64();
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.strCorpsName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            for (int i = 0; i < sub.arrRoleTypeID.Length; i++)
            {
                sub.arrRoleTypeID[i] = msg.ReadInt();
            }
            for (int i = 0; i < sub.arrRoleRank.Length; i++)
            {
                sub.arrRoleRank[i] = msg.ReadInt();
            }
            for (int i = 0; i < sub.arrRoleLife.Length; i++)
            {
                sub.arrRoleLife[i] = msg.ReadInt();
            }
            return sub;
        }

        /// <summary>
        /// Corps score entry: the camp is a byte, and the name comes last.
        /// </summary>
        private static stCorpsBattleScoreListSub readCorpsBattleScoreListSub(NetMsgBase msg)
        {
            stCorpsBattleScoreListSub sub = new stCorpsBattleScoreListSub();
            sub.n64CorpsID = msg.ReadInt64();
            sub.ucCamp = msg.ReadByte();
            sub.nBattleForce = msg.ReadInt();
            sub.nScore = msg.ReadInt();
            sub.nKillAmount = msg.ReadInt();
            sub.strCorpName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// Tower ID and flag bytes, the owner corps ID and name.
        /// </summary>
        private static stCorpsBattleTowerOwnerInfoSub readCorpsBattleTowerOwnerInfoSub(NetMsgBase msg)
        {
            stCorpsBattleTowerOwnerInfoSub sub = new stCorpsBattleTowerOwnerInfoSub();
            sub.ucTowerID = msg.ReadByte();
            sub.ucFlag = msg.ReadByte();
            sub.n64OwnerCorpsID = msg.ReadInt64();
            sub.strOwnerCorpsName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// Player score entry: ID, rank, score, kills, kill streak, then user and corps names.
        /// </summary>
        private static stCorpsBattlePlayerScoreListSub readCorpsBattlePlayerScoreListSub(NetMsgBase msg)
        {
            stCorpsBattlePlayerScoreListSub sub = new stCorpsBattlePlayerScoreListSub();
            sub.n64UserID = msg.ReadInt64();
            sub.nRank = msg.ReadInt();
            sub.nScore = msg.ReadInt();
            sub.nKillAmount = msg.ReadInt();
            sub.nContinueKillAmount = msg.ReadInt();
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.strCorpsName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// One relation entry, with the same field order as parseUserRelationInfo.
        /// </summary>
        private static stUserRelationInfo readUserRelationInfo(NetMsgBase msg)
        {
            stUserRelationInfo sub = new stUserRelationInfo();
            sub.ucOperate = msg.ReadByte();
            sub.ucRelationType = msg.ReadByte();
            sub.strTargetUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.targetUserID = msg.ReadInt64();
            sub.nTargetUserFace = msg.ReadInt();
            sub.nTargetUserLev = msg.ReadInt();
            sub.nTargetUserVip = msg.ReadInt();
            sub.ucOnline = msg.ReadByte();
            sub.ucState = msg.ReadByte();
            sub.ucStrengthFlag1 = msg.ReadByte();
            sub.ucStrengthFlag2 = msg.ReadByte();
            sub.nCreateSec = msg.ReadInt();
            sub.nForce = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// One rank entry. After the two names, the fixed rank_list_sub_arr array is filled through
        /// readRankListSub.
        /// </summary>
        private static stRankInfo readRankInfo(NetMsgBase msg)
        {
            stRankInfo sub = new stRankInfo();
            sub.nRank = msg.ReadInt();
            sub.nValue = msg.ReadInt();
            sub.nValue2 = msg.ReadInt();
            sub.userID = msg.ReadInt64();
            sub.nUserLookface = msg.ReadInt();
            sub.nUserLev = msg.ReadInt();
            sub.nCorpMemberAmount = msg.ReadInt();
            sub.nCorpMemberLimit = msg.ReadInt();
            sub.userName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.strCorpName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            for (int i = 0; i < sub.rank_list_sub_arr.Length; i++)
            {
                sub.rank_list_sub_arr[i] = readRankListSub(msg);
            }
            return sub;
        }

        /// <summary>
        /// One task: 64-bit ID, template, four data ints, a complete byte, time and user name.
        /// </summary>
        private static stTaskInfo readTaskInfo(NetMsgBase msg)
        {
            stTaskInfo sub = new stTaskInfo();
            sub.taskID = msg.ReadInt64();
            sub.nTaskTemplateID = msg.ReadInt();
            sub.nData1 = msg.ReadInt();
            sub.nData2 = msg.ReadInt();
            sub.nData3 = msg.ReadInt();
            sub.nData4 = msg.ReadInt();
            sub.ucComplete = msg.ReadByte();
            sub.nTime = msg.ReadInt();
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// One item of another player's general: stats, refine count, then five refine type / value
        /// pairs.
        /// </summary>
        private static stOthersGeneralsInfoSub readOthersGeneralsInfoSub(NetMsgBase msg)
        {
            stOthersGeneralsInfoSub sub = new stOthersGeneralsInfoSub();
            sub.n64ItemID = msg.ReadInt64();
            sub.nItemTypeID = msg.ReadInt();
            sub.n64SaverID = msg.ReadInt64();
            sub.nAmount = msg.ReadInt();
            sub.nPosition = msg.ReadInt();
            sub.nStrengthLev = msg.ReadInt();
            sub.nStar = msg.ReadInt();
            sub.nQuality = msg.ReadInt();
            sub.nBreakThoughLev = msg.ReadInt();
            sub.nRefineCnt = msg.ReadInt();
            sub.nRefineAttribType_1 = msg.ReadInt();
            sub.nRefineAttribValue_1 = msg.ReadInt();
            sub.nRefineAttribType_2 = msg.ReadInt();
            sub.nRefineAttribValue_2 = msg.ReadInt();
            sub.nRefineAttribType_3 = msg.ReadInt();
            sub.nRefineAttribValue_3 = msg.ReadInt();
            sub.nRefineAttribType_4 = msg.ReadInt();
            sub.nRefineAttribValue_4 = msg.ReadInt();
            sub.nRefineAttribType_5 = msg.ReadInt();
            sub.nRefineAttribValue_5 = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Shared by the rank entries, another player's general list and nothing else here: ID,
        /// type, face, level and rank.
        /// </summary>
        private static stRankListSub readRankListSub(NetMsgBase msg)
        {
            stRankListSub sub = new stRankListSub();
            sub.n64GeneralsID = msg.ReadInt64();
            sub.nGeneralsType = msg.ReadInt();
            sub.nFace = msg.ReadInt();
            sub.nLevel = msg.ReadInt();
            sub.nGeneralsRank = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Prize type, two amounts and two general IDs, all ints.
        /// </summary>
        private static stAwardCommonPrizeSub readAwardCommonPrizeSub(NetMsgBase msg)
        {
            stAwardCommonPrizeSub sub = new stAwardCommonPrizeSub();
            sub.nPrizeType = msg.ReadInt();
            sub.nAmount1 = msg.ReadInt();
            sub.nAmount2 = msg.ReadInt();
            sub.nGeneralsID1 = msg.ReadInt();
            sub.nGeneralsID2 = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Opponent entry. Face and level are single bytes, and the nested defence list follows the
        /// name with its own count byte.
        /// </summary>
        private static stPlayerInfoSub readPlayerInfoSub(NetMsgBase msg)
        {
            stPlayerInfoSub sub = new stPlayerInfoSub();
            sub.n64UserID = msg.ReadInt64();
            sub.nFace = msg.ReadByte();
            sub.nLev = msg.ReadByte();
            sub.nRank = msg.ReadInt();
            sub.nForce = msg.ReadInt();
            sub.szUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            byte ucDefendEstablishUnitListCount = msg.ReadByte();
            for (int i = 0; i < ucDefendEstablishUnitListCount; i++)
            {
                sub.defendEstablishUnitList.Add(readDefendEstablishUnit(msg));
            }
            return sub;
        }

        /// <summary>
        /// Arena record: two flag bytes sit between int fields, and the target name is last.
        /// </summary>
        private static stArenaRankRecSub readArenaRankRecSub(NetMsgBase msg)
        {
            stArenaRankRecSub sub = new stArenaRankRecSub();
            sub.nID = msg.ReadInt();
            sub.nTime = msg.ReadInt();
            sub.n64UserID = msg.ReadInt64();
            sub.nOldRank = msg.ReadInt();
            sub.ucArenaFlag = msg.ReadByte();
            sub.n64TargetID = msg.ReadInt64();
            sub.nTargetLookface = msg.ReadInt();
            sub.nTargetLev = msg.ReadInt();
            sub.ucWinFlag = msg.ReadByte();
            sub.nRank = msg.ReadInt();
            sub.szTargetName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// CD type, time and an operate flag byte.
        /// </summary>
        private static stUserCDTimeSub readUserCDTimeSub(NetMsgBase msg)
        {
            stUserCDTimeSub sub = new stUserCDTimeSub();
            sub.nType = msg.ReadInt();
            sub.nCDTime = msg.ReadInt();
            sub.ucOperateFlag = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// One map player. Position, direction and status come before the appearance ints, and the
        /// two names are last.
        /// </summary>
        private static stMapPlayerListSub readMapPlayerListSub(NetMsgBase msg)
        {
            stMapPlayerListSub sub = new stMapPlayerListSub();
            sub.nPlayerID = msg.ReadInt64();
            sub.nPosX = msg.ReadInt();
            sub.nPosY = msg.ReadInt();
            sub.nPosZ = msg.ReadInt();
            sub.usDirection = msg.ReadShort();
            sub.ucStatus = msg.ReadByte();
            sub.nGeneralsTypeID = msg.ReadInt();
            sub.nGeneralsSkinID = msg.ReadInt();
            sub.nVipLev = msg.ReadInt();
            sub.nUserLev = msg.ReadInt();
            sub.nTitle = msg.ReadInt();
            sub.nMountID = msg.ReadInt();
            sub.strPlayerName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.strCorpName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// Shop item ID and a state byte.
        /// </summary>
        private static stShopItemSub readShopItemSub(NetMsgBase msg)
        {
            stShopItemSub sub = new stShopItemSub();
            sub.nShopItemID = msg.ReadInt();
            sub.ucState = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// Item type and amount.
        /// </summary>
        private static stMinItemSub readMinItemSub(NetMsgBase msg)
        {
            stMinItemSub sub = new stMinItemSub();
            sub.nItemTypeID = msg.ReadInt();
            sub.nAmount = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Extra byte, prize type and amount.
        /// </summary>
        private static stAwardPrizeSub readAwardPrizeSub(NetMsgBase msg)
        {
            stAwardPrizeSub sub = new stAwardPrizeSub();
            sub.ucExtra = msg.ReadByte();
            sub.nPrizeType = msg.ReadInt();
            sub.nAmount = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Item ID, count and end time.
        /// </summary>
        private static stChargeShopSub readChargeShopSub(NetMsgBase msg)
        {
            stChargeShopSub sub = new stChargeShopSub();
            sub.nItemID = msg.ReadInt();
            sub.nCount = msg.ReadInt();
            sub.nEndTime = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Damage entry. The nested general ID list is read as ints and closes the entry.
        /// </summary>
        private static stBossDamageListSub readBossDamageListSub(NetMsgBase msg)
        {
            stBossDamageListSub sub = new stBossDamageListSub();
            sub.nRank = msg.ReadInt();
            sub.nTime = msg.ReadInt();
            sub.Damage = msg.ReadInt();
            sub.iBossLife = msg.ReadInt();
            sub.n64UserID = msg.ReadInt64();
            sub.szUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            byte ucNGeneralIDListCount = msg.ReadByte();
            for (int i = 0; i < ucNGeneralIDListCount; i++)
            {
                sub.nGeneralIDList.Add(msg.ReadInt());
            }
            return sub;
        }

        /// <summary>
        /// Activity entry: four ints, start and end time, and a click byte.
        /// </summary>
        private static stActiveInfo readActiveInfo(NetMsgBase msg)
        {
            stActiveInfo sub = new stActiveInfo();
            sub.nActiveID = msg.ReadInt();
            sub.nData = msg.ReadInt();
            sub.nAward = msg.ReadInt();
            sub.nAdditionData = msg.ReadInt();
            sub.nStartTime = msg.ReadInt();
            sub.nOverTime = msg.ReadInt();
            sub.ucClick = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// Corps entry. isApplyFlag counts any non-zero byte as true, so both 1 and 2 give true.
        /// </summary>
        private static stCorpInfoSub readCorpInfoSub(NetMsgBase msg)
        {
            stCorpInfoSub sub = new stCorpInfoSub();
            sub.nCorpID = msg.ReadInt64();
            sub.nMemberNum = msg.ReadInt();
            sub.nFace = msg.ReadInt();
            sub.nLevel = msg.ReadInt();
            sub.nJointType = msg.ReadInt();
            sub.nNeedForce = msg.ReadInt();
            sub.nNeedLev = msg.ReadInt();
            sub.nRank = msg.ReadInt();
            sub.strCorpsName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.strMasterName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.strNotice = msg.ReadMultiByte(256, NetDefine.PAGE_CODE);
            sub.isApplyFlag = msg.ReadByte() != 0;
            sub.nCorpsMapID = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Member entry: the name comes right after the ID, and the offline flag is a byte among
        /// ints.
        /// </summary>
        private static stCorpMemberDetail readCorpMemberDetail(NetMsgBase msg)
        {
            stCorpMemberDetail sub = new stCorpMemberDetail();
            sub.n64UserID = msg.ReadInt64();
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.nFace = msg.ReadInt();
            sub.nLevel = msg.ReadInt();
            sub.nPosition = msg.ReadInt();
            sub.nAllDonate = msg.ReadInt();
            sub.ucOffline = msg.ReadByte();
            sub.nLoginTime = msg.ReadInt();
            sub.nVip = msg.ReadInt();
            sub.nForce = msg.ReadInt();
            sub.nJoinDelate = msg.ReadInt();
            sub.nCycleDonate = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Applicant: ID, face, level, apply time, force, then the name.
        /// </summary>
        private static stCorpsApplyDetailSub readCorpsApplyDetailSub(NetMsgBase msg)
        {
            stCorpsApplyDetailSub sub = new stCorpsApplyDetailSub();
            sub.nUserID = msg.ReadInt64();
            sub.nFace = msg.ReadInt();
            sub.nLevel = msg.ReadInt();
            sub.nApplyTime = msg.ReadInt();
            sub.nForce = msg.ReadInt();
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// Log entry: type and position bytes, two names, count and time.
        /// </summary>
        private static stCorpsLogSub readCorpsLogSub(NetMsgBase msg)
        {
            stCorpsLogSub sub = new stCorpsLogSub();
            sub.ucType = msg.ReadByte();
            sub.ucCorpsPosition = msg.ReadByte();
            sub.strHappenName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.strExecuteName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.nCount = msg.ReadInt();
            sub.nLogTime = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Invite entry: user ID, face, level, time and team, then the name.
        /// </summary>
        private static stFromFriendInviteSub readFromFriendInviteSub(NetMsgBase msg)
        {
            stFromFriendInviteSub sub = new stFromFriendInviteSub();
            sub.n64UserID = msg.ReadInt64();
            sub.nUserFace = msg.ReadInt();
            sub.nUserLev = msg.ReadInt();
            sub.nTime = msg.ReadInt();
            sub.nTeamID = msg.ReadInt();
            sub.szUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// Teammate entry. The name sits after the general type, before four more ints.
        /// </summary>
        private static stTeamBossTeamateInfoSub readTeamBossTeamateInfoSub(NetMsgBase msg)
        {
            stTeamBossTeamateInfoSub sub = new stTeamBossTeamateInfoSub();
            sub.n64UserID = msg.ReadInt64();
            sub.nUserFace = msg.ReadInt();
            sub.nUserLev = msg.ReadInt();
            sub.nTimes = msg.ReadInt();
            sub.nGeneralsTypeID = msg.ReadInt();
            sub.szUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.nGeneralsLev = msg.ReadInt();
            sub.nGeneralsRank = msg.ReadInt();
            sub.nGeneralsStar = msg.ReadInt();
            sub.nBattleForce = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// User ID, role ID and force.
        /// </summary>
        private static stRoleForceSub readRoleForceSub(NetMsgBase msg)
        {
            stRoleForceSub sub = new stRoleForceSub();
            sub.nUserID = msg.ReadInt64();
            sub.nRoleID = msg.ReadInt64();
            sub.nForce = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Treasure type, then star and active bytes.
        /// </summary>
        private static stTreasureSub readTreasureSub(NetMsgBase msg)
        {
            stTreasureSub sub = new stTreasureSub();
            sub.treasureTypeID = msg.ReadInt();
            sub.ucStar = msg.ReadByte();
            sub.ucActive = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// General ID, life and max life.
        /// </summary>
        private static stManZuOptSub readManZuOptSub(NetMsgBase msg)
        {
            stManZuOptSub sub = new stManZuOptSub();
            sub.nGeneralsID = msg.ReadInt64();
            sub.nLife = msg.ReadInt();
            sub.nMaxLife = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Arena and kernel time.
        /// </summary>
        private static stQueryArenaKernelSub readQueryArenaKernelSub(NetMsgBase msg)
        {
            stQueryArenaKernelSub sub = new stQueryArenaKernelSub();
            sub.nArena = msg.ReadInt();
            sub.nKernelTime = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Occupier. After the name come four fixed int arrays in this order: types 1, ranks 1,
        /// types 2, ranks 2.
        /// </summary>
        private static stOccupyCityOptSub readOccupyCityOptSub(NetMsgBase msg)
        {
            stOccupyCityOptSub sub = new stOccupyCityOptSub();
            sub.n64OccupyID = msg.ReadInt64();
            sub.nForce = msg.ReadInt();
            sub.nFace = msg.ReadInt();
            sub.nLev = msg.ReadInt();
            sub.nCityGuardIndex = msg.ReadInt();
            sub.nWorldGeneralsTypeID = msg.ReadInt();
            sub.nWorldSkinID = msg.ReadInt();
            sub.nOccupyTime = msg.ReadInt();
            sub.strName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            for (int i = 0; i < sub.nGeneralsTypeID1.Length; i++)
            {
                sub.nGeneralsTypeID1[i] = msg.ReadInt();
            }
            for (int i = 0; i < sub.nGeneralsRank1.Length; i++)
            {
                sub.nGeneralsRank1[i] = msg.ReadInt();
            }
            for (int i = 0; i < sub.nGeneralsTypeID2.Length; i++)
            {
                sub.nGeneralsTypeID2[i] = msg.ReadInt();
            }
            for (int i = 0; i < sub.nGeneralsRank2.Length; i++)
            {
                sub.nGeneralsRank2[i] = msg.ReadInt();
            }
            return sub;
        }

        /// <summary>
        /// City, occupy time, position byte, then two fixed arrays of 64-bit general IDs.
        /// </summary>
        private static stOccupyCityGeneralsOptSub readOccupyCityGeneralsOptSub(NetMsgBase msg)
        {
            stOccupyCityGeneralsOptSub sub = new stOccupyCityGeneralsOptSub();
            sub.nCityID = msg.ReadInt();
            sub.nCityOccupyTime = msg.ReadInt();
            sub.ucPosIndex = msg.ReadByte();
            for (int i = 0; i < sub.n64GeneralsID1.Length; i++)
            {
                sub.n64GeneralsID1[i] = msg.ReadInt64();
            }
            for (int i = 0; i < sub.n64GeneralsID2.Length; i++)
            {
                sub.n64GeneralsID2[i] = msg.ReadInt64();
            }
            return sub;
        }

        /// <summary>
        /// City task: three ints, then the complete-times, draw-prize and state bytes.
        /// </summary>
        private static stCityTaskSub readCityTaskSub(NetMsgBase msg)
        {
            stCityTaskSub sub = new stCityTaskSub();
            sub.nCityLevel = msg.ReadInt();
            sub.nPublishID = msg.ReadInt();
            sub.nTaskTemplateID = msg.ReadInt();
            sub.ucCompleteTimes = msg.ReadByte();
            sub.ucDrawPrizeTime = msg.ReadByte();
            sub.ucTaskState = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// User ID and name.
        /// </summary>
        private static stCityTaskProcessSub readCityTaskProcessSub(NetMsgBase msg)
        {
            stCityTaskProcessSub sub = new stCityTaskProcessSub();
            sub.nUserID = msg.ReadInt64();
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// City entry. The level byte sits between force and face, and the two names come last.
        /// </summary>
        private static stCityInfoSub readCityInfoSub(NetMsgBase msg)
        {
            stCityInfoSub sub = new stCityInfoSub();
            sub.nCityID = msg.ReadInt();
            sub.n64PrefectID = msg.ReadInt64();
            sub.nPrefectEMoney = msg.ReadInt();
            sub.nOccupyTime = msg.ReadInt();
            sub.nForce = msg.ReadInt();
            sub.ucLev = msg.ReadByte();
            sub.nFace = msg.ReadInt();
            sub.nLifePercent = msg.ReadInt();
            sub.strPrefectName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.strCorpName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// General type, life and max life.
        /// </summary>
        private static stCityPrefectSub readCityPrefectSub(NetMsgBase msg)
        {
            stCityPrefectSub sub = new stCityPrefectSub();
            sub.nGeneralsTypeID = msg.ReadInt();
            sub.nLife = msg.ReadInt();
            sub.nMaxLife = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Rank, damage, user ID and name.
        /// </summary>
        private static stWorldBossDamageListSub readWorldBossDamageListSub(NetMsgBase msg)
        {
            stWorldBossDamageListSub sub = new stWorldBossDamageListSub();
            sub.iRank = msg.ReadInt();
            sub.iDamage = msg.ReadInt();
            sub.lUserID = msg.ReadInt64();
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// General ID and damage; the corps boss reader below has the same layout.
        /// </summary>
        private static stWorldBossOverInfoSub readWorldBossOverInfoSub(NetMsgBase msg)
        {
            stWorldBossOverInfoSub sub = new stWorldBossOverInfoSub();
            sub.lGeneralsID = msg.ReadInt64();
            sub.iDamage = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Same layout as readWorldBossOverInfoSub.
        /// </summary>
        private static stCorpBossOverInfoSub readCorpBossOverInfoSub(NetMsgBase msg)
        {
            stCorpBossOverInfoSub sub = new stCorpBossOverInfoSub();
            sub.lGeneralsID = msg.ReadInt64();
            sub.iDamage = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Type byte and data int.
        /// </summary>
        private static StRedDotInfoSub readRedDotInfoSub(NetMsgBase msg)
        {
            StRedDotInfoSub sub = new StRedDotInfoSub();
            sub.ucType = msg.ReadByte();
            sub.nData = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Type byte and a short times value.
        /// </summary>
        private static stFunUsersSub readFunUsersSub(NetMsgBase msg)
        {
            stFunUsersSub sub = new stFunUsersSub();
            sub.ucType = msg.ReadByte();
            sub.usTimes = msg.ReadShort();
            return sub;
        }

        /// <summary>
        /// Chapter ID, then star and award flag bytes.
        /// </summary>
        private static stQueryChapterInfoSub readQueryChapterInfoSub(NetMsgBase msg)
        {
            stQueryChapterInfoSub sub = new stQueryChapterInfoSub();
            sub.nChapterID = msg.ReadInt();
            sub.ucStar = msg.ReadByte();
            sub.ucAwardFlag = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// Award type ID, value and param, all ints.
        /// </summary>
        private static AwardInfo readAwardInfo(NetMsgBase msg)
        {
            AwardInfo sub = new AwardInfo();
            sub.awardTypeID = msg.ReadInt();
            sub.awardValue = msg.ReadInt();
            sub.awardParam = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Prize type byte, then city, office index, amount, draw time and occupy time.
        /// </summary>
        private static stWorldPrizeOptSub readWorldPrizeOptSub(NetMsgBase msg)
        {
            stWorldPrizeOptSub sub = new stWorldPrizeOptSub();
            sub.ucPrizeType = msg.ReadByte();
            sub.nCityID = msg.ReadInt();
            sub.nCityOfficalIndex = msg.ReadInt();
            sub.nAmount = msg.ReadInt();
            sub.nDrawTime = msg.ReadInt();
            sub.nOccupyTime = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Required type and current value.
        /// </summary>
        private static stPeerageSub readPeerageSub(NetMsgBase msg)
        {
            stPeerageSub sub = new stPeerageSub();
            sub.nReqType = msg.ReadInt();
            sub.nCurrentData = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// The name comes first here, before the ID, and nOnLine is a byte.
        /// </summary>
        private static stQueryRecommendUnitData readQueryRecommendUnitData(NetMsgBase msg)
        {
            stQueryRecommendUnitData sub = new stQueryRecommendUnitData();
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.nUserID = msg.ReadInt64();
            sub.nUserFace = msg.ReadInt();
            sub.nUserLev = msg.ReadInt();
            sub.nUserVip = msg.ReadInt();
            sub.nOnLine = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// Draw ID, amount, then the fragment byte last.
        /// </summary>
        private static stQueryLuckDrawLogSub readQueryLuckDrawLogSub(NetMsgBase msg)
        {
            stQueryLuckDrawLogSub sub = new stQueryLuckDrawLogSub();
            sub.nLuckDrawID = msg.ReadInt();
            sub.nNum = msg.ReadInt();
            sub.ucFragment = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// Shop item ID and times bought.
        /// </summary>
        private static stQueryUserBuyShopSub readQueryUserBuyShopSub(NetMsgBase msg)
        {
            stQueryUserBuyShopSub sub = new stQueryUserBuyShopSub();
            sub.nShopItemID = msg.ReadInt();
            sub.nTimes = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Row, position and a 64-bit general ID.
        /// </summary>
        private static stPhalanxSub readPhalanxSub(NetMsgBase msg)
        {
            stPhalanxSub sub = new stPhalanxSub();
            sub.nRow = msg.ReadInt();
            sub.nPos = msg.ReadInt();
            sub.n64GeneralsID = msg.ReadInt64();
            return sub;
        }

        /// <summary>
        /// Item type and amount.
        /// </summary>
        private static stItemComposeFailSub readItemComposeFailSub(NetMsgBase msg)
        {
            stItemComposeFailSub sub = new stItemComposeFailSub();
            sub.nItemTypeID = msg.ReadInt();
            sub.nAmount = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// History count is read before the pool, but history items after it. The pool always takes
        /// EMONEY_DRAW_ITEM_CNT ints, so with a count of 2, two history ints follow the full pool.
        /// </summary>
        private static stDrawTreasureInfo readDrawTreasureInfo(NetMsgBase msg)
        {
            stDrawTreasureInfo sub = new stDrawTreasureInfo();
            sub.ucAlreadyDrawTimes = msg.ReadByte();
            sub.ucHistoreyCnt = msg.ReadByte();
            for (int i = 0; i < stDrawTreasureInfo.EMONEY_DRAW_ITEM_CNT; i++)
            {
                sub.PoolItemsList.Add(msg.ReadInt());
            }
            for (int i = 0; i < sub.ucHistoreyCnt; i++)
            {
                sub.HistoryItemsList.Add(msg.ReadInt());
            }
            return sub;
        }

        /// <summary>
        /// General type, level, rank, life and max life.
        /// </summary>
        private static stQueryExpeditionOtherPlayerInfoSub readQueryExpeditionOtherPlayerInfoSub(NetMsgBase msg)
        {
            stQueryExpeditionOtherPlayerInfoSub sub = new stQueryExpeditionOtherPlayerInfoSub();
            sub.nGeneralsTypeID = msg.ReadInt();
            sub.nGeneralsLev = msg.ReadInt();
            sub.nGeneralsRank = msg.ReadInt();
            sub.nLife = msg.ReadInt();
            sub.nMaxLife = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Rank, damage and user ID, then two fixed int arrays (types, then rank IDs) whose lengths
        /// come from the sub class, then the name.
        /// </summary>
        private static stCityPlayerDamageListSub readCityPlayerDamageListSub(NetMsgBase msg)
        {
            stCityPlayerDamageListSub sub = new stCityPlayerDamageListSub();
            sub.nRank = msg.ReadInt();
            sub.nDamage = msg.ReadInt();
            sub.n64UserID = msg.ReadInt64();
            for (int i = 0; i < sub.nGeneralsTypeID.Length; i++)
            {
                sub.nGeneralsTypeID[i] = msg.ReadInt();
            }
            for (int i = 0; i < sub.nRankID.Length; i++)
            {
                sub.nRankID[i] = msg.ReadInt();
            }
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// Artifact ID, then its fixed attribute array.
        /// </summary>
        private static stArtifactSub readArtifactSub(NetMsgBase msg)
        {
            stArtifactSub sub = new stArtifactSub();
            sub.nID = msg.ReadInt();
            for (int i = 0; i < sub.arryAttrib.Length; i++)
            {
                sub.arryAttrib[i] = msg.ReadInt();
            }
            return sub;
        }

        /// <summary>
        /// Shop item ID and a short buy count.
        /// </summary>
        private static stSvrShopItem readSvrShopItem(NetMsgBase msg)
        {
            stSvrShopItem sub = new stSvrShopItem();
            sub.nShopItemId = msg.ReadInt();
            sub.usBuydCnt = msg.ReadShort();
            return sub;
        }

        /// <summary>
        /// User ID, VIP, general type and skin, then the name.
        /// </summary>
        private static stTopPlayerShowSub readTopPlayerShowSub(NetMsgBase msg)
        {
            stTopPlayerShowSub sub = new stTopPlayerShowSub();
            sub.nUserID = msg.ReadInt64();
            sub.nVip = msg.ReadInt();
            sub.nGeneralsTypeID = msg.ReadInt();
            sub.nGeneralSkinID = msg.ReadInt();
            sub.szUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// Achievement type byte and count.
        /// </summary>
        private static stUserAchievementSub readUserAchievementSub(NetMsgBase msg)
        {
            stUserAchievementSub sub = new stUserAchievementSub();
            sub.ucAchievementType = msg.ReadByte();
            sub.nCount = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Mount ID and state byte.
        /// </summary>
        private static stMountSub readMountSub(NetMsgBase msg)
        {
            stMountSub sub = new stMountSub();
            sub.nMountID = msg.ReadInt();
            sub.ucMountState = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// Level and VIP are bytes, then force and name.
        /// </summary>
        private static stMinPlayerListSub readMinPlayerListSub(NetMsgBase msg)
        {
            stMinPlayerListSub sub = new stMinPlayerListSub();
            sub.n64UserID = msg.ReadInt64();
            sub.ucLev = msg.ReadByte();
            sub.ucVipLev = msg.ReadByte();
            sub.nForce = msg.ReadInt();
            sub.strPlayerName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// Revenge entry: ID, face, force, fight time, type, amount and name.
        /// </summary>
        private static stMinRevengePlayerListSub readMinRevengePlayerListSub(NetMsgBase msg)
        {
            stMinRevengePlayerListSub sub = new stMinRevengePlayerListSub();
            sub.n64UserID = msg.ReadInt64();
            sub.nLookface = msg.ReadInt();
            sub.nForce = msg.ReadInt();
            sub.nFightTime = msg.ReadInt();
            sub.nTypeID = msg.ReadInt();
            sub.nAmount = msg.ReadInt();
            sub.strPlayerName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// Refine count and five type / value pairs.
        /// </summary>
        private static stItemRealResponseSub readItemRealResponseSub(NetMsgBase msg)
        {
            stItemRealResponseSub sub = new stItemRealResponseSub();
            sub.nRefineCnt = msg.ReadInt();
            sub.nType_1 = msg.ReadInt();
            sub.nValue_1 = msg.ReadInt();
            sub.nType_2 = msg.ReadInt();
            sub.nValue_2 = msg.ReadInt();
            sub.nType_3 = msg.ReadInt();
            sub.nValue_3 = msg.ReadInt();
            sub.nType_4 = msg.ReadInt();
            sub.nValue_4 = msg.ReadInt();
            sub.nType_5 = msg.ReadInt();
            sub.nValue_5 = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Same field order as readRankListSub: ID, type, face, level, rank.
        /// </summary>
        private static stWorldBossKillerInfoSub readWorldBossKillerInfoSub(NetMsgBase msg)
        {
            stWorldBossKillerInfoSub sub = new stWorldBossKillerInfoSub();
            sub.n64GeneralsID = msg.ReadInt64();
            sub.nGeneralsType = msg.ReadInt();
            sub.nFace = msg.ReadInt();
            sub.nLev = msg.ReadInt();
            sub.nGeneralsRank = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// General ID, life, max life and death time.
        /// </summary>
        private static stGeneralLeftLife readGeneralLeftLife(NetMsgBase msg)
        {
            stGeneralLeftLife sub = new stGeneralLeftLife();
            sub.n64GeneralsID = msg.ReadInt64();
            sub.nLife = msg.ReadInt();
            sub.nMaxLife = msg.ReadInt();
            sub.nDieTime = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Three ints and a status byte.
        /// </summary>
        private static stWorldMonsterListSub readWorldMonsterListSub(NetMsgBase msg)
        {
            stWorldMonsterListSub sub = new stWorldMonsterListSub();
            sub.nID = msg.ReadInt();
            sub.nBatchID = msg.ReadInt();
            sub.nNpcID = msg.ReadInt();
            sub.ucStatus = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// Name first, then amount.
        /// </summary>
        private static stLotteryRecoedSub readLotteryRecoedSub(NetMsgBase msg)
        {
            stLotteryRecoedSub sub = new stLotteryRecoedSub();
            sub.szUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.nEMoney = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Same layout as readWorldBossDamageListSub.
        /// </summary>
        private static stCorpBossDamageListSub readCorpBossDamageListSub(NetMsgBase msg)
        {
            stCorpBossDamageListSub sub = new stCorpBossDamageListSub();
            sub.iRank = msg.ReadInt();
            sub.iDamage = msg.ReadInt();
            sub.lUserID = msg.ReadInt64();
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// Function open ID and times.
        /// </summary>
        private static stUserGetBackAwardSub readUserGetBackAwardSub(NetMsgBase msg)
        {
            stUserGetBackAwardSub sub = new stUserGetBackAwardSub();
            sub.nFunOpenId = msg.ReadInt();
            sub.nTimes = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Type byte first, then the name and score.
        /// </summary>
        private static stQueryUserCorpsResourceSub readQueryUserCorpsResourceSub(NetMsgBase msg)
        {
            stQueryUserCorpsResourceSub sub = new stQueryUserCorpsResourceSub();
            sub.ucType = msg.ReadByte();
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.nScore = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Source name, type byte, target name, then score; unlike the user record, the type sits
        /// between the names.
        /// </summary>
        private static stQueryCorpsResourceSub readQueryCorpsResourceSub(NetMsgBase msg)
        {
            stQueryCorpsResourceSub sub = new stQueryCorpsResourceSub();
            sub.strSourceUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.ucType = msg.ReadByte();
            sub.strTargetUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.nScore = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Rank, user and corps names, then score.
        /// </summary>
        private static stQueryUserCorpsResourceRankSub readQueryUserCorpsResourceRankSub(NetMsgBase msg)
        {
            stQueryUserCorpsResourceRankSub sub = new stQueryUserCorpsResourceRankSub();
            sub.nRank = msg.ReadInt();
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.strCorpName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.nScore = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Rank, corps name and score.
        /// </summary>
        private static stQueryCorpsResourceRankSub readQueryCorpsResourceRankSub(NetMsgBase msg)
        {
            stQueryCorpsResourceRankSub sub = new stQueryCorpsResourceRankSub();
            sub.nRank = msg.ReadInt();
            sub.strCorpName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.nScore = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Target entry, ending with its own role list under a count byte.
        /// </summary>
        private static stQueryCorpsResourceCanFightSub readQueryCorpsResourceCanFightSub(NetMsgBase msg)
        {
            stQueryCorpsResourceCanFightSub sub = new stQueryCorpsResourceCanFightSub();
            sub.n64UserID = msg.ReadInt64();
            sub.strUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.nTitle = msg.ReadInt();
            sub.nScore = msg.ReadInt();
            sub.nRank = msg.ReadInt();
            sub.nForce = msg.ReadInt();
            byte ucRoleListCount = msg.ReadByte();
            for (int i = 0; i < ucRoleListCount; i++)
            {
                sub.roleList.Add(readQueryCorpsResourceCanFightSubRoleInfo(msg));
            }
            return sub;
        }

        /// <summary>
        /// Config type and five data ints.
        /// </summary>
        private static stServerConfig readServerConfig(NetMsgBase msg)
        {
            stServerConfig sub = new stServerConfig();
            sub.nType = msg.ReadInt();
            sub.nData1 = msg.ReadInt();
            sub.nData2 = msg.ReadInt();
            sub.nData3 = msg.ReadInt();
            sub.nData4 = msg.ReadInt();
            sub.nData5 = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Packet ID, deadline, amount and name, then four bytes: multiply, split, type and tag.
        /// </summary>
        private static stRedPacketInofSub readRedPacketInofSub(NetMsgBase msg)
        {
            stRedPacketInofSub sub = new stRedPacketInofSub();
            sub.n64ID = msg.ReadInt64();
            sub.nDeadTimestamp = msg.ReadInt();
            sub.nEMoney = msg.ReadInt();
            sub.strName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.ucMultiply = msg.ReadByte();
            sub.ucSplit = msg.ReadByte();
            sub.ucRedTypeID = msg.ReadByte();
            sub.ucTag = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// Name and amount.
        /// </summary>
        private static stRedPacketSplitSub readRedPacketSplitSub(NetMsgBase msg)
        {
            stRedPacketSplitSub sub = new stRedPacketSplitSub();
            sub.strName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.nEmoney = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Auction item. The item count and both limits are shorts, and the auctioned flag is a
        /// byte.
        /// </summary>
        private static stCorpAuctionItem readCorpAuctionItem(NetMsgBase msg)
        {
            stCorpAuctionItem sub = new stCorpAuctionItem();
            sub.n64ID = msg.ReadInt64();
            sub.nItemTypeID = msg.ReadInt();
            sub.usItemCnt = msg.ReadShort();
            sub.nDeadTimestamp = msg.ReadInt();
            sub.nCurPrice = msg.ReadInt();
            sub.nFinalPrice = msg.ReadInt();
            sub.ucAuctioned = msg.ReadByte();
            sub.usTotalLmt = msg.ReadShort();
            sub.usBuyLmt = msg.ReadShort();
            return sub;
        }

        /// <summary>
        /// Item type, short count, price and time.
        /// </summary>
        private static stCorpAuctionLogSub readCorpAuctionLogSub(NetMsgBase msg)
        {
            stCorpAuctionLogSub sub = new stCorpAuctionLogSub();
            sub.nItemTypeID = msg.ReadInt();
            sub.usItemCnt = msg.ReadShort();
            sub.nPrice = msg.ReadInt();
            sub.nTimestamp = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Name and amount.
        /// </summary>
        private static stCityPubRankSub readCityPubRankSub(NetMsgBase msg)
        {
            stCityPubRankSub sub = new stCityPubRankSub();
            sub.szUserName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            sub.nAmount = msg.ReadInt();
            return sub;
        }

        /// <summary>
        /// Force, attacker count and the wanted corps name.
        /// </summary>
        private static stCorpsCastleListSubWanted readCorpsCastleListSubWanted(NetMsgBase msg)
        {
            stCorpsCastleListSubWanted sub = new stCorpsCastleListSubWanted();
            sub.nBattleForce = msg.ReadInt();
            sub.nAttackerAmount = msg.ReadInt();
            sub.strWantedCorpName = msg.ReadMultiByte(16, NetDefine.PAGE_CODE);
            return sub;
        }

        /// <summary>
        /// General type, then level and star as bytes.
        /// </summary>
        private static stDefendEstablishUnit readDefendEstablishUnit(NetMsgBase msg)
        {
            stDefendEstablishUnit sub = new stDefendEstablishUnit();
            sub.nGeneralsTypeID = msg.ReadInt();
            sub.nGeneralsLev = msg.ReadByte();
            sub.ucStar = msg.ReadByte();
            return sub;
        }

        /// <summary>
        /// General type and rank, then level and star bytes.
        /// </summary>
        private static stQueryCorpsResourceCanFightSubRoleInfo readQueryCorpsResourceCanFightSubRoleInfo(NetMsgBase msg)
        {
            stQueryCorpsResourceCanFightSubRoleInfo sub = new stQueryCorpsResourceCanFightSubRoleInfo();
            sub.nGeneralsTypeID = msg.ReadInt();
            sub.nGeneralsRank = msg.ReadInt();
            sub.ucGeneralsLev = msg.ReadByte();
            sub.ucStarLev = msg.ReadByte();
            return sub;
        }

        #endregion
    }
}
