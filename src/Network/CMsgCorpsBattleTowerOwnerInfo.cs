namespace Network
{
	/// <summary>
	/// Asks who owns the towers of one castle.
	/// </summary>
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
			if (!Init (1067)) {
				return false;
			}
			WriteInt (nCastleID);
			return true;
		}
	}
}
