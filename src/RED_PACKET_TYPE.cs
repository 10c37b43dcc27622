/// <summary>
/// RED_PACKET_TYPE, as its callers use it (CCorpsData). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum RED_PACKET_TYPE
{
	RED_PACKET_TYPE_QUERY_MY = 0,
	RED_PACKET_TYPE_QUERY_CROPS = 1,
	RED_PACKET_TYPE_SELF_SEND = 2,
	RED_PACKET_TYPE_RECEIVE = 3,
	RED_PACKET_TYPE_SPLIT_QUERY = 4,
}
