/*
 * Builds an MSG_CORPS_BATTLE_PLAYER_SCORE_LIST request with no fields after Init; Create returns
 * false when Init fails.
 */
namespace Network
{
	public class CMsgCorpsBattlePlayerScoreList : NetMsgBase
	{
		public CMsgCorpsBattlePlayerScoreList ()
		{
		}
		public CMsgCorpsBattlePlayerScoreList (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_CORPS_BATTLE_PLAYER_SCORE_LIST)) {
				return false;
			}
			return true;
		}
	}
}
