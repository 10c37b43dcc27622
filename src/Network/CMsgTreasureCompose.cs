/*
 * Builds an MSG_TREASURE_TYPE_COMPOSE request: the quality int, a byte count, then each material
 * id as a long. lstMaterals must not be null.
 */
using System;
using System.Collections.Generic;
namespace Network
{
	public class CMsgTreasureCompose : NetMsgBase
	{
		public CMsgTreasureCompose ()
		{
		}
		public CMsgTreasureCompose (NetPacket m) : base (m)
		{
		}
		public bool Create (int nQuality, List<long> lstMaterals)
		{
			if (!Init ((short)MSGID_TYPE.MSG_TREASURE_TYPE_COMPOSE)) {
				return false;
			}
			WriteInt (nQuality);
			WriteByte ((byte)lstMaterals.Count);
			for (int i = 0; i < lstMaterals.Count; i++) {
				WriteInt64 (lstMaterals [i]);
			}
			return true;
		}
	}
}
