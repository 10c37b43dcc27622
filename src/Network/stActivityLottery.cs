/*
 * Pairs a byte action code with one int of data. ActType gives 0 for Lottery and 1 for Query.
 */
namespace Network
{
    public class stActivityLottery
    {
        public byte ucAction;
        public int nData;

        public enum ActType
        {
            Lottery         = 0,
            Query           = 1,
        }
    }
}
