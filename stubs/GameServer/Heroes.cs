// Stand-in for the game's servers (not the real server): the player's heroes (generals) and the items
// only heroes use (their fragments, EXP items, soul stones), answering the hero jobs' requests from
// this state: the hero list, line-ups, force and attributes, level, rank and star up, recruiting,
// talents, reset, formation slots and skins. Hero type ids are partner * 1000 + star * 10, as
// dict_generals_type.csv holds them; costs mirror dict_generals_star.csv / dict_generals_rank.csv.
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
        public int Rank = 1;            // dict_generals_rank.csv id (1 = base rank)
        public int Skin;
        public int[] Talents = new int[7];   // talent type * 1000 + level

        public int TypeId { get { return Partner * 1000 + Star * 10; } }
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
        public const int ExpItemSmall = 300001;     // EXP items (page type role EXP), their EXP below
        public const int ExpItemBig = 300002;
        public const int SoulStone = 300004;
        public const int MaxStar = 3;
        public const int RecruitFragments = 20;     // dict_generals_original_item.csv active_soul_need

        public List<Hero> Heroes = new List<Hero>
        {
            new Hero { Id = 20001, Partner = 101, Level = 12 },
            new Hero { Id = 20002, Partner = 102, Level = 5 },
            new Hero { Id = 20003, Partner = 103, Level = 1 },
        };
        public long NextHeroId = 20004;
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
            new HeroItem { Id = 30004, Type = ExpItemSmall, Amount = 20 },
            new HeroItem { Id = 30005, Type = ExpItemBig, Amount = 5 },
            new HeroItem { Id = 30006, Type = SoulStone, Amount = 50 },
        };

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

        public static int ExpOfItem(int type)
        {
            return type == ExpItemSmall ? 100 : type == ExpItemBig ? 500 : 0;
        }

        // level_up.csv, type 2: EXP from one level to the next.
        public static int ExpToLevel(int level)
        {
            return level <= 1 ? 0 : 100 * level;
        }
    }

    public partial class GameSession
    {
        const short MSG_GENERALS_OPT = 1004;
        const short MSG_ITEM = 1005;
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
                w.Int(0).Int(0).Int(0);             // nWuSkill1..3
                w.Int(h.Skin).Int(0).Int(0);        // nSkinID, nWeapon, nWeaponExp
                w.Int(0).Int(0);                    // nExpeditionLeftLife, nLife
                w.Fixed(string.Empty, NameSize);
                foreach (int t in h.Talents)
                {
                    w.Int(t);
                }
            }
            Send(MSG_GENERALS_LIST, w);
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
            Send(MSG_ITEM, new MsgWriter().Byte(11).Int64(0).Int64(item.Id).Int64(amount));
            return true;
        }

        // Gold: the player's coins, changed by delta (stPlayerAttribChange type 1 = coin).
        bool PayMoney(int cost)
        {
            Player p = m_server.Player;
            if (p.Money < cost)
            {
                return false;
            }
            p.Money -= cost;
            Send(MSG_PLAYER_ATTRIB_CHANGE, new MsgWriter().Short(1).Int(-cost));
            return true;
        }

        void SendHeroAttribute(Hero h, byte type, int data)
        {
            Send(MSG_GENERALS_ATTRIBUTE, new MsgWriter().Byte(type).Int64(h.Id).Int(data).Int(0));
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

        static int HeroForce(Hero h)
        {
            return 500 * h.Star + 20 * h.Level + 100 * (h.Rank - 1);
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
                w.Int64(user).Int64(role).Int(h == null ? 0 : HeroForce(h));
            }
            Send(MSG_QUERY_GENERALS_FORCE, w);
        }

        // CMsgQueryGeneralsAttr: long user, long role, int establish type. stRoleFullAttrib: the same
        // and 24 attributes, grown with the hero's level and star.
        [Handles(MSG_QUERY_GENERALS_ATTR)]
        void OnQueryFullAttrib(MsgReader r)
        {
            long user = r.Int64();
            long role = r.Int64();
            int establish = r.Int();
            Hero h = m_server.Player.FindHero(role);
            if (h == null)
            {
                Refuse("attributes of hero " + role);
                return;
            }
            int grow = h.Level + 10 * h.Star;
            MsgWriter w = new MsgWriter().Int64(user).Int64(role).Int(establish);
            w.Int(1000 + 100 * grow).Int(300);                  // nLife, nMoveSpeed
            w.Int(100 + 10 * grow).Int(100 + 10 * grow);        // nPhysicalAttack, nMagicAttack
            w.Int(50 + 5 * grow).Int(50 + 5 * grow);            // nPhysicalDefense, nMagicDefense
            for (int i = 0; i < 18; i++)
            {
                w.Int(0);
            }
            Send(MSG_QUERY_GENERALS_ATTR, w);
        }

        // CMsgItemOpt act 9 (use an item): long role, long item, long amount. An EXP item raises the
        // hero's EXP and level, never past the player's level.
        [Handles(MSG_ITEM, 9)]
        void OnUseItem(MsgReader r)
        {
            r.Byte();
            long role = r.Int64();
            long itemId = r.Int64();
            long amount = r.Int64();
            Player p = m_server.Player;
            HeroItem item = p.HeroItems.Find(i => i.Id == itemId);
            Hero h = p.FindHero(role);
            if (item == null || h == null || Player.ExpOfItem(item.Type) == 0 || amount <= 0 || item.Amount < amount)
            {
                Refuse("use of item " + itemId + " x" + amount + " on hero " + role);
                return;
            }
            if (h.Level >= p.Level)
            {
                Refuse("EXP item on hero " + role + " at the player's level");
                return;
            }
            TakeHeroItem(item.Type, (int)amount);
            h.Exp += Player.ExpOfItem(item.Type) * (int)amount;
            int level = h.Level;
            while (level < p.Level && h.Exp >= Player.ExpToLevel(level + 1))
            {
                h.Exp -= Player.ExpToLevel(++level);
            }
            Send(MSG_ITEM, new MsgWriter().Byte(9).Int64(role).Int64(itemId).Int64(amount));
            if (level != h.Level)
            {
                h.Level = level;
                SendHeroAttribute(h, ATTR_LEVEL, level);
            }
            SendHeroAttribute(h, ATTR_EXP, h.Exp);
        }

        // CMsgRoleOpt action 2: rank up to the next rank (dict_generals_rank.csv: rank 2 needs level
        // 10 and 1000 gold, rank 3 level 20 and 2000 gold).
        [Handles(MSG_GENERALS_OPT, 2)]
        void OnRankUp(MsgReader r)
        {
            r.Byte();
            long role = r.Int64();
            Hero h = m_server.Player.FindHero(role);
            if (h == null || h.Rank >= 3)
            {
                Refuse("rank up of hero " + role);
                return;
            }
            int needLevel = h.Rank == 1 ? 10 : 20;
            if (h.Level < needLevel || !PayMoney(1000 * h.Rank))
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
            PayMoney(1000 * h.Star);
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
            Hero hero = new Hero { Id = p.NextHeroId++, Partner = partner };
            p.Heroes.Add(hero);
            SendHeroes(new List<Hero> { hero }, 0);
            SendRoleOpt(11, hero.Id, hero.TypeId);
        }
    }
}
