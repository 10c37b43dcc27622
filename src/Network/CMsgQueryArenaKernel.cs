namespace Network
{
	/// <summary>
	/// Arena data query with an empty body.
	/// </summary>
	public class CMsgQueryArenaKernel : NetMsgBase
	{
		public CMsgQueryArenaKernel ()
		{
		}
		public CMsgQueryArenaKernel (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init (1442)) {
				return false;
			}
			return true;
		}
	}
}
