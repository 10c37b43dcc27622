/*
 * Builds an MSG_CORPS_BATTLE_GENERALS_OPT request: the tower id goes as a byte right after the
 * action byte. Then come the guard and castle ints and exactly three role ids as longs.
 */
namespace Network
{
	public class CMsgCorpsBattleGeneralsOpt : NetMsgBase
	{
		public CMsgCorpsBattleGeneralsOpt ()
		{
		}
		public CMsgCorpsBattleGeneralsOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, byte nTowerID, int nGuardID, int nCastleID, long nRoleID1, long nRoleID2, long nRoleID3)
		{
			if (!Init ((short)MSGID_TYPE.MSG_CORPS_BATTLE_GENERALS_OPT)) {
				return false;
			}
			WriteByte (ucType);
			WriteByte (nTowerID);
			WriteInt (nGuardID);
			WriteInt (nCastleID);
			WriteInt64 (nRoleID1);
			WriteInt64 (nRoleID2);
			WriteInt64 (nRoleID3);
			return true;
		}
	}
}
