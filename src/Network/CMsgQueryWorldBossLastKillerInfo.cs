namespace Network
{
	/// <summary>
	/// Asks for the last killer of the world boss. The body is empty.
	/// </summary>
	public class CMsgQueryWorldBossLastKillerInfo : NetMsgBase
	{
		public CMsgQueryWorldBossLastKillerInfo ()
		{
		}
		public CMsgQueryWorldBossLastKillerInfo (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init (1053)) {
				return false;
			}
			return true;
		}
	}
}
