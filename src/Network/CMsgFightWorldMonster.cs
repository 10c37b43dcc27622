/*
 * Builds an MSG_FIGHT_WORLD_MONSTER request whose only field after Init is the monster id int.
 */
namespace Network
{
	public class CMsgFightWorldMonster : NetMsgBase
	{
		public CMsgFightWorldMonster ()
		{
		}
		public CMsgFightWorldMonster (NetPacket m) : base (m)
		{
		}
		public bool Create (int nMonsterID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_FIGHT_WORLD_MONSTER)) {
				return false;
			}
			WriteInt (nMonsterID);
			return true;
		}
	}
}
