/*
 * Builds client requests for corps resources: one operation message with a payload and several
 * query messages without one. Each Create calls Init with its MSGID_TYPE value and returns false
 * if that fails; otherwise it writes any fields and returns true. The query classes differ only in
 * the id they pass to Init, so their bodies are empty and the id alone selects what is asked for.
 */
namespace Network
{
    /// <summary>
    /// 0x05C9  军团资源转换操作
    /// 请求:
    /// byte      操作
    /// int64     输入数量
    /// 返回:
    /// CMsgCorpsResourceInput  消息
    /// </summary>
    public class CMsgCorpsResourceOpt : NetMsgBase
    {
        public CMsgCorpsResourceOpt()
        {
        }
        public CMsgCorpsResourceOpt(NetPacket m)
            : base(m)
        {
        }

        /// <summary>
        /// Writes the operation byte followed by an int64. When nUserID is omitted the int64 is 0,
        /// so Create(1) sends the byte 1 and a zero int64.
        /// </summary>
        public bool Create(byte ucType, long nUserID = 0)
        {
            if (!Init((short)MSGID_TYPE.MSG_CORPS_RESOURCE_OPT))
            {
                return false;
            }

            WriteByte(ucType);
            WriteInt64(nUserID);

            return true;
        }
    }

    /// <summary>
    /// 0x05CA 请求角色军团个人杀敌奖励
    /// 返回:CMsgCorpsResourceFirstTimeRet
    /// </summary>
    public class CMsgQueryUserCorpsResource : NetMsgBase
    {
        public CMsgQueryUserCorpsResource()
        {
        }
        public CMsgQueryUserCorpsResource(NetPacket m)
            : base(m)
        {
        }

        /// <summary>
        /// Empty body; only the id passed to Init differs from the other queries.
        /// </summary>
        public bool Create()
        {
            if (!Init((short)MSGID_TYPE.MSG_QUERY_USER_CORPS_RESOURCE))
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 0x05CB 请求军团军团杀敌奖励
    /// 返回:CMsgCorpsResourceFirstTimeRet
    /// </summary>
    public class CMsgQueryCorpsResource : NetMsgBase
    {
        public CMsgQueryCorpsResource()
        {
        }
        public CMsgQueryCorpsResource(NetPacket m)
            : base(m)
        {
        }

        /// <summary>
        /// Same empty-body pattern with its own query id.
        /// </summary>
        public bool Create()
        {
            if (!Init((short)MSGID_TYPE.MSG_QUERY_CORPS_RESOURCE))
            {
                return false;
            }

            return true;
        }
    }
    /// <summary>
    /// 0x05CC 请求角色军团个人杀敌排名
    /// 返回:CMsgCorpsResourceRankRet
    /// </summary>
    public class CMsgQueryUserCorpsResourceRank : NetMsgBase
    {
        public CMsgQueryUserCorpsResourceRank()
        {
        }
        public CMsgQueryUserCorpsResourceRank(NetPacket m)
            : base(m)
        {
        }

        /// <summary>
        /// Empty body; the id passed to Init selects the request.
        /// </summary>
        public bool Create()
        {
            if (!Init((short)MSGID_TYPE.MSG_QUERY_USER_CORPS_RESOURCE_RANK))
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 0x05CD 请求军团军团杀敌排名
    /// 返回:CMsgCorpsResourceRankRet
    /// </summary>
    public class CMsgQueryCorpsResourceRank : NetMsgBase
    {
        public CMsgQueryCorpsResourceRank()
        {
        }
        public CMsgQueryCorpsResourceRank(NetPacket m)
            : base(m)
        {
        }

        /// <summary>
        /// Empty body; the id passed to Init selects the request.
        /// </summary>
        public bool Create()
        {
            if (!Init((short)MSGID_TYPE.MSG_QUERY_CORPS_RESOURCE_RANK))
            {
                return false;
            }

            return true;
        }
    }

    // 物资需要交给军团战查询剩余数量保证剩余数量不够消耗
    public class CMsgQueryCorpsResourceCanFight : NetMsgBase
    {
        public CMsgQueryCorpsResourceCanFight()
        {
        }
        public CMsgQueryCorpsResourceCanFight(NetPacket m)
            : base(m)
        {
        }
        /// <summary>
        /// Empty body; like the other queries, only the Init id differs.
        /// </summary>
        public bool Create()
        {
            if (!Init((short)MSGID_TYPE.MSG_QUERY_CORPS_RESOURCE_CAN_FIGHT))
            {
                return false;
            }
            return true;
        }        
    }
}
