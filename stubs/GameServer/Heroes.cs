// Stand-in for the game's servers (not the real server): the player's heroes (generals) and the items
// only heroes use (their fragments, soul stones; sent on the item list after the heroes), answering
// the hero jobs' requests from this state: the hero list, line-ups, force and attributes, EXP, rank
// and star up, recruiting, talents, rebirth, formation slots and skins. Hero type ids are
// partner * 1000 + star * 10, rank ids partner * 1000 + step, as the shipped tables hold them; costs
// mirror dict_generals_star.csv, dict_generals_rank.csv, dict_talent_cost.csv and role_skin.csv.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Hero
    {
        public long Id;
        public int Partner;
        public int Star = 1;
        public int Level = 1;
        public int Exp;
        public int Rank;                // dict_generals_rank.csv id: partner * 1000 + step (0 = base rank)
        public int Skin;
        public int[] Talents = { 1001, 0, 0, 0, 0, 0, 0 };   // talent type * 1000 + level; type 1 comes at star 1

        public int TypeId { get { return Partner * 1000 + Star * 10; } }
        public int BaseRank { get { return Partner * 1000; } }
        public int RankStep { get { return Rank - BaseRank; } }
    }

    public class HeroItem
    {
        public long Id;
        public int Type;
        public int Amount;
    }

    public partial class Player
    {
        public const int FragmentBase = 200000;     // a hero's fragment item type: 200000 + partner
        public const int SoulStone = 300004;
        public const int MaxStar = 3;
        public const int RecruitFragments = 20;     // dict_generals_original_item.csv active_soul_need

        public List<Hero> Heroes = new List<Hero>
        {
            new Hero { Id = 20001, Partner = 101, Rank = 101000, Level = 12 },
            new Hero { Id = 20002, Partner = 102, Rank = 102000, Level = 5 },
            new Hero { Id = 20003, Partner = 103, Rank = 103000, Level = 1 },
        };
        public long NextHeroId = 20004;
        public int TalentPoints = 5;
        // Formation slots (phalanx.csv id = row * 10 + pos) and the hero in each.
        public SortedDictionary<int, long> Phalanx = new SortedDictionary<int, long>();
        public int TalentRecoverTime = UnixNow();
        public int TalentPointBuys;
        // Skins bought, by hero partner type (role_skin.csv ids); the world avatar's hero and skin.
        public Dictionary<int, List<int>> Skins = new Dictionary<int, List<int>>();
        public long WorldAvatarHero;
        public int WorldAvatarSkin;
        // Line-ups by establish type (1 = stage): three hero ids, 0 = empty slot.
        public Dictionary<int, long[]> Establish = new Dictionary<int, long[]>
        {
            { 1, new long[] { 20001, 20002, 20003 } },
        };
        public List<HeroItem> HeroItems = new List<HeroItem>
        {
            new HeroItem { Id = 30001, Type = FragmentBase + 101, Amount = 30 },
            new HeroItem { Id = 30002, Type = FragmentBase + 104, Amount = 20 },
            new HeroItem { Id = 30003, Type = FragmentBase + 105, Amount = 5 },
            new HeroItem { Id = 30004, Type = SoulStone, Amount = 50 },
        };

        public long NextHeroItemId = 30101;

        public Hero FindHero(long id)
        {
            return Heroes.Find(h => h.Id == id);
        }

        public HeroItem FindHeroItem(int type)
        {
            return HeroItems.Find(i => i.Type == type);
        }

        public int HeroItemAmount(int type)
        {
            HeroItem item = FindHeroItem(type);
            return item == null ? 0 : item.Amount;
        }

        // level_up.csv, type 2: EXP from one level to the next.
        public static int ExpToLevel(int level)
        {
            return 100 * level;
        }
    }

    public partial class GameSession
    {
        /// <summary>As ChangeGoldElsewhere (Battle.cs), for the player's coins: only a test calls this,
        /// to leave the coins short of a rank-up and then restore them.</summary>
        public static bool ChangeCoinsElsewhere(int delta)
        {
            GameSession s = s_playerSession;
            if (s == null)
                return false;
            lock (s.m_server.Player)
                return s.ChangeMoney(delta);
        }

        /// <summary>As ChangeCoinsElsewhere, for the player's hero items of TYPE (a hero's fragments):
        /// only a test calls this, to give back the fragments a job won.</summary>
        public static bool ChangeHeroItemsElsewhere(int type, int delta)
        {
            GameSession s = s_playerSession;
            if (s == null)
                return false;
            lock (s.m_server.Player)
                s.GiveHeroItem(type, delta);
            return true;
        }

        const short MSG_GENERALS_OPT = 1004;
        const short MSG_ITEM_OPT = 1005;            // MSG_ITEM
        const short MSG_QUERY_GENERALS_FORCE = 1030;
        const short MSG_GENERALS_ATTRIBUTE = 1407;
        const short MSG_QUERY_GENERALS_ATTR = 1440;

        // stRoleAttribute types (CRoleData.RoleAttributeSync).
        const byte ATTR_LEVEL = 1;
        const byte ATTR_EXP = 2;
        const byte ATTR_RANK = 4;

        // MSG_ACTION act 1: the generals list (stRoleList), then the hero items on the item list.
        [Handles(MSG_ACTION, ACT_QUERY_GENERALS_LIST)]
        void OnQueryGenerals(MsgReader r)
        {
            r.Byte();
            r.Int();
            int data2 = r.Int();
            SendHeroes(m_server.Player.Heroes, data2);
            SendHeroItems(m_server.Player.HeroItems);
        }

        // stRoleList: nDataAddition (1 = a resend of known heroes), ucEndFlag, count, stRoleListSub each.
        void SendHeroes(List<Hero> heroes, int dataAddition)
        {
            MsgWriter w = new MsgWriter().Int(dataAddition).Byte(1).Byte(heroes.Count);
            foreach (Hero h in heroes)
            {
                w.Int64(h.Id).Int(h.TypeId).Int(h.Partner).Int(h.Rank).Int(0);
                w.Byte(h.Level).Byte(0).Int(h.Exp);
                w.Int(h.Partner * 1000 + 1).Int(0).Int(0);  // nWuSkill1..3: the hero's skill, level 1 (dict_wu_skill.csv)
                w.Int(h.Skin).Int(0).Int(0);        // nSkinID, nWeapon, nWeaponExp
                w.Int(1000).Int(1000);              // nExpeditionLeftLife, nLife: whole (no wounds are kept here)
                w.Fixed(string.Empty, NameSize);
                foreach (int t in h.Talents)
                {
                    w.Int(t);
                }
            }
            Send(MSG_GENERALS_LIST, w);
            SyncPower();
        }

        // stItemList (1006), a few items a message: id, type, owner, saver, amount, 22 ints of equipment data.
        void SendHeroItems(List<HeroItem> items)
        {
            for (int start = 0; start < items.Count || start == 0; start += 6)
            {
                int n = Math.Min(6, items.Count - start);
                MsgWriter w = new MsgWriter().Int(0).Byte(start + n >= items.Count ? 1 : 0).Byte(n);
                for (int i = start; i < start + n; i++)
                {
                    HeroItem item = items[i];
                    w.Int64(item.Id).Int(item.Type).Int64(m_server.Player.Id).Int64(0).Int(item.Amount);
                    for (int k = 0; k < 22; k++)
                    {
                        w.Int(0);
                    }
                }
                Send(MSG_ITEM_LIST_INFO, w);
            }
        }

        // Takes amount of a hero item: the bag's item shrinks on the client (1005 act 11, amount taken).
        bool TakeHeroItem(int type, int amount)
        {
            HeroItem item = m_server.Player.FindHeroItem(type);
            if (item == null || item.Amount < amount)
            {
                return false;
            }
            item.Amount -= amount;
            if (item.Amount == 0)
            {
                m_server.Player.HeroItems.Remove(item);
            }
            Send(MSG_ITEM_OPT, new MsgWriter().Byte(11).Int64(0).Int64(item.Id).Int64(amount));
            return true;
        }

        // Gives amount of a hero item (a new one after the last id): the client gets it on the item list.
        void GiveHeroItem(int type, int amount)
        {
            Player p = m_server.Player;
            HeroItem item = p.FindHeroItem(type);
            if (item == null)
            {
                item = new HeroItem { Id = p.NextHeroItemId++, Type = type };
                p.HeroItems.Add(item);
            }
            item.Amount += amount;
            SendHeroItems(new List<HeroItem> { item });
        }

        void SendHeroAttribute(Hero h, byte type, int data)
        {
            Send(MSG_GENERALS_ATTRIBUTE, new MsgWriter().Byte(type).Int64(h.Id).Int(data).Int(0));
            SyncPower();
        }

        // stRoleOpt reply: the sent action is success.
        void SendRoleOpt(byte action, long role, long data, int add = 0)
        {
            Send(MSG_GENERALS_OPT, new MsgWriter().Byte(action).Int64(role).Int64(data).Int(add));
        }

        void Refuse(string what)
        {
            m_server.Log("tcp: heroes: " + what + ": refused");
        }

        // CMsgGeneralsEstablishOpt: byte action (1 query, 2 set), byte type, 3 longs. The reply
        // carries the line-up kept for that type; a set keeps the player's own heroes, packed left.
        [Handles(MSG_GENERALS_ESTABLISH)]
        void OnEstablish(MsgReader r)
        {
            byte act = r.Byte();
            byte type = r.Byte();
            long[] ids = { r.Int64(), r.Int64(), r.Int64() };
            Player p = m_server.Player;
            long[] kept;
            if (!p.Establish.TryGetValue(type, out kept))
            {
                kept = new long[3];
                p.Establish[type] = kept;
            }
            if (act == 2)
            {
                Array.Clear(kept, 0, 3);
                int n = 0;
                foreach (long id in ids)
                {
                    if (id > 0 && p.FindHero(id) != null && Array.IndexOf(kept, id) < 0)
                    {
                        kept[n++] = id;
                    }
                }
            }
            Send(MSG_GENERALS_ESTABLISH, new MsgWriter().Byte(act).Byte(type).Int64(kept[0]).Int64(kept[1]).Int64(kept[2]));
        }

        // A hero's force: 500 a star, 20 a level, 100 a rank step and what its equipment adds.
        public static int HeroForce(Player p, Hero h)
        {
            return 500 * h.Star + 20 * h.Level + 100 * h.RankStep + p.GearForce(h);
        }

        // CMsgQueryGeneralsForce: int establish type, byte flag, byte n, n x {long user, long role, int 0}.
        // stRoleForce: the same, each with the hero's force.
        [Handles(MSG_QUERY_GENERALS_FORCE)]
        void OnQueryForce(MsgReader r)
        {
            int establish = r.Int();
            byte flag = r.Byte();
            byte n = r.Byte();
            MsgWriter w = new MsgWriter().Int(establish).Byte(flag).Byte(n);
            for (int i = 0; i < n; i++)
            {
                long user = r.Int64();
                long role = r.Int64();
                r.Int();
                Hero h = m_server.Player.FindHero(role);
                w.Int64(user).Int64(role).Int(h == null ? 0 : HeroForce(m_server.Player, h));
            }
            Send(MSG_QUERY_GENERALS_FORCE, w);
        }

        // CMsgQueryGeneralsAttr: long user, long role, int establish type. stRoleFullAttrib: the same
        // and 24 attributes, as the hero fights: grown with his level and star, a rival's his own.
        [Handles(MSG_QUERY_GENERALS_ATTR)]
        void OnQueryFullAttrib(MsgReader r)
        {
            long user = r.Int64();
            long role = r.Int64();
            int establish = r.Int();
            Hero h = m_server.Player.FindHero(role);
            OtherPlayer o = m_server.FindShown(user);
            OtherHero oh = o != null ? o.Heroes.Find(x => x.Id == role) : null;     // another player's or a rival's hero, inspected
            if (h == null && oh == null)
            {
                Refuse("attributes of hero " + role);
                return;
            }
            Rival rival = h == null ? m_server.FindRival(user) : null;
            Fighter f = rival != null ? rival.Heroes.Find(x => x.Id == role) : Fighter.Of(h ?? new Hero { Level = oh.Level, Star = oh.Star });
            MsgWriter w = new MsgWriter().Int64(user).Int64(role).Int(establish);
            w.Int(f.Life).Int(300);                             // nLife, nMoveSpeed
            w.Int(f.Attack).Int(f.Attack);                      // nPhysicalAttack, nMagicAttack
            w.Int(f.Defend).Int(f.Defend);                      // nPhysicalDefense, nMagicDefense
            for (int i = 0; i < 18; i++)
            {
                w.Int(0);
            }
            Send(MSG_QUERY_GENERALS_ATTR, w);
        }

        // CMsgRoleOpt action 2: rank up to the next rank (dict_generals_rank.csv: step 1 needs level
        // 10 and 1000 gold, step 2 level 20 and 2000 gold).
        [Handles(MSG_GENERALS_OPT, 2)]
        void OnRankUp(MsgReader r)
        {
            r.Byte();
            long role = r.Int64();
            Hero h = m_server.Player.FindHero(role);
            if (h == null || h.RankStep >= 2)
            {
                Refuse("rank up of hero " + role);
                return;
            }
            int needLevel = 10 * (h.RankStep + 1);
            if (h.Level < needLevel || !ChangeMoney(-1000 * (h.RankStep + 1)))
            {
                Refuse("rank up of hero " + role + " (level " + h.Level + ")");
                return;
            }
            h.Rank++;
            SendHeroAttribute(h, ATTR_RANK, h.Rank);
            SendRoleOpt(2, role, h.Rank);
        }

        // CMsgRoleOpt action 1: star up with the hero's fragments and gold (dict_generals_star.csv:
        // star 2 takes 10 fragments and 1000 gold, star 3 20 and 2000).
        [Handles(MSG_GENERALS_OPT, 1)]
        void OnStarUp(MsgReader r)
        {
            r.Byte();
            long role = r.Int64();
            Player p = m_server.Player;
            Hero h = p.FindHero(role);
            if (h == null || h.Star >= Player.MaxStar)
            {
                Refuse("star up of hero " + role);
                return;
            }
            int fragments = 10 * h.Star;
            int fragmentType = Player.FragmentBase + h.Partner;
            if (p.HeroItemAmount(fragmentType) < fragments || p.Money < 1000 * h.Star)
            {
                Refuse("star up of hero " + role + " (fragments " + p.HeroItemAmount(fragmentType) + ")");
                return;
            }
            TakeHeroItem(fragmentType, fragments);
            ChangeMoney(-1000 * h.Star);
            h.Star++;
            SendHeroes(new List<Hero> { h }, 1);
            SendRoleOpt(1, role, h.TypeId);
        }

        // CMsgRoleOpt action 11: recruit the hero of a type from its fragments; the new hero comes on
        // the generals list (nDataAddition 0: a hero the client did not have).
        [Handles(MSG_GENERALS_OPT, 11)]
        void OnRecruit(MsgReader r)
        {
            r.Byte();
            r.Int64();
            int type = (int)r.Int64();
            Player p = m_server.Player;
            int partner = type / 1000;
            int fragmentType = Player.FragmentBase + partner;
            if (p.Heroes.Exists(h => h.Partner == partner) || p.HeroItemAmount(fragmentType) < Player.RecruitFragments)
            {
                Refuse("recruit of hero type " + type);
                return;
            }
            TakeHeroItem(fragmentType, Player.RecruitFragments);
            Hero hero = GiveHero(partner);
            SendRoleOpt(11, hero.Id, hero.TypeId);
        }

        // A new hero of a partner type joins the heroes (recruited, or bought in the hero shop): it
        // comes on the generals list (nDataAddition 0: a hero the client did not have).
        Hero GiveHero(int partner)
        {
            Player p = m_server.Player;
            Hero hero = new Hero { Id = p.NextHeroId++, Partner = partner, Rank = partner * 1000 };
            p.Heroes.Add(hero);
            SendHeroes(new List<Hero> { hero }, 0);
            return hero;
        }

        const short MSG_ITEM_TYPE_COMPOSE_RESULT = 1466;    // MSG_ITEM_TYPE_COMPOSE_FAIL
        const byte COMPOSE_HERO_REBORN = 10;                // eComposeFailType.eFusionRoleSuccess

        // CMsgRoleOpt action 7 (rebirth): long role, int 0, int 0. The hero goes back to level 1, its
        // base rank and its talents' first level; what the client's rebirth screen promises comes
        // back (config.csv 334, in thousandths): of the EXP its levels took (level_up.csv type 2),
        // EXP potions (dict_item_type.csv's EXP, the largest first); of its ranks' coins
        // (dict_generals_rank.csv) and its talents' (dict_talent_cost.csv), coins; all listed on
        // 1466 type 10 (award type 1: coins), the client's award panel. Above the free level
        // (config.csv 335: data4) the fee (data3) is paid in e-money.
        [Handles(MSG_GENERALS_OPT, 7)]
        void OnReborn(MsgReader r)
        {
            r.Byte();
            long role = r.Int64();
            Player p = m_server.Player;
            Hero h = p.FindHero(role);
            if (h == null || h.Level <= 1 || (h.Level > 10 && p.Emoney < 50))
            {
                Refuse("rebirth of hero " + role);
                return;
            }
            if (h.Level > 10)
            {
                ChangeEmoney(-50);
            }
            string[] back = Tables.Row("config.csv", 334);
            int exp = h.Exp, coins = 0, talentCoins = 0;
            for (int level = 1; level < h.Level; level++)
            {
                exp += Player.ExpToLevel(level);
            }
            for (int step = 1; step <= h.RankStep; step++)
            {
                coins += 1000 * step;
            }
            for (int i = 0; i < h.Talents.Length; i++)
            {
                for (int level = 2; h.Talents[i] != 0 && level <= h.Talents[i] % 1000; level++)
                {
                    talentCoins += TalentCost[level - 2, 2];
                }
                h.Talents[i] = h.Talents[i] == 0 ? 0 : h.Talents[i] / 1000 * 1000 + 1;
            }
            exp = (int)((long)exp * Tables.Int(back, 1) / 1000);
            coins = (int)((long)coins * Tables.Int(back, 2) / 1000 + (long)talentCoins * Tables.Int(back, 3) / 1000);
            h.Level = 1;
            h.Exp = 0;
            h.Rank = h.BaseRank;
            List<int[]> given = new List<int[]>();
            if (coins > 0)
            {
                ChangeMoney(coins);
                given.Add(new[] { 1, coins });
            }
            foreach (int potion in new[] { 141108, 141105, 141103, 141102 })
            {
                string[] item = Tables.Row("dict_item_type.csv", potion);
                int each = item == null ? 0 : Tables.Int(item, 26);
                if (each > 0 && exp >= each)
                {
                    GiveItem(potion, exp / each);
                    given.Add(new[] { potion, exp / each });
                    exp %= each;
                }
            }
            MsgWriter w = new MsgWriter().Byte(COMPOSE_HERO_REBORN).Byte(given.Count);
            foreach (int[] g in given)
            {
                w.Int(g[0]).Int(g[1]);
            }
            SendHeroes(new List<Hero> { h }, 1);
            Send(MSG_ITEM_TYPE_COMPOSE_RESULT, w);
        }

        const short MSG_TALENT = 1504;
        const byte TALENT_QUERY = 0;
        const byte TALENT_UPGRADE = 1;
        const byte TALENT_BUY = 2;
        const byte TALENT_ONE_KEY = 3;
        const int FUN_USER_TALENT_BUY = 58;     // the client's use count of the buys (FunUserTimeType.TALENT_POINT)

        // dict_talent_cost.csv (cost type 1): to reach level 2..5, the hero's level, points, gold.
        static readonly int[,] TalentCost = { { 1, 1, 100 }, { 5, 1, 200 }, { 10, 2, 300 }, { 20, 2, 400 } };

        void SendTalentPoints()
        {
            Player p = m_server.Player;
            Send(MSG_TALENT, new MsgWriter().Byte(TALENT_QUERY).Int64(0).Int(p.TalentPoints).Int(p.TalentRecoverTime));
        }

        // Raises talent slot i of the hero one level if its level, the points and the gold allow.
        bool UpgradeTalent(Hero h, int i)
        {
            Player p = m_server.Player;
            int level = h.Talents[i] % 1000;
            if (h.Talents[i] == 0 || level - 1 >= TalentCost.GetLength(0))
            {
                return false;
            }
            int reqLevel = TalentCost[level - 1, 0], points = TalentCost[level - 1, 1], gold = TalentCost[level - 1, 2];
            if (h.Level < reqLevel || p.TalentPoints < points || p.Money < gold)
            {
                return false;
            }
            p.TalentPoints -= points;
            ChangeMoney(-gold);
            h.Talents[i]++;
            return true;
        }

        // CMsgTalent: byte type, long role, int data1, int data2. Query: the points and their last
        // recovery; upgrade (data1 = the talent as the client holds it): one level, answered with the
        // old and the new id; one-key: every talent as far as the points and gold go. The hero's
        // talents follow on 1003, the points on a query answer.
        [Handles(MSG_TALENT)]
        void OnTalent(MsgReader r)
        {
            byte type = r.Byte();
            long role = r.Int64();
            int talent = r.Int();
            Hero h = m_server.Player.FindHero(role);
            if (type == TALENT_QUERY)
            {
                SendTalentPoints();
                return;
            }
            if (type == TALENT_BUY)
            {
                // fun_config.csv 3023 (VIP 0): 3 buys a day at 20 gold, 10 more each, at most 50;
                // config.csv 170: 5 points a buy
                Player p = m_server.Player;
                if (p.TalentPointBuys >= 3 || !ChangeEmoney(-Math.Min(20 + 10 * p.TalentPointBuys, 50)))
                {
                    Refuse("talent point buy " + (p.TalentPointBuys + 1));
                    return;
                }
                p.TalentPointBuys++;
                p.TalentPoints += 5;
                SendFunUserTimes(FUN_USER_TALENT_BUY, p.TalentPointBuys);
                Send(MSG_TALENT, new MsgWriter().Byte(type).Int64(0).Int(5).Int(0));
                SendTalentPoints();
                return;
            }
            if (h == null || (type != TALENT_UPGRADE && type != TALENT_ONE_KEY))
            {
                Refuse("talent " + type + " of hero " + role);
                return;
            }
            if (type == TALENT_UPGRADE)
            {
                // a talent the hero no longer holds at that level (a repeated tap) is refused
                int i = Array.IndexOf(h.Talents, talent);
                if (i < 0 || !UpgradeTalent(h, i))
                {
                    Refuse("talent " + talent + " of hero " + role);
                    return;
                }
                SendHeroes(new List<Hero> { h }, 1);
                Send(MSG_TALENT, new MsgWriter().Byte(type).Int64(role).Int(talent).Int(h.Talents[i]));
            }
            else
            {
                bool any = false;
                for (bool more = true; more; )
                {
                    more = false;
                    for (int i = 0; i < h.Talents.Length; i++)
                    {
                        more |= UpgradeTalent(h, i);
                    }
                    any |= more;
                }
                if (!any)
                {
                    Refuse("one-key talents of hero " + role);
                    return;
                }
                SendHeroes(new List<Hero> { h }, 1);
                Send(MSG_TALENT, new MsgWriter().Byte(type).Int64(role).Int(0).Int(0));
            }
            SendTalentPoints();
        }

        const short MSG_QUERY_PHALANX = 1464;
        const short MSG_QUERY_PHALANX_FORCE = 1472;
        const int PhalanxTitledSlot = 33;       // phalanx.csv: row 3 pos 3 needs title 1

        // 1464: the rows' levels and the heroes in the slots (stPhalanx).
        [Handles(MSG_QUERY_PHALANX)]
        void OnQueryPhalanx(MsgReader r)
        {
            Player p = m_server.Player;
            MsgWriter w = new MsgWriter().Int(1).Int(1).Int(1).Byte(p.Phalanx.Count);
            foreach (KeyValuePair<int, long> slot in p.Phalanx)
            {
                w.Int(slot.Key / 10).Int(slot.Key % 10).Int64(slot.Value);
            }
            Send(MSG_QUERY_PHALANX, w);
        }

        // 1472: each row's bonus (stPhalanxForce): a tenth of its heroes' force, physical and magic,
        // and 10 initiative a hero.
        [Handles(MSG_QUERY_PHALANX_FORCE)]
        void OnQueryPhalanxForce(MsgReader r)
        {
            Player p = m_server.Player;
            MsgWriter w = new MsgWriter();
            for (int row = 1; row <= 3; row++)
            {
                int force = 0, heroes = 0;
                foreach (KeyValuePair<int, long> slot in p.Phalanx)
                {
                    Hero h = p.FindHero(slot.Value);
                    if (slot.Key / 10 == row && h != null)
                    {
                        force += HeroForce(p, h);
                        heroes++;
                    }
                }
                w.Int(force / 10).Int(force / 10).Int(10 * heroes);
            }
            Send(MSG_QUERY_PHALANX_FORCE, w);
        }

        // CMsgRoleOpt action 18: long role (0 clears), long row, int pos. A hero placed elsewhere
        // moves; the slot above the player's title is refused.
        [Handles(MSG_GENERALS_OPT, 18)]
        void OnSetPhalanx(MsgReader r)
        {
            r.Byte();
            long role = r.Int64();
            int row = (int)r.Int64();
            int pos = r.Int();
            Player p = m_server.Player;
            int slot = row * 10 + pos;
            if (row < 1 || row > 3 || pos < 1 || pos > 3 || (role != 0 && p.FindHero(role) == null) || slot == PhalanxTitledSlot)
            {
                Refuse("formation slot " + slot + " for hero " + role);
                return;
            }
            foreach (KeyValuePair<int, long> placed in new List<KeyValuePair<int, long>>(p.Phalanx))
            {
                if (placed.Value == role)
                {
                    p.Phalanx.Remove(placed.Key);
                }
            }
            if (role == 0)
            {
                p.Phalanx.Remove(slot);
            }
            else
            {
                p.Phalanx[slot] = role;
            }
            SendRoleOpt(18, role, row, pos);
        }

        const short MSG_QUERY_GENERALS_ROLE_SKIN = 1463;

        // role_skin.csv: each hero's skins (partner * 100 + n) and their gold price.
        static int SkinPrice(int partner, int skin)
        {
            return skin == partner * 100 + 1 ? 100 : skin == 10102 ? 200 : 0;
        }

        List<int> SkinsOf(int partner)
        {
            List<int> skins;
            if (!m_server.Player.Skins.TryGetValue(partner, out skins))
            {
                skins = new List<int>();
                m_server.Player.Skins[partner] = skins;
            }
            return skins;
        }

        // 1463 (CMsgQueryGeneralsRoleSkinOpt: long general type): the skins bought for that hero.
        [Handles(MSG_QUERY_GENERALS_ROLE_SKIN)]
        void OnQuerySkins(MsgReader r)
        {
            long partner = r.Int64();
            List<int> skins = SkinsOf((int)partner);
            MsgWriter w = new MsgWriter().Int64(partner).Byte(skins.Count);
            foreach (int skin in skins)
            {
                w.Int(skin);
            }
            Send(MSG_QUERY_GENERALS_ROLE_SKIN, w);
        }

        // CMsgRoleOpt action 14 (wear a skin, 0 or 1 = the hero's own look), 15 (buy one for gold), 17 (the
        // world avatar: hero and skin): long role, long skin. Wearing asks a bought skin; buying one
        // the player has, or can't pay, is refused.
        [Handles(MSG_GENERALS_OPT, 14)]
        [Handles(MSG_GENERALS_OPT, 15)]
        [Handles(MSG_GENERALS_OPT, 17)]
        void OnSkin(MsgReader r)
        {
            byte action = r.Byte();
            long role = r.Int64();
            int skin = (int)r.Int64();
            Player p = m_server.Player;
            Hero h = p.FindHero(role);
            if (h == null)
            {
                Refuse("skin " + skin + " of hero " + role);
                return;
            }
            List<int> skins = SkinsOf(h.Partner);
            if (action == 15)
            {
                int price = SkinPrice(h.Partner, skin);
                if (price == 0 || skins.Contains(skin) || !ChangeEmoney(-price))
                {
                    Refuse("skin " + skin + " bought for hero " + role);
                    return;
                }
                skins.Add(skin);
            }
            else if (skin > 1 && !skins.Contains(skin))
            {
                Refuse("skin " + skin + " worn by hero " + role);
                return;
            }
            else if (action == 14)
            {
                h.Skin = skin;
            }
            else
            {
                p.WorldAvatarHero = role;
                p.WorldAvatarSkin = skin;
            }
            // the world avatar's answer names the hero's type (CPlayerInfoData.nWorldGeneralsTypeID)
            SendRoleOpt(action, action == 17 ? h.TypeId : role, skin);
        }

        // An EXP item used on a hero (1005 act 9 with a role): exp raises the hero's EXP and level,
        // never past the player's level (1407: level, then EXP). False, nothing changed, for a hero
        // the player hasn't or one at the player's level.
        bool HeroTakesExp(long role, int exp)
        {
            Player p = m_server.Player;
            Hero h = p.FindHero(role);
            if (h == null || h.Level >= p.Level || exp <= 0)
            {
                return false;
            }
            h.Exp += exp;
            int level = h.Level;
            while (level < p.Level && h.Exp >= Player.ExpToLevel(level + 1))
            {
                h.Exp -= Player.ExpToLevel(++level);
            }
            if (level != h.Level)
            {
                h.Level = level;
                SendHeroAttribute(h, ATTR_LEVEL, level);
            }
            SendHeroAttribute(h, ATTR_EXP, h.Exp);
            return true;
        }
    }
}
