namespace Network
{
	/// <summary>
	/// Item refine action on one item.
	/// </summary>
	public class CMsgItemWashOpt : NetMsgBase
	{
		public CMsgItemWashOpt ()
		{
		}
		public CMsgItemWashOpt (NetPacket m)
		{
		}
		public bool Create (byte ucActType, long nItemID)
		{
			if (!Init (1468)) {
				return false;
			}
			WriteByte (ucActType);
			WriteInt64 (nItemID);
			return true;
		}
	}
}
