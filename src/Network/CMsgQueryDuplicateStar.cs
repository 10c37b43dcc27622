/*
 * Builds a MSG_QUERY_DUPLICATE_STAR request from a list of stDuplicateStarSub entries.
 */
using System;
using System.Collections.Generic;

namespace Network
{
    public class CMsgQueryDuplicateStar : NetMsgBase
    {
        public CMsgQueryDuplicateStar()
            : base()
        {
        }
        public CMsgQueryDuplicateStar(NetPacket m)
            : base(m)
        {
        }
        public bool Create(List<stDuplicateStarSub> lstUnit)
        {
            if (Init((short)MSGID_TYPE.MSG_QUERY_DUPLICATE_STAR) == false)
            {
                return false;
            }
            // A one-byte count comes first, then each entry's nDuplicateID as an int and
            // ucDuplicateStar as a byte; three entries send a count of 3 and three pairs.
            WriteByte((byte)lstUnit.Count);
            foreach (stDuplicateStarSub ui in lstUnit)
            {
                WriteInt(ui.nDuplicateID);
                WriteByte(ui.ucDuplicateStar);
            }
            return true;
        }
        // END GC_QUERY_DUPLICATE_STAR END CMsgQueryDuplicateStar
    }
}
