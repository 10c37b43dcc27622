/*
 * Builds an MSG_OCCUPY_CITY_OPT request of fixed length: the action byte, a constant 1 byte, the
 * city and battle-position ints, then two groups of exactly three role ids.
 */
using System;
using System.Collections.Generic;
namespace Network
{
	public class CMsgOccupyCityOpt : NetMsgBase
	{
		public CMsgOccupyCityOpt ()
		{
		}
		public CMsgOccupyCityOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nCityID, int nBattlePos = 0, List<long> roleIDList1 = null, List<long> roleIDList2 = null)
		{
			if (!Init ((short)MSGID_TYPE.MSG_OCCUPY_CITY_OPT)) {
				return false;
			}
			WriteByte (ucType);
			WriteByte (1);
			WriteInt (nCityID);
			WriteInt (nBattlePos);
			for (int i = 0; i < 3; i++) {
				// Missing ids or a null list are padded with 0, so a one-id list sends that id and
				// two zeros; ids past the third are dropped.
				if (roleIDList1 != null && i < roleIDList1.Count) {
					WriteInt64 (roleIDList1 [i]);
				} else {
					WriteInt64 (0L);
				}
			}
			for (int j = 0; j < 3; j++) {
				if (roleIDList2 != null && j < roleIDList2.Count) {
					WriteInt64 (roleIDList2 [j]);
				} else {
					WriteInt64 (0L);
				}
			}
			return true;
		}
	}
}
