/*
 * Builds a MSG_USER_CD_TIME_OPT request from a list of CD type IDs.
 */
using System.Collections.Generic;

namespace Network
{
	public class CMsgUserCDTimeOpt : NetMsgBase
	{
		public CMsgUserCDTimeOpt()
			: base()
		{
		}
		public CMsgUserCDTimeOpt(NetPacket m)
			: base(m)
		{
		}
		public bool Create(byte ucOperate, List<int> cd_type_list)
		{
			if (Init((short)MSGID_TYPE.MSG_USER_CD_TIME_OPT) == false) {
				return false;
			}
			WriteByte(ucOperate);
			// The count goes out as one byte, and each type is followed by a zero int and a zero
			// byte; two types send 2 and then two three-field entries.
			byte n = (byte)cd_type_list.Count;
			WriteByte(n);
			for (byte i = 0; i < n; ++ i) {
				WriteInt(cd_type_list[i]);
				WriteInt(0);
				WriteByte(0);
			}
			return true;
		}
		// END GC_USER_CD_TIME_OPT END CMsgUserCDTimeOpt
	}
}
