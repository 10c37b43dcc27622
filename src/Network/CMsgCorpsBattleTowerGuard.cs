/*
 * Builds an MSG_CORPS_BATTLE_TOWER_GUARD request: the action byte, a zero byte and the tower id
 * byte, then the castle id as an int.
 */
namespace Network
{
	public class CMsgCorpsBattleTowerGuard : NetMsgBase
	{
		public CMsgCorpsBattleTowerGuard ()
		{
		}
		public CMsgCorpsBattleTowerGuard (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, byte ucTowerID, int nCastleID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_CORPS_BATTLE_TOWER_GUARD)) {
				return false;
			}
			WriteByte (ucType);
			WriteByte (0);
			WriteByte (ucTowerID);
			WriteInt (nCastleID);
			return true;
		}
	}
}
