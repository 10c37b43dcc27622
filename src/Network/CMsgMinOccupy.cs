/*
 * Holds three request builders, each with its own message type. One is an occupy operation
 * carrying an action byte, a 64-bit value and two constant zero ints. The other two are body-less
 * queries for the player list and the revenge player list.
 */
namespace Network
{
	public class CMsgMinOccupy : NetMsgBase
	{
		public CMsgMinOccupy()
			: base()
		{
		}
		public CMsgMinOccupy(NetPacket m)
			: base(m)
		{
		}
		public bool Create(byte ucActType, long n64Data)
		{
			if (Init((short)MSGID_TYPE.MSG_MIN_OCCUPY) == false) {
				return false;
			}
			WriteByte(ucActType);
			WriteInt64(n64Data);
			WriteInt(0);
			WriteInt(0);
			return true;
		}
		// END GC_MINOCCUPY END CMsgMinOccupy
	}
	
	public class CMsgQueryMinPlayerList : NetMsgBase
	{
		public CMsgQueryMinPlayerList()
			: base()
		{
		}

		public CMsgQueryMinPlayerList( NetPacket np )
			: base( np )
		{
		}

		public bool Create()
		{
			// As in the revenge list query, the message body is empty, so Create returns Init's
			// result.
			if( Init( (short)MSGID_TYPE.MSG_MIN_PLAYER_LIST ) == false )
				return false;

			return true;
		}
		// END GC_QUERY_PLAYERLIST_MIN END CMsgQueryMinPlayerList
	}
	
	public class CMsgQueryMinRevengePlayerList : NetMsgBase
	{
		public CMsgQueryMinRevengePlayerList()
			: base()
		{
		}
		
		public CMsgQueryMinRevengePlayerList( NetPacket np )
			: base( np )
		{


		}
		
		public bool Create()
		{
			if( Init( (short)MSGID_TYPE.MSG_MIN_REVENGE_PLAYER_LIST ) == false )
				return false;
			
			return true;
		}
		// END GC_QUERY_REVENGE_MIN END CMsgQueryMinRevengePlayerList
	}
}
