/*
 * Builds a MSG_QUERY_TREASURE_CHART_INFO request with no body; Create returns true once Init
 * succeeds and false otherwise.
 */
namespace Network
{
    public class CMsgQueryTreasureChartInfo : NetMsgBase
    {
        public CMsgQueryTreasureChartInfo()
            : base()
        {
        }
        public CMsgQueryTreasureChartInfo(NetPacket m)
            : base(m)
        {
        }
        public bool Create()
        {
            if (Init((short)MSGID_TYPE.MSG_QUERY_TREASURE_CHART_INFO) == false)
            {
                return false;
            }
            return true;
        }
        // END GC_QUERY_TREASURE_CHART_INFO END CMsgQueryTreasureChartInfo
    }
}
