// Stand-in for the game's servers (not the real server): the account and settings jobs — a second
// account with its own role, an account whose newbie guide has not begun, one in his first eight days, the roles new accounts
// register (the prologue's fight and name choice), gift codes checked against the server's own few codes.
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    public partial class Player
    {
        // Gift codes this player has redeemed.
        public readonly HashSet<string> GiftCodesUsed = new HashSet<string>();
    }

    public partial class Server
    {
        // The accounts that have a role: the player the server started with, a second one, and the
        // roles new accounts create.
        private Player m_first;
        // The second has not yet seen the guild war's guide (its flag, 1024, not set).
        private readonly Player m_second = new Player { Account = "second", Id = 10002, Name = "Second",
            NewbieGuideFlag = Player.NewbieGuideAllDone & ~1024 };
        private readonly List<Player> m_created = new List<Player>();
        // A new player past the prologue, at level 1, whose newbie guide (newbie_guide.csv) has not begun.
        private readonly Player m_pupil = new Player { Account = "pupil", Id = 10009, Name = "Pupil", Level = 1, Exp = 0,
            NewbieGuideProcess = string.Empty };
        // A player in his first eight days (his second): their login rewards are his (Tasks.cs).
        private readonly Player m_fresh = new Player { Account = "fresh", Id = 10010, Name = "Fresh", RunningDays = 2, RunningDaysAward = 0 };
        // A player at level 40 (the title's privileges, Xuchang's posts), past the gold heart's guide (fun_open 2005, level 31),
        // his title's next upgrade met (title_upgrade_req.csv: 500 prestige, 3 days online) and five heroes on no post, their
        // force past Xuchang's master's by config.csv's 424.
        private readonly Player m_veteran = new Player { Account = "veteran", Id = 10011, Name = "Veteran", Level = 40, Exp = 0,
            NewbieGuideProcess = "9999;0,99,2005:99", TitleExp = 500, DaysOnline = 3,
            Heroes = new List<Hero>
            {
                new Hero { Id = 20001, Partner = 101, Star = 3, Rank = 101002, Level = 40 },
                new Hero { Id = 20002, Partner = 102, Star = 3, Rank = 102002, Level = 40 },
                new Hero { Id = 20003, Partner = 103, Star = 3, Rank = 103002, Level = 40 },
                new Hero { Id = 20004, Partner = 104, Star = 3, Rank = 104002, Level = 40 },
                new Hero { Id = 20005, Partner = 105, Star = 3, Rank = 105002, Level = 40 },
            },
            NextHeroId = 20006 };
        /// <summary>A server the login screen's list shows closed (state 4), or 0.</summary>
        public int ClosedServer;
        /// <summary>Heartbeats (1011 act 2) go unanswered, as a link that carries nothing back.</summary>
        public bool HoldHeartbeats;
        /// <summary>A login again after a drop (1001 type 5) has its link cut, as a network still down.</summary>
        public bool RefuseReconnect;

        /// <summary>Every account's role: those created, then the server's own (the first is the
        /// server's player, set at the first call).</summary>
        List<Player> Roles()
        {
            if (m_first == null)
            {
                m_first = Player;
                // The second account holds a rename card.
                m_second.AddItem(GameSession.ItemRenameCard, 1);
            }
            return new List<Player>(m_created) { m_first, m_second, m_pupil, m_fresh, m_veteran };
        }

        /// <summary>The player record of an account that has a role, or null.</summary>
        public Player Account(string account)
        {
            return Roles().Find(p => p.Account == account);
        }

        /// <summary>Whether a role other than p holds the name.</summary>
        public bool NameTaken(string name, Player p)
        {
            return Roles().Exists(other => other != p && other.Name == name);
        }

        /// <summary>A new account's role: level 1, no name yet, no heroes, the newbie guide not begun.</summary>
        public Player CreateRole(string account)
        {
            Player p = new Player { Account = account, Id = 10003 + m_created.Count, Name = string.Empty, Level = 1, Exp = 0,
                Money = 0, Emoney = 0, NewbieGuideFlag = 0, NewbieGuideProcess = string.Empty, CreateTime = Player.UnixNow() };
            // No heroes nor line-ups till the prologue's choice gives the hero chosen (OnChooseName).
            p.Heroes.Clear();
            p.Establish.Clear();
            System.Array.Clear(p.LeagueTeams, 0, p.LeagueTeams.Length);
            m_created.Add(p);
            return p;
        }
    }

    public partial class GameSession
    {
        public const short MSG_AWARD_PRIZE = 1021;
        public const short MSG_GIFT_CODE = 1044;
        public const short MSG_REGISTER = 1052;

        // stLogin.TYPE: the account has no role on this server; stRegister.ucType: the role is made.
        const byte LOGIN_NO_ROLE = 2;
        const byte REGISTER_DONE = 1;
        public const short MSG_CHANGE_NAME = 1049;

        // The rename card (dict_item_type.csv): the bag's Use opens the rename panel.
        public const int ItemRenameCard = 200010;

        // stChangeNameOpt.ucActType: renamed, refused (name too long or empty, name taken).
        const byte NAME_CHANGED = 6;
        const byte NAME_LENGTH = 2;
        const byte NAME_REPEAT = 4;

        // CommonDefine.AWARD_TYPE_*.
        public const int AWARD_MONEY = 1;
        public const int AWARD_EMONEY = 2;

        // The server's gift codes: the item type of the gift pack each gives (a dict_item_type row of
        // the gift page), with its coins and gold; and a code every player has used already.
        static readonly Dictionary<string, int> GiftCodes = new Dictionary<string, int> { { "STANDIN2026", 200020 } };
        const string GiftCodeUsedByAll = "STANDINOLD";
        // Codes that give the player exp (a level's exp from level_up.csv type 1 raises the level).
        static readonly Dictionary<string, int> ExpCodes = new Dictionary<string, int> { { "STANDINEXP", 20000 } };
        const short ATTRIB_EXP = 0x6;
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
            int exp;
            if (code == GiftCodeUsedByAll)
                fail = GIFT_FAIL_USED;
            else if (ExpCodes.TryGetValue(code, out exp))
            {
                if (!p.GiftCodesUsed.Add(code))
                    fail = GIFT_FAIL_REPEATED;
                else
                    AddExp(exp);
            }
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

        // CMsgRegister (after a login answered LOGIN_NO_ROLE, on the same connection): byte type, int role
        // type, int face, name[16], the login's string. The role is made and the login goes on: the
        // player's data, the register's reply (stRegister: the same layout), the login's success.
        void OnRegister(MsgReader r)
        {
            byte type = r.Byte();
            int role = r.Int();
            int face = r.Int();
            string name = r.Fixed(16);
            string info = r.LowStr();
            string account = LoginField(info, "account");
            if (account.Length == 0 || m_server.Account(account) != null)
            {
                m_server.Log("tcp: register by '" + account + "': not answered");
                return;
            }
            Player p = m_server.CreateRole(account);
            m_server.Log("tcp: register by '" + account + "': role " + p.Id + " made");
            m_loggedIn = true;
            m_server.Player = p;
            SendPlayerInfo(p);
            Send(MSG_REGISTER, new MsgWriter().Byte(REGISTER_DONE).Int(role).Int(face).Fixed(p.Name, NameSize).LowStr(info));
            Send(MSG_LOGIN, new MsgWriter().Int(0).Byte(LOGIN_SUCCESS));
        }

        // The prologue's fight (config.csv 61: its three heroes, dict_generals_type rows, and its
        // duplicate_type.csv row: all foes killed in 90 s; its opera, event.csv 2 and 3, holds the fight
        // for the hero and name choice and, won, ends it by the guide's exit: 1031 act 6, then the city),
        // against the first stage's defenders. Its heroes fight on the player's side under no player's
        // id: in the guide's fight the client drops the player's own lines and gives him the others
        // (CFightData.cs:539, 596).
        public const int PrologueDuplicateId = 100001;
        static readonly int[] PrologueHeroes = { 101010, 102010, 104010 };
        const int PrologueFoes = 101010;

        void EnterPrologueFight()
        {
            Player p = m_server.Player;
            Battle b = new Battle { DuplicateId = PrologueDuplicateId, Type = 0, RivalId = 0 };
            for (int i = 0; i < PrologueHeroes.Length; i++)
                b.Own.Add(new Fighter { Id = p.Id * 10 + i, TypeId = PrologueHeroes[i], Level = 1, Life = 5000, Attack = 200, Defend = 50 });
            b.Enemy.AddRange(StageDefenders(PrologueFoes));
            b.Id = ++p.LastBattleId;
            b.StartTime = Player.UnixNow();
            p.Battle = b;
            SendBattleLine(BATTLE_START, b, string.Empty);
            StringBuilder random = new StringBuilder("#97");
            for (int i = 0; i < b.Own.Count; i++)
            {
                SendBattleLine(BATTLE_CONTENT, b, "#1," + FighterLine(0, string.Empty, p.Face, p.Level, b.Own[i], -300, i));
                random.Append("," + b.Own[i].Id + ",1010|1010|1111|0101|0|0|0");
            }
            for (int i = 0; i < b.Enemy.Count; i++)
            {
                // The stage's own (create type 1, field 58), as StartStageBattle sends its defenders.
                string[] fields = FighterLine(0, string.Empty, 1, b.Enemy[i].Level, b.Enemy[i], 300, i).Split(',');
                fields[58] = "1";
                SendBattleLine(BATTLE_CONTENT, b, "#2," + string.Join(",", fields));
                random.Append("," + b.Enemy[i].Id + ",0101|0101|1010|0101|0|0|0");
            }
            SendBattleLine(BATTLE_CONTENT, b, random.ToString());
            SendBattleLine(BATTLE_CONTENT, b, "#9,");
            m_server.Log("tcp: battle " + b.Id + " (prologue " + b.DuplicateId + ") started");
        }

        // CMsgNewGuideOpt act 1 (the prologue's choice): int role type, int face, int 0, name[16].
        // Reply stNewGuideOpt: act (1 kept; 3 name empty or too long, 5 taken), role type, face, the
        // guide flags (the choice's bit set), name[16].
        public const short MSG_NEW_GUIDE_OPT = 1031;
        const byte GUIDE_CHOOSE_NAME = 1, GUIDE_NAME_LENGTH = 3, GUIDE_NAME_REPEAT = 5;
        const int GUIDE_FLAG_CHOSEN = 1;

        [Handles(MSG_NEW_GUIDE_OPT, GUIDE_CHOOSE_NAME)]
        void OnChooseName(MsgReader r)
        {
            r.Byte();
            int role = r.Int();
            int face = r.Int();
            r.Int();
            string name = r.Fixed(16).Trim();
            Player p = m_server.Player;
            byte act = GUIDE_CHOOSE_NAME;
            if (name.Length == 0)
                act = GUIDE_NAME_LENGTH;
            else if (m_server.NameTaken(name, p))
                act = GUIDE_NAME_REPEAT;
            else
            {
                p.Name = name;
                p.Face = face;
                p.NewbieGuideFlag |= GUIDE_FLAG_CHOSEN;
                // The role chosen (config 61's hero type: partner * 1000 + star * 10) is the new role's
                // hero, in its stage line-up.
                p.Establish[1] = new long[] { GiveHero(role / 1000).Id, 0, 0 };
            }
            m_server.Log("tcp: role " + role + " named '" + name + "': " + act);
            Send(MSG_NEW_GUIDE_OPT, new MsgWriter().Byte(act).Int(role).Int(face).Int(p.NewbieGuideFlag).Fixed(name, NameSize));
        }

        // CMsgNewGuideOpt act 6 (the prologue's fight is over), int 0: its guide flag is kept and
        // sent back (stNewGuideOpt act 6, the flags), so the next login goes to the city.
        const byte GUIDE_OVER_DUPLICATE = 6;
        const int GUIDE_FLAG_OVER_DUPLICATE = 16;

        [Handles(MSG_NEW_GUIDE_OPT, GUIDE_OVER_DUPLICATE)]
        void OnPrologueOver(MsgReader r)
        {
            Player p = m_server.Player;
            p.NewbieGuideFlag |= GUIDE_FLAG_OVER_DUPLICATE;
            m_server.Log("tcp: the prologue's fight is over");
            Send(MSG_NEW_GUIDE_OPT, new MsgWriter().Byte(GUIDE_OVER_DUPLICATE).Int(0).Int(0).Int(p.NewbieGuideFlag).Fixed(p.Name, NameSize));
        }

        // CMsgNewGuideProcessOpt: the guide's progress, str[256] ("step;version,index,fun:index;,soft;");
        // kept as the player's and sent back (stNewGuideProcessOpt, the same).
        public const short MSG_NEW_GUIDE_PROCESS_OPT = 1032;

        [Handles(MSG_NEW_GUIDE_PROCESS_OPT)]
        void OnGuideProgress(MsgReader r)
        {
            string progress = r.Fixed(GuideProcessSize);
            m_server.Player.NewbieGuideProcess = progress;
            m_server.Log("tcp: newbie guide at '" + progress + "'");
            Send(MSG_NEW_GUIDE_PROCESS_OPT, new MsgWriter().Fixed(progress, GuideProcessSize));
        }

        // The player's exp grows; each level's exp (level_up.csv, type 1) that it reaches raises the
        // level (Common's SetLevel: the functions it opens, then the new level).
        void AddExp(int exp)
        {
            Player p = m_server.Player;
            int level = p.Level;
            p.Exp += exp;
            for (int need = LevelExp(level); need > 0 && p.Exp >= need; need = LevelExp(level))
            {
                p.Exp -= need;
                level++;
            }
            SendAttrib(ATTRIB_EXP, p.Exp);
            if (level != p.Level)
                SetLevel(level);
        }

        static int LevelExp(int level)
        {
            foreach (string[] row in Tables.Rows("level_up.csv"))
            {
                if (Tables.Int(row, 1) == 1 && Tables.Int(row, 2) == level)
                    return Tables.Int(row, 3);
            }
            return 0;
        }

        // CMsgChangeNameOpt: byte 6 (use the rename card), byte name type (1 the player's), name[16].
        // Reply stChangeNameOpt: byte act, byte name type, name[16]; the card used (1005 act 11).
        [Handles(MSG_CHANGE_NAME, NAME_CHANGED)]
        void OnChangeName(MsgReader r)
        {
            r.Byte();
            byte type = r.Byte();
            string name = r.Fixed(16).Trim();
            Player p = m_server.Player;
            Item card = p.Items.Find(i => i.TypeId == ItemRenameCard);
            if (card == null)
            {
                m_server.Log("tcp: rename to '" + name + "' without a rename card: not answered");
                return;
            }
            byte act = NAME_CHANGED;
            if (name.Length == 0)
                act = NAME_LENGTH;
            else if (m_server.NameTaken(name, p))
                act = NAME_REPEAT;
            else
            {
                p.Name = name;
                TakeItem(card, 1);
            }
            m_server.Log("tcp: rename to '" + name + "': " + act);
            Send(MSG_CHANGE_NAME, new MsgWriter().Byte(act).Byte(type).Fixed(name, 16));
        }
    }
}
