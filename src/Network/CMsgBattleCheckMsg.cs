/*
 * Builds the MSG_BATTLE_CHECK_MSG result report for a battle. Fixed fields for battle ID, time,
 * random data, winner and three step bytes come first, then a byte count and one ST_GENERALS_UNIT
 * record per list entry.
 */
using System;
using System.Collections.Generic;

namespace Network
{
    public class CMsgBattleCheckMsg : NetMsgBase
    {
        public CMsgBattleCheckMsg()
            : base()
        {
        }
        public CMsgBattleCheckMsg(NetPacket m)
            : base(m)
        {
        }
        public bool Create(int nBattleID, int nTime, int nRandomData, long nWinnerID,byte budokaiStep1,byte budokaiStep2,byte budokaiStep3,int nTotalAmout, List<ST_GENERALS_UNIT> lstRole)
        {
			if (Init((short)MSGID_TYPE.MSG_BATTLE_CHECK_MSG) == false) {
                return false;
            }
            WriteInt(nBattleID);
            WriteInt(nTime);
            WriteInt(nRandomData);
            WriteInt64(nWinnerID);
			WriteByte(budokaiStep1);
			WriteByte(budokaiStep2);
			WriteByte(budokaiStep3);
			// nTotalAmout is cast to short, so only its low 16 bits are written.
			WriteShort((short)nTotalAmout);
            // The list count goes out as one byte before the records, which follow in list order.
            WriteByte((byte)lstRole.Count);
            foreach (ST_GENERALS_UNIT gsu in lstRole)
            {
				WriteInt64(gsu.nOwnerID);
                WriteInt64(gsu.nGeneralsID);
                WriteInt(gsu.nDamage);
                WriteInt(gsu.nLife);
                WriteByte(gsu.nStep);
            }
            return true;
        }
        // END GC_BATTLE_CHECK END CMsgBattleCheckMsg
        public class ST_GENERALS_UNIT
        {
			/// <summary>
			/// Each record writes owner ID, general ID, damage, life and step, in that field order.
			/// </summary>
			public long nOwnerID;
            public long nGeneralsID;
            public int nDamage;
            public int nLife;
            public byte nStep;
        }
    }
}
