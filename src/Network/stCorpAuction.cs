/*
 * Describes a corps auction request or reply. ucAction takes an ACT code from 0 to 3, ucRes takes
 * a TYPE_RES code from 0 to 6, and there are three data fields.
 */
namespace Network
{
    public class stCorpAuction
    {
        public enum ACT
        {
            ACT_QUERY_ITEM_LST              = 0,
            ACT_AUCTION_ONCE                = 1,
            ACT_AUCTION                     = 2,
            ACT_QUERY_LOG_LST               = 3,
        };

        public enum TYPE_RES
        {
            SUCCESS                                 = 0,
            TIME_OVER                               = 1,
            HAS_GONE                                = 2,
            PRICE_CHANGE                            = 3,
            BUY_LIMIT                               = 4,
            REFRESH                                 = 5,
            BUY_BY_OTHER                            = 6,
        }


        /// <summary>
        /// Both codes are bytes, so ACT and TYPE_RES members must be cast to byte to store or
        /// compare them.
        /// </summary>
        public byte ucAction;
        /// <summary>
        /// The data fields below all start at 0, and 0 is the query or normal case in their notes.
        /// Leaving a field unset therefore selects that case.
        /// </summary>
        public byte ucRes;

        //ACT_QUERY_ITEM_LST
        public long n64Data = 0;                                    //0:query;other:user_id
        //ACT_AUCTION      
        public int nData = 0;                                       //0:normal   other:cur price
        public int nData2 = 0;                                      //item_idx
    }
}
