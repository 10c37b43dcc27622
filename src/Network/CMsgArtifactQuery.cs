/*
 * Builds a body-less MSG_QUERY_ARTIFACT request; Create succeeds exactly when Init with that
 * message type succeeds.
 */
namespace Network
{
	public class CMsgArtifactQuery : NetMsgBase
	{
		public CMsgArtifactQuery()
			: base()
		{
		}
		public CMsgArtifactQuery(NetPacket np)
			: base(np)
		{
		}
		public bool Create()
		{
			if (Init((short)MSGID_TYPE.MSG_QUERY_ARTIFACT) == false) {
				return false;
			}
			return true;
		}
		// END GC_ARTIFACT_QUERY END CMsgArtifactQuery
	}
}
