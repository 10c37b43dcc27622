namespace Network
{
	/// <summary>
	/// Activity time query with an empty body.
	/// </summary>
	public class CMsgActivityTimeOpt : NetMsgBase
	{
		public CMsgActivityTimeOpt ()
		{
		}
		public CMsgActivityTimeOpt (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init (1469)) {
				return false;
			}
			return true;
		}
	}
}
