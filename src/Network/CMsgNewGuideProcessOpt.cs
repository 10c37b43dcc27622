namespace Network
{
	/// <summary>
	/// Stores tutorial progress as text.
	/// </summary>
	public class CMsgNewGuideProcessOpt : NetMsgBase
	{
		public CMsgNewGuideProcessOpt ()
		{
		}
		public CMsgNewGuideProcessOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (string strNewGuideProcess)
		{
			if (!Init (1032)) {
				return false;
			}
			// Fixed 256-byte field, so longer progress text does not fit whole.
			WriteMultiByte (strNewGuideProcess, 256, NetDefine.PAGE_CODE);
			return true;
		}
	}
}
