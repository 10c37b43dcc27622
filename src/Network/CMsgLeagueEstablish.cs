/*
 * Builds a MSG_LEAGUE_ESTABLISH request from a list of 64-bit IDs.
 */
using System.Collections.Generic;

namespace Network
{
	public class CMsgLeagueEstablish : NetMsgBase
	{
		public CMsgLeagueEstablish()
			: base()
		{
		}
		public CMsgLeagueEstablish(NetPacket m)
			: base(m)
		{
		}
		public bool Create(List<long> lstID)
		{
			if (Init((short)MSGID_TYPE.MSG_LEAGUE_ESTABLISH) == false) {
				return false;
			}
			// No count is written: every ID in the list follows directly, so an empty list sends a
			// message with no body.
			for (int i = 0; i < lstID.Count; ++ i) {
				WriteInt64(lstID[i]);
			}
			return true;
		}
		// END GC_QUERY_LEAGUE_ESTABLISH END CMsgLeagueEstablish
	}
}
