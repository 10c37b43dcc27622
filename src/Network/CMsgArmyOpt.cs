/*
 * Holds four army-related request builders, each calling Init with its own message type and
 * returning false if it fails. They are a prize claim with a check byte and award type, two
 * body-less queries for army and army science info, and an army operation with an action byte and
 * army type ID.
 */
namespace Network
{
	public class CMsgAwardCommonPrize : NetMsgBase
	{
		public CMsgAwardCommonPrize()
			: base()
		{
		}
		public CMsgAwardCommonPrize(NetPacket m)
			: base(m)
		{
		}
		public bool Create( byte ucWallowCheck, int nAwardType )
		{
			if (Init((short)MSGID_TYPE.MSG_AWARD_COMMON_PRIZE) == false) {
				return false;
			}
			WriteByte(ucWallowCheck);
			WriteInt(nAwardType);
			return true;
		}
		// END GC_AWARD_COMMON_PRIZE END CMsgAwardCommonPrize
	}
	
	public class CMsgQueryArmyInfo : NetMsgBase
	{
		public CMsgQueryArmyInfo()
			: base()
		{
		}
		public CMsgQueryArmyInfo(NetPacket m)
			: base(m)
		{
		}
		/// <summary>
		/// The message has no body fields, so success depends only on Init; the army science query
		/// works the same way.
		/// </summary>
		public bool Create()
		{
			if (Init((short)MSGID_TYPE.MSG_QUERY_ARMY_INFO) == false) {
				return false;
			}
			return true;
		}
		// END GC_QUERY_ARMY_INFO END CMsgQueryArmyInfo
	}
	
	public class CMsgArmyOpt : NetMsgBase
	{
		public CMsgArmyOpt()
			: base()
		{
		}
		public CMsgArmyOpt(NetPacket m)
			: base(m)
		{
		}
		public bool Create( byte ucActType, int nArmyTypeID )
		{
			if (Init((short)MSGID_TYPE.MSG_ARMY_OPT) == false) {
				return false;
			}
			WriteByte(ucActType);
			WriteInt(nArmyTypeID);
			return true;
		}
		// END GC_ARMY_OPT END CMsgArmyOpt
	}
	
	public class CMsgQueryArmyScienceInfo : NetMsgBase
	{
		public CMsgQueryArmyScienceInfo()
			: base()
		{
		}
		public CMsgQueryArmyScienceInfo(NetPacket m)
			: base(m)
		{
		}
		public bool Create()
		{
			if (Init((short)MSGID_TYPE.MSG_QUERY_ARMY_SCIENCE_INFO) == false) {
				return false;
			}
			return true;
		}
		// END GC_QUERY_ARMY_SCIENCE_INFO END CMsgQueryArmyScienceInfo
	}
}
