namespace Network
{
	/// <summary>
	/// Tutorial step report, in a short form and a long form under the same id.
	/// </summary>
	public class CMsgNewGuideOpt : NetMsgBase
	{
		public CMsgNewGuideOpt ()
		{
		}
		public CMsgNewGuideOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucActionType, int nActionData)
		{
			if (!Init (1031)) {
				return false;
			}
			WriteByte (ucActionType);
			WriteInt (nActionData);
			return true;
		}
		/// <summary>
		/// The long form adds a face value, a zero int, and a 16-byte name field.
		/// </summary>
		public bool Create (byte ucActionType, int nData, int nFace, string strName)
		{
			if (!Init (1031)) {
				return false;
			}
			WriteByte (ucActionType);
			WriteInt (nData);
			WriteInt (nFace);
			// This zero keeps the name at its fixed offset.
			WriteInt (0);
			WriteMultiByte (strName, 16, NetDefine.PAGE_CODE);
			return true;
		}
	}
}
