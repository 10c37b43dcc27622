/*
 * Builds MSG_OCCUPY_CITY_GENERALS_OPT requests. One layout is the action byte alone. The other is
 * the action byte, a count byte and one record per list entry.
 */
using System;
using System.Collections.Generic;
namespace Network
{
	public class CMsgOccupyCityGeneralsOpt : NetMsgBase
	{
		public CMsgOccupyCityGeneralsOpt ()
		{
		}
		public CMsgOccupyCityGeneralsOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, List<stOccupyCityGeneralsOptSub> subList)
		{
			if (!Init ((short)MSGID_TYPE.MSG_OCCUPY_CITY_GENERALS_OPT)) {
				return false;
			}
			WriteByte (ucType);
			if (subList == null) {
				WriteByte (0);
			} else {
				// Convert.ToByte throws an OverflowException when the list holds more than 255
				// entries.
				WriteByte (Convert.ToByte (subList.Count));
			}
			for (int i = 0; subList != null && i < subList.Count; i++) {
				// A null entry is skipped. Any other entry writes the first three ids from each
				// generals array, so both arrays need at least three elements, then the city id, a
				// zero int and the position byte.
				if (subList [i] != null) {
					stOccupyCityGeneralsOptSub stOccupyCityGeneralsOptSub = subList [i];
					for (int j = 0; j < 3; j++) {
						WriteInt64 (stOccupyCityGeneralsOptSub.n64GeneralsID1 [j]);
					}
					for (int k = 0; k < 3; k++) {
						WriteInt64 (stOccupyCityGeneralsOptSub.n64GeneralsID2 [k]);
					}
					WriteInt (stOccupyCityGeneralsOptSub.nCityID);
					WriteInt (0);
					WriteByte (stOccupyCityGeneralsOptSub.ucPosIndex);
				}
			}
			return true;
		}
		public bool Create (byte ucType)
		{
			if (!Init ((short)MSGID_TYPE.MSG_OCCUPY_CITY_GENERALS_OPT)) {
				return false;
			}
			WriteByte (ucType);
			return true;
		}
	}
}
