//军团操作包
using UnityEngine;

namespace Network
{
    /// <summary>
    /// Carries one corps membership operation: a byte OPERATE code, the corps ID and the target
    /// user ID.
    /// </summary>
    public class stCorpsApplyOpt
    {
        /// <summary>
        /// Codes run from 1 to 18 and then from 26 to 29, and 19 to 25 are not assigned. The values
        /// therefore cannot index a dense array, and the gaps must stay unused when new codes are
        /// added.
        /// </summary>
        public enum OPERATE
        {
            OPERATE_CORPS_APPLY_JOIN                        = 1,
            OPERATE_CORPS_APPLY_OUT_NUM                     = 2,
            OPERATE_CORPS_APPLY_CANCEL                      = 3,
            OPERATE_CORPS_APPLY_VERIFY_PASS                 = 4,
            OPERATE_CORPS_APPLY_VERIFY_HAS_TOP              = 5,
            /// <summary>
            /// The _TO_TARGEST codes 6, 8 and 12 do not sit next to their base codes 4, 7 and 11,
            /// so each must be matched by name.
            /// </summary>
            OPERATE_CORPS_APPLY_VERIFY_PASS_TO_TARGEST      = 6,
            OPERATE_CORPS_APPLY_VERIFY_REFUSE               = 7,
            OPERATE_CORPS_APPLY_VERIFY_REFUSE_TO_TARGEST    = 8,
            OPERATE_CORPS_APPLY_CHANGE                      = 9,
            OPERATE_CORPS_QUIT                              = 10,
            OPERATE_CORPS_DRIVE_OUT                         = 11,
            OPERATE_CORPS_DRIVE_OUT_TO_TARGEST              = 12,
            OPERATE_CORPS_MEMBER_CHANGE                     = 13,
            OPERATE_CORPS_POSITION_UP                       = 14,
            OPERATE_CORPS_POSITION_DOWN                     = 15,
            OPERATE_CORPS_APPLY_JOIN_ONE_KEY                = 16,
            OPERATE_CORPS_APPLY_JOIN_ONE_KEY_FAIL           = 17,
            OPERATE_CORPS_ADD_DONATE                        = 18,
            OPERATE_CORPS_INVITE_MEMBER                     = 26,
            OPERATE_CORPS_INVITE_REPLY                      = 27,
            OPERATE_CORPS_DELATE                            = 28,
            OPERATE_CORPS_DELATE_CANCEL                     = 29,
        }

        /// <summary>
        /// INVITE_REPLY_ERROR shares 0 and 3 with INVITE_MEMBER_ERROR under the same names, so for
        /// those two values a raw code reads the same against either enum.
        /// </summary>
        public enum INVITE_REPLY_ERROR
        {
            TYPE_SUCCESS            = 0,
            TYPE_MEMBER_FULL        = 3,
        }

        /// <summary>
        /// Value 0 is the only success code, and 1 to 7 each name a different non-success outcome.
        /// </summary>
        public enum INVITE_MEMBER_ERROR
        {
            TYPE_SUCCESS            = 0,
            TYPE_NOTHING            = 1,
            TYPE_OFFLINE            = 2,
            TYPE_MEMBER_FULL        = 3,
            TYPE_OFFICE_ERROR       = 4,
            TYPE_HAS_CORP           = 5,
            TYPE_CD_DELAY           = 6,
            TYPE_FUN_OPEN           = 7,
        }

        /// <summary>
        /// This is a byte, so every OPERATE value fits (the highest is 29), but storing or
        /// comparing one needs a cast.
        /// </summary>
        public byte ucOperate;              // 操作类型 OPERATE
        public long n64CorpsID;				// 军团ID
        /// <summary>
        /// Defaults to 0 when no target is set.
        /// </summary>
        public long n64TargetUserID;		// 被操作对方
    }
}
