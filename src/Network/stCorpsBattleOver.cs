/*
 * Holds a corps battle result: the castle ID, the winner's corps ID, the score and the winner's
 * names.
 */
namespace Network
{
    public class stCorpsBattleOver
    {
        public int nWarCastleID;
        public long n64WinnerCorpsID;
        public int nScore;
        public string strWinnerCorpsName;
        public string strWinnerMasterName;
    }
}
