/*
 * Builds an MSG_WORLD_BOSS_OPT request: the action byte, then three ints in argument order.
 */
namespace Network
{
	public class CMsgWorldBossOpt : NetMsgBase
	{
		public CMsgWorldBossOpt ()
		{
		}
		public CMsgWorldBossOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nData1, int nData2, int nData3)
		{
			if (!Init ((short)MSGID_TYPE.MSG_WORLD_BOSS_OPT)) {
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
