namespace Network
{
	/// <summary>
	/// Formation query with an empty body.
	/// </summary>
	public class CMsgQueryUserPhalanx : NetMsgBase
	{
		public CMsgQueryUserPhalanx ()
		{
		}
		public CMsgQueryUserPhalanx (NetPacket m)
		{
		}
		public bool Create ()
		{
			if (!Init (1464)) {
				return false;
			}
			return true;
		}
	}
}
