/*
 * Builds a MSG_DUPLICATE_OPT request: an action byte, the duplicate ID, three data ints (the last
 * two default to 0), then exactly three 64-bit general IDs.
 */
using System;
using System.Collections.Generic;

namespace Network
{
    public class CMsgDuplicateOpt : NetMsgBase
    {
        public CMsgDuplicateOpt()
            : base()
        {
        }
        public CMsgDuplicateOpt(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucAction, int nDuplicateID, int nData1, int nData2 = 0, int nData3 = 0, List<long> n64GeneralsID = null)
        {
            if (Init((short)MSGID_TYPE.MSG_DUPLICATE_OPT) == false)
            {
                return false;
            }
            WriteByte(ucAction);
            WriteInt(nDuplicateID);
            WriteInt(nData1);
            WriteInt(nData2);
            WriteInt(nData3);
            // The ID block is always three wide. A null list sends 0, 0, 0; a two-item list sends
            // both IDs then 0; items past the third are dropped.
            for (int i = 0; i < 3; ++i)
            {
                if (n64GeneralsID != null && i < n64GeneralsID.Count)
                {
                    WriteInt64(n64GeneralsID[i]);
                }
                else
                {
                    WriteInt64(0);
                }
            }
            return true;
        }
        // END GC_DUPLICATE_OPT END CMsgDuplicateOpt
    }
}
