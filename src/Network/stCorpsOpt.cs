/*
 * Describes a corps management operation: a byte OPERATE code, two 64-bit and two 32-bit data
 * slots, a corps name and a notice.
 */
namespace Network
{
    public class stCorpsOpt
    {
        /// <summary>
        /// Values 1 to 14 have no gaps. Creation results take 1 to 4 and notice-edit results take 7
        /// to 9, each a base code followed by its failure codes.
        /// </summary>
        public enum OPERATE
        {
            OPERATE_CORPS_ADD                                   = 1,
            OPERATE_CORPS_ADD_FAIL_NAMELENGTHLIMIT              = 2,
            OPERATE_CORPS_ADD_FAIL_NAMEILLEGAL                  = 3,
            OPERATE_CORPS_ADD_FAIL_NAMEIREPEAT                  = 4,
            OPERATE_CORPS_TRANSFER                              = 5,
            OPERATE_CORPS_DEL                                   = 6,
            OPERATE_CORPS_MODIFY_NOTICE                         = 7,
            OPERATE_CORPS_MODIFY_NOTICE_FAIL_NAMELENGTHLIMIT    = 8,
            OPERATE_CORPS_MODIFY_NOTICE_FAIL_NAMEILLEGAL        = 9,
            OPERATE_CORPS_MODIFY_SET                            = 10,
            OPERATE_CORPS_UPGRADE                               = 11,
            OPERATE_CORPS_FIRE_COST_EMONEY                      = 12,
            OPERATE_CORPS_FIRE_ADD                              = 13,
            OPERATE_CORPS_MODIFY_CORPS_NAME                     = 14,
        }

        /// <summary>
        /// This is a byte, so OPERATE values must be cast to store or compare them.
        /// </summary>
        public byte ucOperate;
        public long n64Data1;
        public long n64Data2;
        public int nData3;
        public int nData4;
        /// <summary>
        /// Both strings are null until assigned.
        /// </summary>
        public string strCorpsName;
        public string strNotice;
    }
}
