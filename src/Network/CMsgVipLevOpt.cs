/*
 * Builds a request with the literal type 1421. vip_lev is widened to 64 bits, then a zero 64-bit
 * value follows.
 */
namespace Network
{
	public class CMsgVipLevOpt : NetMsgBase
	{
		public CMsgVipLevOpt()
			: base()
		{
		}
		public CMsgVipLevOpt(NetPacket m)
			: base(m)
		{
		}
		public bool Create(byte opt_type, int vip_lev)
		{
			if (Init(1421) == false) {
				return false;
			}
			WriteByte(opt_type);
			WriteInt64(vip_lev);
			WriteInt64(0);
			return true;
		}
		// END GC_VIPINFO END CMsgVipLevOpt
	}
}
