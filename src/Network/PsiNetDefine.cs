/*
 * Declares plain data shapes in the Network namespace: a set-info enum numbered 1 to 4, an action
 * struct with six integer arguments and nested option enums, and a struct of one general's stats.
 */
namespace Network
{
    public enum SET_INFO_TYPE
    {
        TYPE_SET_INFO_YES = 1,
        TYPE_SET_INFO_MID = 2,
        TYPE_SET_INFO_OVER_WIN = 3,
        TYPE_SET_INFO_OVER_LOSE =4,
    }

    public struct stArtifactOpt
    {
        /// <summary>
        /// A byte holds 0 to 255, so the ACT_TYPE values 0 to 2 fit, but storing one needs an
        /// explicit cast.
        /// </summary>
        public byte ucAction;
        public int nData1;
        public int nData2;
        public int nData3;
        public int nData4;
        public int nData5;
        public int nData6;

        public enum ACT_TYPE
        {
            ACT_UNLOCK = 0,
            ACT_REFINE = 1,
            ACT_SAVE = 2,
        }

        public enum SAVE_TYPE
        {
            SAVE_CONFIRM = 0,
            SAVE_CANCEL = 1,
        }
    }

    public struct stQueryExpeditionOtherPlayerInfoSub
    {
        public int nGeneralsTypeID;
        public int nGeneralsLev;
        public int nGeneralsRank;
        public int nLife;
        public int nMaxLife;
    }
}
