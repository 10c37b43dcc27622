/*
 * Builds a MSG_ARTIFACT_OPT request with an action byte and three ints; nData2 and nData3 default
 * to 0, so every message carries the same four fields.
 */
namespace Network
{
	public class CMsgArtifactOpt : NetMsgBase
	{
		public CMsgArtifactOpt()
			: base()
		{
		}
		public CMsgArtifactOpt(NetPacket np)
			: base(np)
		{
		}
		public bool Create (byte ucAction, int nData1, int nData2 = 0, int nData3 = 0)
		{
			if (Init((short)MSGID_TYPE.MSG_ARTIFACT_OPT) == false) {
				return false;
			}
			WriteByte(ucAction);
			WriteInt(nData1);
			WriteInt(nData2);
			WriteInt(nData3);
			return true;
		}
		// END GC_ARTIFACT_OPT END CMsgArtifactOpt
	}
}
