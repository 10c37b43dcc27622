/*
 * Builds an MSG_WORLD_PRIZE_OPT request whose layout depends on ucType.
 */
namespace Network
{
	public class CMsgWorldPrizeOpt : NetMsgBase
	{
		public CMsgWorldPrizeOpt ()
		{
		}
		public CMsgWorldPrizeOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nType, int nCityID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_WORLD_PRIZE_OPT)) {
				return false;
			}
			// Type 2 puts a zero int after the action byte and four zero ints after the city id.
			// Any other type sends the action, 1, the type byte and the city id.
			if (ucType == 2) {
				WriteByte (ucType);
				WriteInt (0);
				WriteByte (1);
				WriteByte ((byte)nType);
				WriteInt (nCityID);
				WriteInt (0);
				WriteInt (0);
				WriteInt (0);
				WriteInt (0);
			} else {
				WriteByte (ucType);
				WriteByte (1);
				WriteByte ((byte)nType);
				WriteInt (nCityID);
			}
			return true;
		}
	}
}
