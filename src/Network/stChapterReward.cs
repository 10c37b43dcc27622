/*
 * Holds a chapter reward operation: a byte code (0 query, 1 award), a chapter ID, a byte level and
 * a short chapter number.
 */
namespace Network
{
    public class stChapterReward
    {
        public enum TYPE
        {
            ACT_CHAPTER_QUERY   = 0,
            ACT_CHAPTER_AWARD   = 1,
        }

        public byte ucActType;
        public int nChapterID;
        public byte ucLev;
        public short usChapter;
    }
}
