/*
 * Builds an MSG_TREASURE_CHALLENGE_OPT request: the action byte, the duplicate id and data ints,
 * then an optional tail.
 */
using System;
using System.Collections.Generic;
namespace Network
{
	public class CMsgTreasureChallengeOpt : NetMsgBase
	{
		public CMsgTreasureChallengeOpt ()
		{
		}
		public CMsgTreasureChallengeOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucActType, int nDuplicateID = 0, int nData1 = 0, List<long> idList = null)
		{
			if (!Init ((short)MSGID_TYPE.MSG_TREASURE_CHALLENGE_OPT)) {
				return false;
			}
			WriteByte (ucActType);
			WriteInt (nDuplicateID);
			WriteInt (nData1);
			// Only a non-empty id list adds the tail: five zero ints, then exactly three ids,
			// padded with 0 or cut after the third.
			if (idList != null && idList.Count > 0) {
				WriteInt (0);
				WriteInt (0);
				WriteInt (0);
				WriteInt (0);
				WriteInt (0);
				for (int i = 0; i < 3; i++) {
					if (i < idList.Count) {
						WriteInt64 (idList [i]);
					} else {
						WriteInt64 (0L);
					}
				}
			}
			return true;
		}
	}
}
