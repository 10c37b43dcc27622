namespace Network
{
	/// <summary>
	/// Mystery shop action by type.
	/// </summary>
	public class CMsgMysteryShopOpt : NetMsgBase
	{
		public CMsgMysteryShopOpt ()
		{
		}
		public CMsgMysteryShopOpt (NetPacket m)
		{
		}
		public bool Create (byte ucType)
		{
			if (!Init (1465)) {
				return false;
			}
			WriteByte (ucType);
			return true;
		}
	}
}
