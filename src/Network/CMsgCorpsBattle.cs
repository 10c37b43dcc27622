/*
 * Builds an MSG_CORPS_BATTLE request: the action byte, the castle, tower and flag ints, then
 * optional role ids.
 */
using System;
using System.Collections.Generic;
namespace Network
{
	public class CMsgCorpsBattle : NetMsgBase
	{
		public CMsgCorpsBattle ()
		{
		}
		public CMsgCorpsBattle (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nCastleID, int nTowerID, int nFlag = 0, List<long> roleList = null)
		{
			if (!Init ((short)MSGID_TYPE.MSG_CORPS_BATTLE)) {
				return false;
			}
			WriteByte (ucType);
			WriteInt (nCastleID);
			WriteInt (nTowerID);
			WriteInt (nFlag);
			// At most the first three role ids are written, with no count and no padding, so the
			// body length follows the list size: two ids add two longs.
			if (roleList != null) {
				for (int i = 0; i < 3; i++) {
					if (i < roleList.Count) {
						WriteInt64 (roleList [i]);
					}
				}
			}
			return true;
		}
	}
}
