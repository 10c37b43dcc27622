/*
 * Builds a MSG_EMONEY_DRAW request with a draw type byte and one int of data that defaults to 0.
 */
namespace Network {
	public class CMsgDrawTreasureOpt : NetMsgBase {
		public CMsgDrawTreasureOpt ()
			: base()
		{
		}
		public CMsgDrawTreasureOpt (NetPacket m)
			: base(m)
		{
		}
		public bool Create (byte nDrawType, int nData = 0)
		{
			if (Init((short)MSGID_TYPE.MSG_EMONEY_DRAW) == false) {
				return false;
			}
			WriteByte(nDrawType);
			WriteInt(nData);
			return true;
		}
		// END GC_DRAW_TREASURE_OPT END CMsgDrawTreasureOpt
	}
}
