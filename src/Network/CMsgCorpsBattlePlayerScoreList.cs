namespace Network
{
	/// <summary>
	/// Player score list query with an empty body.
	/// </summary>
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
			if (!Init (1068)) {
				return false;
			}
			return true;
		}
	}
}
