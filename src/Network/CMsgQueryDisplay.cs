/*
 * Builds a MSG_QUERY_DISPLAY request for an account.
 */
namespace Network
{
	public class CMsgQueryDisplay : NetMsgBase
	{
		public CMsgQueryDisplay()
			: base()
		{
		}
		
		public CMsgQueryDisplay( NetPacket np )
			: base( np )
		{
		}
		
		public bool Create(byte opt_type, long accountID, long nData, int nDuplicateType)
		{
			if (Init((short)MSGID_TYPE.MSG_QUERY_DISPLAY) == false) {
				return false;
			}
			WriteByte(opt_type);
			// nDuplicateType is written second, ahead of accountID and nData, even though it is
			// the last parameter.
			WriteInt(nDuplicateType);
			WriteInt64(accountID);
            WriteInt64(nData);
			return true;
		}
		// END GC_QUERY_TEAMGLORY_DISPLAY END CMsgQueryDisplay
	}
}
