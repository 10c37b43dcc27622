/*
 * Builds an MSG_CORPS_OPT request. The numeric fields are written first, so the corps name and the
 * notice come at the end of the body, although the name is the second parameter.
 */
namespace Network
{
	public class CMsgCorpsOpt : NetMsgBase
	{
		public CMsgCorpsOpt ()
		{
		}
		public CMsgCorpsOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucOperate, string strCorpsName = "", long nData1 = 0, long nData2 = 0, int nData3 = 0, int nData4 = 0, string strNotice = "")
		{
			if (!Init ((short)MSGID_TYPE.MSG_CORPS_OPT)) {
				return false;
			}
			WriteByte (ucOperate);
			WriteInt64 (nData1);
			WriteInt64 (nData2);
			WriteInt (nData3);
			WriteInt (nData4);
			// The name is written with width 16 and the notice with width 256.
			WriteMultiByte (strCorpsName, 16, NetDefine.PAGE_CODE);
			WriteMultiByte (strNotice, 256, NetDefine.PAGE_CODE);
			return true;
		}
	}
}
