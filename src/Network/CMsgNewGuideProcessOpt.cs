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
			if (!Init ((short)MSGID_TYPE.MSG_NEW_GUIDE_PROCESS_OPT)) {
				return false;
			}
			// Fixed 256-byte field, so longer progress text does not fit whole.
			WriteMultiByte (strNewGuideProcess, 256, NetDefine.PAGE_CODE);
			return true;
		}
	}
}
