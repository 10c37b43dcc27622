// Stand-in for the game's servers (not the real server): the account and settings jobs — a second
// account with its own role, gift codes checked against the server's own few codes.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Player
    {
        // Gift codes this player has redeemed.
        public readonly HashSet<string> GiftCodesUsed = new HashSet<string>();
    }

    public partial class Server
    {
        // The accounts that have a role: the player the server started with, and a second one.
        private Player m_first;
        private readonly Player m_second = new Player { Account = "second", Id = 10002, Name = "Second" };

        /// <summary>The player record of an account that has a role, or null.</summary>
        public Player Account(string account)
        {
            if (m_first == null)
            {
                m_first = Player;
            }
            foreach (Player p in new[] { m_first, m_second })
            {
                if (p.Account == account)
                {
                    return p;
                }
            }
            return null;
        }
    }

    public partial class GameSession
    {
        public const short MSG_AWARD_PRIZE = 1021;
        public const short MSG_GIFT_CODE = 1044;

        // CommonDefine.AWARD_TYPE_*.
        public const int AWARD_MONEY = 1;
        public const int AWARD_EMONEY = 2;

        // The server's gift codes: the item type of the gift pack each gives (a dict_item_type row of
        // the gift page), with its coins and gold; and a code every player has used already.
        static readonly Dictionary<string, int> GiftCodes = new Dictionary<string, int> { { "STANDIN2026", 200020 } };
        const string GiftCodeUsedByAll = "STANDINOLD";
        const int GiftCoins = 1000, GiftGold = 50;

        // stGiftCode.nActData of a refusal (PlayerOptionPanel's gift_fail_* tips).
        const int GIFT_FAIL_NO_CODE = 1;
        const int GIFT_FAIL_USED = 3;
        const int GIFT_FAIL_REPEATED = 5;

        // CMsgGiftCode: byte 0, int 0, code[128]. Reply stGiftCode: byte 1 (award) / 2 (fail), code[128],
        // int (the fail code); the award before it: coins and gold (1014) and the award list (1021).
        [Handles(MSG_GIFT_CODE)]
        void OnGiftCode(MsgReader r)
        {
            r.Byte();
            r.Int();
            string code = r.Fixed(128);
            Player p = m_server.Player;
            int giftType;
            int fail = 0;
            if (code == GiftCodeUsedByAll)
                fail = GIFT_FAIL_USED;
            else if (!GiftCodes.TryGetValue(code, out giftType))
                fail = GIFT_FAIL_NO_CODE;
            else if (!p.GiftCodesUsed.Add(code))
                fail = GIFT_FAIL_REPEATED;
            else
            {
                ChangeMoney(GiftCoins);
                ChangeEmoney(GiftGold);
                // stAwardPrize: ucType, nCondition (the gift pack's item type), nStar, ucEndFlag, list.
                Send(MSG_AWARD_PRIZE, new MsgWriter().Byte(0).Int(giftType).Int(0).Byte(1).Byte(2)
                    .Byte(0).Int(AWARD_MONEY).Int(GiftCoins)
                    .Byte(0).Int(AWARD_EMONEY).Int(GiftGold));
            }
            m_server.Log("tcp: gift code '" + code + "': " + (fail == 0 ? "awarded" : "refused " + fail));
            Send(MSG_GIFT_CODE, new MsgWriter().Byte(fail == 0 ? 1 : 2).Fixed(code, 128).Int(fail));
        }
    }
}
