/*
 * Builds an MSG_QUERY_CITY_TASK_PROCESS request that carries only the publish id as an int.
 */
namespace Network
{
	public class CMsgQueryCityTaskProcess : NetMsgBase
	{
		public CMsgQueryCityTaskProcess ()
		{
		}
		public CMsgQueryCityTaskProcess (NetPacket m) : base (m)
		{
		}
		public bool Create (int nPublishID)
		{
			if (!Init ((short)MSGID_TYPE.MSG_QUERY_CITY_TASK_PROCESS)) {
				return false;
			}
			WriteInt (nPublishID);
			return true;
		}
	}
}
