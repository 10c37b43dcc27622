namespace Network
{
	/// <summary>
	/// Tavern rank query with an empty body.
	/// </summary>
	public class CMsgQueryDrunkeryRank : NetMsgBase
	{
		public CMsgQueryDrunkeryRank ()
		{
		}
		public CMsgQueryDrunkeryRank (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init (1490)) {
				return false;
			}
			return true;
		}
	}
}
