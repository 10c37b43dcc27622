/*
 * Builds a MSG_BOSS_OPT request: an action byte, three ints, then a fixed block of three 64-bit
 * role IDs.
 */
using System;
using System.Collections.Generic;

namespace Network
{
    public class CMsgBossOpt : NetMsgBase
    {
        public CMsgBossOpt()
            : base()
        {
        }
        public CMsgBossOpt(NetPacket m)
            : base(m)
        {
        }
        public bool Create(byte ucActType, int nData1, int nData2, int nData3,List<long> nowSaveRoleBossRoleList)
        {
            if (Init((short)MSGID_TYPE.MSG_BOSS_OPT) == false)
            {
                return false;
            }
            WriteByte(ucActType);
            WriteInt(nData1);
            WriteInt(nData2);
			WriteInt(nData3);
			// Always writes three IDs and fills missing slots with 0. A one-ID list sends that ID,
			// 0, 0, and entries after the third are not sent.
			for (int i = 0; i < 3; ++i) {
				if (i < nowSaveRoleBossRoleList.Count) {
					WriteInt64(nowSaveRoleBossRoleList[i]);
				} else {
					WriteInt64(0);
				}
			}
            return true;
        }
        // END GC_OPT_BOSS END CMsgBossOpt
    }
}
