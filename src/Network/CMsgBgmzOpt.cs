/*
 * Builds an MSG_BGMZ_OPT request: the action byte, the duplicate id, three zero ints, then a byte
 * count followed by each role id as a long.
 */
using System;
using System.Collections.Generic;
namespace Network
{
	public class CMsgBgmzOpt : NetMsgBase
	{
		public CMsgBgmzOpt ()
		{
		}
		public CMsgBgmzOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nDuplicateID = 0, List<long> roleIDList = null)
		{
			if (!Init ((short)MSGID_TYPE.MSG_BGMZ_OPT)) {
				return false;
			}
			WriteByte (ucType);
			WriteInt (nDuplicateID);
			for (int i = 0; i < 3; i++) {
				WriteInt (0);
			}
			// A null list sends count 0 and no ids. The count is a single byte, so keep lists at
			// 255 entries or fewer.
			if (roleIDList != null) {
				WriteByte ((byte)roleIDList.Count);
				for (int j = 0; j < roleIDList.Count; j++) {
					WriteInt64 (roleIDList [j]);
				}
			} else {
				WriteByte (0);
			}
			return true;
		}
	}
}
