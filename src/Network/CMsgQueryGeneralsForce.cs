/*
 * Builds an MSG_QUERY_GENERALS_FORCE request: the duplicate type int, the flag byte and a byte
 * count, then one record per role.
 */
using System;
using System.Collections.Generic;
namespace Network
{
	public class CMsgQueryGeneralsForce : NetMsgBase
	{
		public CMsgQueryGeneralsForce ()
		{
		}
		public CMsgQueryGeneralsForce (NetPacket m) : base (m)
		{
		}
		public bool Create (long nUserID, List<long> roleIDList, int nDuplicateTypeID, int nFlag = 0)
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_GENERALS_FORCE)) {
				return false;
			}
			WriteInt (nDuplicateTypeID);
			WriteByte ((byte)nFlag);
			WriteByte ((byte)roleIDList.Count);
			// Every record repeats nUserID before the role id and a zero int. roleIDList must not
			// be null.
			for (int i = 0; i < roleIDList.Count; i++) {
				WriteInt64 (nUserID);
				WriteInt64 (roleIDList [i]);
				WriteInt (0);
			}
			return true;
		}
	}
}
