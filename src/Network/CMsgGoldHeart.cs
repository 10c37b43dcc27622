namespace Network
{
	/// <summary>
	/// Action of a given type with one int value.
	/// </summary>
	public class CMsgGoldHeart : NetMsgBase
	{
		public CMsgGoldHeart ()
		{
		}
		public CMsgGoldHeart (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nData)
		{
			if (!Init (1503)) {
				return false;
			}
			WriteByte (ucType);
			WriteInt (nData);
			return true;
		}
	}
}
