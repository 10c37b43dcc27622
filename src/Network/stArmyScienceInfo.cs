/*
 * Stores four int science IDs, one per field, with no collection or logic.
 */
namespace Network
{
    public class stArmyScienceInfo
    {
        public int nBBScienceID;
        public int nQIBScineceID;
        public int nGBScienceID;
        public int nQBScienceID;
    }   
}
