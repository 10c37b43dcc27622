/// <summary>
/// Red packet requests of CCorpsData (MSG_RED_BAG): the server's actions, Network.stRedPacket.TYPE
/// (0 mine, 1 the corps', 2 pay, 3 split, 4 query a split), in the same order.
/// </summary>
public enum RED_PACKET_TYPE
{
	RED_PACKET_TYPE_QUERY_MY = 0,
	RED_PACKET_TYPE_QUERY_CROPS = 1,
	RED_PACKET_TYPE_SELF_SEND = 2,
	RED_PACKET_TYPE_RECEIVE = 3,
	RED_PACKET_TYPE_SPLIT_QUERY = 4,
}
