/*
 * Builds a MSG_TASK_OPT request: an operation byte, a 64-bit action value, three ints (the last
 * two default to 0), and a closing constant zero int.
 */
namespace Network
{
	public class CMsgTaskOpt : NetMsgBase
	{
		public CMsgTaskOpt()
			: base()
		{
		}

		public CMsgTaskOpt( NetPacket np )
			: base( np )
		{
		}

		public bool Create(byte opt_type, long act_data, int extra_data, int nPublicModel = 0, int exData3 = 0)
		{
			if (Init((short)MSGID_TYPE.MSG_TASK_OPT) == false)
				return false;
			this.WriteByte(opt_type);
			this.WriteInt64(act_data);
			this.WriteInt(extra_data);
			this.WriteInt(nPublicModel);
			this.WriteInt(exData3);
			this.WriteInt(0);
			return true;
		}
		// END GC_TASK_OPT END CMsgTaskOpt
	}
}
