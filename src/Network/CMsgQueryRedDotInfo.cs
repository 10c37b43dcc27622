/*
 * Builds an MSG_QUERY_RED_DOT_INFO request: a byte count, then each listed byte followed by a zero
 * int.
 */
using System.Collections.Generic;
namespace Network
{
	public class CMsgQueryRedDotInfo : NetMsgBase
	{
		public CMsgQueryRedDotInfo ()
		{
		}
		public CMsgQueryRedDotInfo (NetPacket m) : base (m)
		{
		}
		public bool Create (List<byte> list)
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_RED_DOT_INFO)) {
				return false;
			}
			// The count is cut to a byte first, and the loop writes only that many entries, so a
			// 300-entry list sends 44.
			byte ucCount = (byte)list.Count;
			WriteByte (ucCount);
			for (byte i = 0; i < ucCount; i += 1) {
				WriteByte (list [(int)i]);
				WriteInt (0);
			}
			return true;
		}
	}
}
