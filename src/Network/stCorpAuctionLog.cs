/*
 * Holds a batch of corps auction log entries and a byte end marker, which TYPE defines as 0 or 1.
 * The list starts empty.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;


namespace Network
{
    public class stCorpAuctionLog
    {
        public enum TYPE
        {
            NOT_END                                     = 0,
            END                                         = 1,
        };

        public byte ucEnd;
        public List<stCorpAuctionLogSub> lstAuctionLog = new List<stCorpAuctionLogSub>();
    }
}
