/*
 * Builds an MSG_CORPS_BATTLE_TOWER_OWNER_INFO request that carries only the castle id as an int
 * after Init.
 */
namespace Network
{
	public class CMsgCorpsBattleTowerOwnerInfo : NetMsgBase
	{
		public CMsgCorpsBattleTowerOwnerInfo ()
		{
		}
		public CMsgCorpsBattleTowerOwnerInfo (NetPacket m) : base (m)
		{
		}
		public bool Create (int nCastleID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_CORPS_BATTLE_TOWER_OWNER_INFO)) {
				return false;
			}
			WriteInt (nCastleID);
			return true;
		}
	}
}
