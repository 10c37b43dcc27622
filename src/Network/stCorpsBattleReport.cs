/*
 * Records one corps battle report: a byte type and tower ID, then the attacker's and defender's
 * user IDs, corps IDs and names in matching pairs.
 */
namespace Network
{
    public class stCorpsBattleReport
    {
        public byte ucType;
        public byte ucTowerID;
        public long n64AtkUserID;
        public long n64DefUserID;
        public long n64AtkCorpsID;
        public long n64DefCorpsID;
        public string strAtkUserName;
        public string strDefUserName;
        public string strAtkCorpsName;
        public string strDefCorpsName;
    }
}
