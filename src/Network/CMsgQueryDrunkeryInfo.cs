namespace Network
{
	/// <summary>
	/// Tavern info query with an empty body.
	/// </summary>
	public class CMsgQueryDrunkeryInfo : NetMsgBase
	{
		public CMsgQueryDrunkeryInfo ()
		{
		}
		public CMsgQueryDrunkeryInfo (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init (1448)) {
				return false;
			}
			return true;
		}
	}
}
