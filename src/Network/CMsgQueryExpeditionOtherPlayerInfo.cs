/*
 * Builds an MSG_QUERY_EXPEDITION_OTHER_PLAYER_INFO request whose only field after Init is the
 * duplicate id, written as an int.
 */
namespace Network
{
	public class CMsgQueryExpeditionOtherPlayerInfo : NetMsgBase
	{
		public CMsgQueryExpeditionOtherPlayerInfo ()
		{
		}
		public CMsgQueryExpeditionOtherPlayerInfo (NetPacket m) : base (m)
		{
		}
		public bool Create (int nDuplicateID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_EXPEDITION_OTHER_PLAYER_INFO)) {
				return false;
			}
			WriteInt (nDuplicateID);
			return true;
		}
	}
}
