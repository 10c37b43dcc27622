/*
 * Builds an MSG_ITEM_BATCH_OPT request: the action byte, a long of data, a byte count, then each
 * dictionary entry as a long key and an int value.
 */
using System;
using System.Collections.Generic;
namespace Network
{
	public class CMsgItemBatchOpt : NetMsgBase
	{
		public CMsgItemBatchOpt ()
		{
		}
		public CMsgItemBatchOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucAction, long nActData, Dictionary<long, int> itemIDList)
		{
			if (!Init ((short)MSGID_TYPE.MSG_ITEM_BATCH_OPT)) {
				return false;
			}
			WriteByte (ucAction);
			WriteInt64 (nActData);
			// itemIDList must not be null. Entries are written in the dictionary's enumeration
			// order.
			WriteByte ((byte)itemIDList.Count);
			foreach (KeyValuePair<long, int> current in itemIDList) {
				WriteInt64 (current.Key);
				WriteInt (current.Value);
			}
			return true;
		}
	}
}
