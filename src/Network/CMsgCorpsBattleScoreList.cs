/*
 * Builds an MSG_CORPS_BATTLE_SCORE_LIST request whose only field after Init is the castle id,
 * written as an int.
 */
namespace Network
{
	public class CMsgCorpsBattleScoreList : NetMsgBase
	{
		public CMsgCorpsBattleScoreList ()
		{
		}
		public CMsgCorpsBattleScoreList (NetPacket m) : base (m)
		{
		}
		public bool Create (int nCastleID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_CORPS_BATTLE_SCORE_LIST)) {
				return false;
			}
			WriteInt (nCastleID);
			return true;
		}
	}
}
