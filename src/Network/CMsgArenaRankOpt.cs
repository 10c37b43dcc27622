/*
 * Builds a MSG_ARENA_RANK_OPT request: an action byte, a 64-bit account ID, rank and data ints,
 * then optional general IDs.
 */
namespace Network
{
	public class CMsgArenaRankOpt : NetMsgBase
	{
		public CMsgArenaRankOpt()
			: base()
		{
		}
		public CMsgArenaRankOpt(NetPacket m)
			: base(m)
		{
		}
		public bool Create(byte ucActType, long accountID, int nRank = 0, int nData = 0, long[] n64GeneralsIDs = null)
		{
			if (Init((short)MSGID_TYPE.MSG_ARENA_RANK_OPT) == false) {
				return false;
			}
			WriteByte(ucActType);
			WriteInt64(accountID);
			WriteInt(nRank);
			WriteInt(nData);
			// A null array writes no IDs. Otherwise at most the first three are written, with no
			// zero fill: five IDs send three, and two IDs send two.
			if (n64GeneralsIDs != null) {
			for (int i = 0; i < 3 && i < n64GeneralsIDs.Length; ++i) {
				WriteInt64(n64GeneralsIDs[i]);
			}
			} 
			return true;
		}
		// END GC_ARENARANKOPT END CMsgArenaRankOpt
	}
}
