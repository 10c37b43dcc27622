/*
 * Builds an MSG_CORPS_BOSS_OPT request: the action byte, then three ints in argument order. Create
 * fails only if Init fails.
 */
namespace Network
{
	public class CMsgCorpBossOpt : NetMsgBase
	{
		public CMsgCorpBossOpt ()
		{
		}
		public CMsgCorpBossOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nData1, int nData2, int nData3)
		{
			if (!Init ((short)MSGID_TYPE.MSG_CORPS_BOSS_OPT)) {
				return false;
			}
			WriteByte (ucType);
			WriteInt (nData1);
			WriteInt (nData2);
			WriteInt (nData3);
			return true;
		}
	}
}
