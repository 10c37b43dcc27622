/*
 * Builds an MSG_MAN_ZU_OPT request: the action byte, then nine ints with the duplicate id third
 * and the rest zero, then a byte count of roles.
 */
using System;
using System.Collections.Generic;
namespace Network
{
	public class CMsgManZuOpt : NetMsgBase
	{
		public CMsgManZuOpt ()
		{
		}
		public CMsgManZuOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nDuplicateID, List<long> roleList = null)
		{
			if (!Init ((short)MSGID_TYPE.MSG_MAN_ZU_OPT)) {
				return false;
			}
			WriteByte (ucType);
			WriteInt (0);
			WriteInt (0);
			WriteInt (nDuplicateID);
			WriteInt (0);
			WriteInt (0);
			WriteInt (0);
			WriteInt (0);
			WriteInt (0);
			WriteInt (0);
			if (roleList == null) {
				WriteByte (0);
			} else {
				WriteByte ((byte)roleList.Count);
				// Each role adds its id and two zero ints, so two roles add two longs and four
				// ints.
				for (int i = 0; i < roleList.Count; i++) {
					WriteInt64 (roleList [i]);
					WriteInt (0);
					WriteInt (0);
				}
			}
			return true;
		}
	}
}
