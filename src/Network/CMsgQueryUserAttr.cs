/*
 * Builds a request under MSG_PLAYER_ATTRIB_CHANGE whose single field after Init is the type byte.
 */
namespace Network
{
	public class CMsgQueryUserAttr : NetMsgBase
	{
		public CMsgQueryUserAttr ()
		{
		}
		public CMsgQueryUserAttr (NetPacket m) : base (m)
		{
		}
		public bool Create (byte ucType)
		{
			if (!Init ((short)MSGID_TYPE.MSG_PLAYER_ATTRIB_CHANGE)) {
				return false;
			}
			WriteByte (ucType);
			return true;
		}
	}
}
