namespace Network
{
	/// <summary>
	/// Asks for user attributes of a given type.
	/// </summary>
	public class CMsgQueryUserAttr : NetMsgBase
	{
		public CMsgQueryUserAttr ()
		{
		}
		public CMsgQueryUserAttr (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType)
		{
			if (!Init (1014)) {
				return false;
			}
			WriteByte (ucType);
			return true;
		}
	}
}
