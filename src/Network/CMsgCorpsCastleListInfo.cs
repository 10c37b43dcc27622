/*
 * Builds an MSG_CORPS_CASTLES_LIST request: the action byte, a zero byte and the occupy flag byte
 * (0 by default), then the castle id int.
 */
namespace Network
{
	public class CMsgCorpsCastleListInfo : NetMsgBase
	{
		public CMsgCorpsCastleListInfo ()
		{
		}
		public CMsgCorpsCastleListInfo (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nCastleID, byte ucOccupyFlag = 0)
		{
			if (!Init ((short)MSGID_TYPE.MSG_CORPS_CASTLES_LIST)) {
				return false;
			}
			WriteByte (ucType);
			WriteByte (0);
			WriteByte (ucOccupyFlag);
			WriteInt (nCastleID);
			return true;
		}
	}
}
