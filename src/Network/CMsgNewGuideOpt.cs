/*
 * Builds MSG_NEW_GUIDE_OPT requests in two layouts, both starting with the action byte. The short
 * layout adds one int of data. The naming layout adds the data, the face, a zero int and the name
 * at width 16.
 */
namespace Network
{
	public class CMsgNewGuideOpt : NetMsgBase
	{
		public CMsgNewGuideOpt ()
		{
		}
		public CMsgNewGuideOpt (NetPacket m) : base (m)
		{
		}
		/// <summary>
		/// Actions as the reply echoes them (stNewGuideOpt.TYPE): query, name choice, guide duplicate over.
		/// </summary>
		public enum OP_TYPE
		{
			OP_TYPE_NEWGUIDE_QUERY_FLAG = 0,		// ACT_NEW_GUIDE_QUERY
			OP_TYPE_NEWGUIDE_CHOOSE_NAME = 1,		// ACT_NEW_GUIDE_GENERALS_RECRUIT_NAME
			OP_TYPE_NEWGUIDE_OVER_COPYSCENE = 6,	// ACT_NEW_GUIDE_OVER_DUPLICATE
		}
		public bool Create (byte ucActionType, int nActionData = 0)
		{
			if (!Init ((short)MSGID_TYPE.MSG_NEW_GUIDE_OPT)) {
				return false;
			}
			WriteByte (ucActionType);
			WriteInt (nActionData);
			return true;
		}
		/// <summary>
		/// Both overloads share one message id and differ only in the fields after the action byte.
		/// </summary>
		public bool Create (byte ucActionType, int nData, int nFace, string strName)
		{
			if (!Init ((short)MSGID_TYPE.MSG_NEW_GUIDE_OPT)) {
				return false;
			}
			WriteByte (ucActionType);
			WriteInt (nData);
			WriteInt (nFace);
			WriteInt (0);
			WriteMultiByte (strName, 16, NetDefine.PAGE_CODE);
			return true;
		}
	}
}
