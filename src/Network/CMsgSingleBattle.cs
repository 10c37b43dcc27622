/*
 * Builds a MSG_SINGLE_BATTLE_MSG message: three flag bytes, the battle ID and an ID, then the
 * battle text.
 */
namespace Network
{
	public class CMsgSingleBattle : NetMsgBase
	{
		public CMsgSingleBattle()
			: base()
		{
		}
		public CMsgSingleBattle(NetPacket m)
			: base(m)
		{
		}
		public bool Create(byte ucSetInfo, byte ucType, byte ucBtFlag, int nBattleID, int nID, string strBattleMsg)
		{
			if (Init((short)MSGID_TYPE.MSG_SINGLE_BATTLE_MSG) == false) {
				return false;
			}
			WriteByte(ucSetInfo);
			WriteByte(ucType);
			WriteByte(ucBtFlag);
			WriteInt(nBattleID);
			WriteInt(nID);
			// The text is written with WriteMidString and NetDefine.PAGE_CODE, not with
			// WriteString.
			WriteMidString(strBattleMsg, NetDefine.PAGE_CODE);
			return true;
		}
		// END GC_BATTLE_SINGLE END CMsgSingleBattle
	}
}
