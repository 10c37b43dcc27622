namespace Network
{
	/// <summary>
	/// Trade info query with an empty body.
	/// </summary>
	public class CMsgQueryUserTradeInfo : NetMsgBase
	{
		public CMsgQueryUserTradeInfo ()
		{
		}
		public CMsgQueryUserTradeInfo (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init (1446)) {
				return false;
			}
			return true;
		}
	}
}
