/*
 * Holds one friend or blacklist entry received from the server, with IsOnline turning the raw
 * ucOnline number into a flag.
 */
using Network;

public class CUserRelationUnitData
{
    public byte ucRelationType;			// 好友授予状态：1我添加他、2他添加我、3双方互相添加、 或者，黑名单中也分为两种类 1我加他、4 他加我
    public string strTargetUserName;		// 他的名字 
    public long targetUserID;      // 他的ID
    public int nTargetUserFace;		// 他的头像 
    public int nTargetUserLev;		// 他的等级
    public int nTargetUserVip;      // 他的VIP等级
    public int ucOnline;			// 他是否在线：0不在线，1在线
    public byte ucState;			// 体力已经领取还是赠送标记，1领取，2赠送
    public byte ucStrengthFlag1;	// 已领取
    public byte ucStrengthFlag2;	// 已赠送体力
    public int nCreateSec;			// 与他相识已有多久(一个时间点)
    public int nForce;              // 他的战力

    public CUserRelationUnitData()
    { }

    public bool IsOnline
    {
        get
        {
            // Compares against the enum value rather than testing for nonzero, so any other
            // ucOnline value reads as offline.
            return ucOnline == (int)CommonDefine.USER_RELATION_ONLINE_STATUS.USER_RELATION_ONLINE;
        }
    }
}
