/*
 * Builds an MSG_QUERY_WORLD_BOSS_LAST_KILLER_INFO request with no fields after Init; Create
 * returns false only when Init fails.
 */
namespace Network
{
	public class CMsgQueryWorldBossLastKillerInfo : NetMsgBase
	{
		public CMsgQueryWorldBossLastKillerInfo ()
		{
		}
		public CMsgQueryWorldBossLastKillerInfo (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_WORLD_BOSS_LAST_KILLER_INFO)) {
				return false;
			}
			return true;
		}
	}
}
