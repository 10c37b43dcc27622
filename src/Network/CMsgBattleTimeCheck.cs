/*
 * Builds a MSG_BATTLE_TIME_CHECK_MSG report: the battle ID, a one-byte entry count, then one timed
 * record per list entry in list order.
 */
using System;
using System.Collections.Generic;

namespace Network
{
	public class CMsgBattleTimeCheck : NetMsgBase
	{
		public CMsgBattleTimeCheck()
			: base()
		{
		}
		public CMsgBattleTimeCheck(NetPacket m)
			: base(m)
		{
		}
		public bool Create(int nBattleID, List<ST_GENERALS_UNIT> lstSkill)
		{
			if (Init((short)MSGID_TYPE.MSG_BATTLE_TIME_CHECK_MSG) == false) {
				return false;
			}
			WriteInt(nBattleID);
			WriteByte((byte)lstSkill.Count);
			foreach (ST_GENERALS_UNIT gsu in lstSkill) {
				WriteByte(gsu.ucType);
				WriteByte(gsu.ucCrit);
				WriteInt64(gsu.nGeneralsID);
				WriteInt64(gsu.nTargetGeneralsID);
				WriteInt(gsu.nWuSkillID);
				WriteInt(gsu.nTime);
				WriteInt(gsu.nDamage);
			}
			return true;
		}
		// END GC_BATTLE_CHECK_TIME END CMsgBattleTimeCheck
		public class ST_GENERALS_UNIT
		{
			/// <summary>
			/// This ST_GENERALS_UNIT is separate from the one in CMsgBattleCheckMsg. Each record
			/// writes type and crit bytes, two 64-bit general IDs, then skill ID, time and damage.
			/// </summary>
			public byte ucType;
			public byte ucCrit;
			public long nGeneralsID;
			public long nTargetGeneralsID;
			public int nWuSkillID;
			public int nTime;
			public int nDamage;
		}
	}
}
