namespace Network
{
	/// <summary>
	/// Missed-reward query with an empty body.
	/// </summary>
	public class CMsgQueryUserGetBackAward : NetMsgBase
	{
		public CMsgQueryUserGetBackAward ()
		{
		}
		public CMsgQueryUserGetBackAward (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init (1479)) {
				return false;
			}
			return true;
		}
	}
}
