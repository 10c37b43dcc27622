/*
 * Describes a corps battle generals operation: a byte TYPE code from 1 to 5, byte tower and guard
 * IDs, a castle ID and three role IDs.
 */
namespace Network
{
    public class stCorpsBattleGeneralsOpt
    {
        public enum TYPE
        {
            TYPE_SET_CORPS_BATTLE_GENERALS                  = 1,
            TYPE_QUIT_CORPS_BATTLE_GENERALS                 = 2,
            TYPE_QUIT_CORPS_BATTLE_GENERALS_FAIL            = 3,
            TYPE_SET_CORPS_BATTLE_GENERALS_FAIL             = 4,
            TYPE_SET_CORPS_BATTLE_GENERALS_NOT_OWNER_FAIL   = 5,
        }

        public byte ucType;
        public byte ucTowerID;
        public byte ucGuardID;
        public int nCastleID;
        /// <summary>
        /// The array is created with three 64-bit slots, each 0 until set.
        /// </summary>
        public long[] arrRoleID = new long[3];
    }
}
