/*
 * Builds client request messages for the activity lottery, red bags, corps auctions and title
 * rights, each as a NetMsgBase subclass. Every Create overload first calls Init with its
 * MSGID_TYPE value and returns false if that fails. Otherwise it appends its fields with the base
 * class writers and returns true. Overloads of one message write the same field sequence and put
 * zeros in the slots they take no argument for, so each message id keeps one body layout. The
 * NetPacket constructors pass an existing packet to the base class.
 */
#pragma warning disable 1591
namespace Network
{
    /// <summary>
    /// 0x05f0 活动抽奖操作[Client->GameServer]
    /// byte     ucAct;		    // 0 十万抽红包;1 领取红包
    /// int      nParam;
    /// return CMsgActivityLotteryRet            
    /// </summary>
    public class CMsgActivityLotteryOpt : NetMsgBase
    {
        public CMsgActivityLotteryOpt()
        {
        }
        public CMsgActivityLotteryOpt(NetPacket m)
            : base(m)
        {
        }

        /// <summary>
        /// Only the action byte comes from the caller; the int after it is always written as 0, so
        /// this class never sets the nParam slot.
        /// </summary>
        public bool Create(byte ucAct)
        {
            if (!Init((short)MSGID_TYPE.MSG_ACTIVITY_LOTTERY))
            {
                return false;
            }

            WriteByte(ucAct);
            WriteInt(0);

            return true;
        }
    }

    /// <summary>
    /// 0x05f2 红包操作[Client->GameServer]
    /// byte      ucAct;	//0 全部领取 1 仅查看拆红包插画 2 领取 3 发红包
    /// int64     红包唯一ID
    /// byte      发红包数量
    /// int       红包数量
    /// return :CMsgRedBagOptRes
    /// </summary>
    public class CMsgRedBagOpt : NetMsgBase
    {
        public CMsgRedBagOpt()
        {
        }
        public CMsgRedBagOpt(NetPacket m)
            : base(m)
        {
        }

        /// <summary>
        /// Used for actions that need no bag id: the action byte is followed by a zero int64 and
        /// two zero ints, the same field sequence the other overloads write.
        /// </summary>
        public bool Create(byte ucAct)
        {
            if (!Init((short)MSGID_TYPE.MSG_RED_BAG))
            {
                return false;
            }

            WriteByte(ucAct);
            WriteInt64(0);
            WriteInt(0);
            WriteInt(0);
            return true;
        }
        /// <summary>
        /// Adds the bag id; both trailing ints stay 0.
        /// </summary>
        public bool Create(byte ucAct, long nID)
        {
            if (!Init((short)MSGID_TYPE.MSG_RED_BAG))
            {
                return false;
            }

            WriteByte(ucAct);
            WriteInt64(nID);
            WriteInt(0);
            WriteInt(0);
            return true;
        }

        /// <summary>
        /// Every field comes from the caller, written in the order action, id, nRate, nAmount.
        /// </summary>
        public bool Create(byte ucAct, long nID, int nRate, int nAmount)
        {
            if (!Init((short)MSGID_TYPE.MSG_RED_BAG))
            {
                return false;
            }

            WriteByte(ucAct);
            WriteInt64(nID);
            WriteInt(nRate);
            WriteInt(nAmount);
            return true;
        }
    }

    //军团拍卖服务器
    /// <summary>
    /// 军团拍卖
    /// 0x05f6
    /// </summary>
    public class CMsgCorpAuctionOpt : NetMsgBase
    {
        public CMsgCorpAuctionOpt()
        {
        }
        public CMsgCorpAuctionOpt(NetPacket m)
            : base(m)
        {
        }

        /// <summary>
        /// All auction overloads write the action byte, a second byte that is always 0, an int64
        /// and two ints. This one zeroes everything after the action.
        /// </summary>
        public bool Create(byte ucAct)
        {
            if (!Init((short)MSGID_TYPE.MSG_CORPS_AUCTION))
            {
                return false;
            }

            WriteByte(ucAct);
            WriteByte(0);
            WriteInt64(0);
            WriteInt(0);
            WriteInt(0);

            return true;
        }

        /// <summary>
        /// Puts n64ID into the int64 slot; both ints stay 0.
        /// </summary>
        public bool Create(byte ucAct, long n64ID)
        {
            if (!Init((short)MSGID_TYPE.MSG_CORPS_AUCTION))
            {
                return false;
            }

            WriteByte(ucAct);
            WriteByte(0);
            WriteInt64(n64ID);
            WriteInt(0);
            WriteInt(0);

            return true;
        }

        /// <summary>
        /// nData fills the first int; the last int is 0 in every overload of this class.
        /// </summary>
        public bool Create(byte ucAct, long n64ID, int nData)
        {
            if (!Init((short)MSGID_TYPE.MSG_CORPS_AUCTION))
            {
                return false;
            }

            WriteByte(ucAct);
            WriteByte(0);
            WriteInt64(n64ID);
            WriteInt(nData);
            WriteInt(0);

            return true;
        }
    }

    /// <summary>
    /// 请求角色所有称号权益
    /// 0x05D0
    /// </summary>
    public class CMsgQueryTitleRightExtension : NetMsgBase
    {
        public CMsgQueryTitleRightExtension()
        {
        }
        public CMsgQueryTitleRightExtension(NetPacket m)
            : base(m)
        {
        }

        /// <summary>
        /// Once Init succeeds nothing more is written, so the message id alone makes up the
        /// request.
        /// </summary>
        public bool Create()
        {
            if (!Init((short)MSGID_TYPE.MSG_QUERY_TITLE_RIGHT_EXTENSION))
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// 称号权益额外操作请求
    /// 0x05D1
    /// </summary>
    public class CMsgTitleRightExtensionOpt : NetMsgBase
    {
        public CMsgTitleRightExtensionOpt()
        {
        }
        public CMsgTitleRightExtensionOpt(NetPacket m)
            : base(m)
        {
        }

        /// <summary>
        /// The body is the single int nTitleRightID.
        /// </summary>
        public bool Create(int nTitleRightID)
        {
            if (!Init((short)MSGID_TYPE.MSG_TITLE_RIGHT_EXTENSION_OPT))
            {
                return false;
            }
            WriteInt(nTitleRightID);
            return true;
        }
    }
}
#pragma warning restore 1591
