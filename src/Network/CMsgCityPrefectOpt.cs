/*
 * Builds an MSG_CITY_PREFECT_OPT request of an action byte and two ints; nData2 is sent as 0 when
 * it is omitted.
 */
namespace Network
{
	public class CMsgCityPrefectOpt : NetMsgBase
	{
		public CMsgCityPrefectOpt ()
		{
		}
		public CMsgCityPrefectOpt (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType, int nData1, int nData2 = 0)
		{
			if (!Init ((short)MSGID_TYPE.MSG_CITY_PREFECT_OPT)) {
				return false;
			}
			WriteByte (ucType);
			WriteInt (nData1);
			WriteInt (nData2);
			return true;
		}
	}
}
