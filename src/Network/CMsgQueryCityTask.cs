/*
 * Builds an MSG_QUERY_CITY_TASK request with no fields written after Init.
 */
namespace Network
{
	public class CMsgQueryCityTask : NetMsgBase
	{
		public CMsgQueryCityTask ()
		{
		}
		public CMsgQueryCityTask (NetPacket m) : base (m)
		{
		}
		public bool Create ()
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_CITY_TASK)) {
				return false;
			}
			return true;
		}
	}
}
