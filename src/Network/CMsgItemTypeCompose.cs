/*
 * Builds a MSG_ITEM_TYPE_COMPOSE request: action byte, target item type, bless byte, book and two
 * fail-back item types, then a counted list of 64-bit item IDs.
 */
using System;
using System.Collections.Generic;

namespace Network {
	public class CMsgItemTypeCompose : NetMsgBase
	{
		public CMsgItemTypeCompose ()
			: base()
		{
		}
		public CMsgItemTypeCompose (NetPacket m)
			: base(m)
		{
		}
		public bool Create (byte byActType, int iTargetItemTypeID, byte ucBless, int bookItemTypeID, int failBackItemTypeID1, int failBackItemTypeID2, List<long> listItem)
		{
			if (Init((short)MSGID_TYPE.MSG_ITEM_TYPE_COMPOSE) == false) {
				return false;
			}
			WriteByte(byActType);
			WriteInt(iTargetItemTypeID);
			WriteByte(ucBless);
			WriteInt(bookItemTypeID);
			WriteInt(failBackItemTypeID1);
			WriteInt(failBackItemTypeID2);
			// Null and empty lists both send a zero count and no IDs. Otherwise the count byte
			// precedes every ID, in list order.
			if (listItem == null || listItem.Count == 0) {
				WriteByte(0);
			} else {
				WriteByte((byte)listItem.Count);
				for (int i = 0; i < listItem.Count; ++ i) {
					WriteInt64(listItem[i]);
				}
			}
			return true;
		}
		// END GC_ITEMTYACT END CMsgItemTypeCompose
	}
}
