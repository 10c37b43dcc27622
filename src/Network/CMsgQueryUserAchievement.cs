namespace Network
{
	/// <summary>
	/// Achievement query with an empty body.
	/// </summary>
	public class CMsgQueryUserAchievement : NetMsgBase
	{
		public CMsgQueryUserAchievement ()
		{
		}
		public CMsgQueryUserAchievement (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init (1454)) {
				return false;
			}
			return true;
		}
	}
}
