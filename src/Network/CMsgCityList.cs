/*
 * Builds MSG_CITY_LIST requests in two layouts. One is an all-zero three-byte body. The other is a
 * city body whose third byte says whether one city record follows.
 */
namespace Network
{
	public class CMsgCityList : NetMsgBase
	{
		public CMsgCityList ()
		{
		}
		public CMsgCityList (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_CITY_LIST)) {
				return false;
			}
			WriteByte (0);
            WriteByte (0);
            WriteByte(0);
			return true;
		}
		public bool Create (int nCityID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_CITY_LIST)) {
				return false;
			}
			WriteByte (2);
            WriteByte(0);
			// A city id of 0 or below sends record count 0. Otherwise one record follows: the id,
			// zeroed numeric fields and two empty strings written with width 16.
			if (nCityID <= 0) {
				WriteByte (0);
			} else {
				WriteByte (1);
				WriteInt (nCityID);
				WriteInt64 (0L);
				WriteInt (0);
				WriteInt (0);
				WriteInt (0);
				WriteByte (0);
				WriteInt (0);
				WriteInt (0);
				WriteMultiByte (string.Empty, 16, NetDefine.PAGE_CODE);
				WriteMultiByte (string.Empty, 16, NetDefine.PAGE_CODE);
			}
			return true;
		}
	}
}
