#pragma warning disable 1591
namespace Network
{
    /// <summary>
    /// 0x042F 军团战一些单接单发的协议
    /// 请求：
    /// int			nData;		// 参数
	/// String(64) 	strValue;	// 参数
    /// 剩余时间		int:nData	strValue	int8:state	
    /// 竞价			int:nData	strValue	int64: guildID
    /// 创建军团		int:nData	strValue	String:strName
    /// 投票			int:nData	strValue	String:strName
    /// 提出解散		int:nData	strValue	int8:1
    /// 同意解散		int:nData	strValue	int8:1
    /// 移交首领		int:nData	strValue	string:userName
    /// 邮件领取		int:nData	strValue	int8:[1 领取货币 2 领取物品 3 领取声望]
    /// 邮件删除		int:nData	strValue	int:nGoodsCount     
    /// 查看邮件全部附件抽检  int: nData   strValue  无未领取附件后，根据第一封邮件类型判断，2类型为物品显示出来，=行军快速路线 = 退出军团
    /// 请求:CMsgCorpsBattleQueryOnce
    /// </summary>
    public class CMsgCorpsBattleQueryOnce : NetMsgBase
    {
        public CMsgCorpsBattleQueryOnce()
        {
        }
        public CMsgCorpsBattleQueryOnce(NetPacket m)
            : base(m)
        {
        }

        public bool Create(int nData, string strValue)
        {
            if (!Init((short)MSGID_TYPE.MSG_CORPS_BATTLE_QUERY_ONCE))
            {
                return false;
            }

            WriteInt(nData);
            WriteString(strValue, NetDefine.PAGE_CODE);

            return true;
        }
    }
}
#pragma warning restore 1591
