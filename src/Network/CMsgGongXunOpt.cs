/*
 * Declares a message type that has only a parameterless constructor and no Create method.
 */
namespace Network
{
	public class CMsgGongXunOpt : NetMsgBase
	{
		public CMsgGongXunOpt ()
		{
		}
	}
}
