// Stand-in for the game's servers (not the real server): the player's items (bag, equipment,
// treasures) and the item jobs' requests — the item list at login (1006), use / sell / equip /
// strengthen / stars / god-weapon quality (1005 MSG_ITEM), batch sell / fast equip / god-weapon
// EXP (1026), equipment compose (1409), treasures, artifacts and the gold heart (1503) — answered
// from that state.
// Item type ids are those of StreamingAssets/Config/dict_item_type.csv.
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>One item the player owns (the fields of the client's stItemListSub).</summary>
    public class Item
    {
        public long Id;
        public int TypeId;
        public long SaverId;        // the hero wearing it (0: in the bag)
        public int Amount = 1;
        public int StrengthLev;
        public int Star;
        public int Position;        // 0 bag, 1-7 equipment slot
        public int Quality;
        public int StrengthExp;
        public int BreakThroughLev;
        public int[] Wash = new int[5];     // a treasure's forged life, attacks, defences
        public int RefineCnt;               // a treasure's washes kept, and its washed attributes
        public int[] Refine = new int[10];  // 5 × (attribute type, value)
        public List<int[]> WashResults = new List<int[]>();  // washes waiting to be kept or dropped
    }

    public partial class Player
    {
        public readonly List<Item> Items = StartingItems();

        // Artifacts (dict_artifact.csv ids 1, 2): unlocked ones, their attributes, the refine result
        // waiting to be kept or dropped.
        public readonly List<int> ArtifactsUnlocked = new List<int>();
        public readonly Dictionary<int, int[]> ArtifactAttribs = new Dictionary<int, int[]>();
        public int ArtifactRefined;
        public int[] ArtifactRefineChange = new int[5];

        // Item type ids (dict_item_type.csv).
        public const int ItemSwordA = 110001;       // weapon, slot 1
        public const int ItemSwordB = 110002;       // weapon, slot 2
        public const int ItemHelmet = 110003;
        public const int ItemArmour = 110004;
        public const int ItemBoots = 110005;
        public const int ItemRing = 110006;
        public const int ItemBoxBronze = 300001;    // a box (action 99): opened, gives coins and a stone
        public const int ItemBoxSilver = 300002;
        public const int ItemExpSmall = 141102;     // hero EXP items (ITEM_LIQUID_EXP_1/2)
        public const int ItemExpMiddle = 141103;
        public const int ItemSwordFragment = 130001; // 10 of them compose ItemSwordB
        public const int ItemHelmetFragment = 130002;
        public const int ItemStrengthStone = 240001; // strengthening / break-through material
        public const int ItemStarStone = 240002;     // star material
        public const int ItemGemRed = 250001;        // gems: sold from the bag
        public const int ItemGemBlue = 250002;
        public const int ItemRefiningStone = 405002; // artifact refining
        public const int ItemJadeSeal = 170001;      // treasures (active / passive)
        public const int ItemBronzeMirror = 180001;
        public const int ItemGoldenSeal = 170002;    // composed from two quality-3 treasures
        public const int ItemTreasureEssence = 240003; // treasure stars
        public const int ItemGodWeapon = 110007;     // a god weapon (slot 7): GuanYu's, its stars lowered
        public const int ItemStarToken = 240004;     // exchanged for Star Stones (shop_item.csv 1801, shop 18)
        public const int ItemRecruitToken = 240006;  // pays for one hero draw (config.csv 2301)
        public const int ItemRebirthScroll = 405003; // opens the rebirth's hero picker from the bag
        public const int ItemPurpleBook = 330001;    // a compose book of quality type 3 (page type 33)
        public const int ItemTigerBlade = 110012;    // composed from five quality-3 equipment
        public const int ItemWeaponEssence = 240008; // god-weapon EXP (page type 23): 100 each

        public Item AddItem(int typeId, int amount)
        {
            return AddItem(Items, typeId, amount);
        }

        // A new item, its id one past the highest.
        static Item AddItem(List<Item> items, int typeId, int amount)
        {
            long id = 50001;
            foreach (Item i in items)
            {
                id = System.Math.Max(id, i.Id + 1);
            }
            Item item = new Item { Id = id, TypeId = typeId, Amount = amount, Quality = ItemTable.Quality(typeId) };
            items.Add(item);
            return item;
        }

        public Item FindItem(long id)
        {
            return Items.Find(i => i.Id == id);
        }

        // The power the equipment HERO wears adds: the Force of each row that gives a piece its
        // attributes as the client reckons them (CAttribData.GetEquipAttribData): its strengthening
        // at its level (none: its item type's own), its stars (the god weapon's, slot 7, by its
        // wearer's hero type first), its quality, its break-through at its level (none: the lowest).
        public int GearForce(Hero hero)
        {
            int force = 0;
            foreach (Item it in Items.FindAll(i => i.SaverId == hero.Id && ItemTable.IsEquipment(i.TypeId)))
            {
                List<string[]> stars = Tables.Rows("item_upgrade_star.csv").FindAll(x => Tables.Int(x, 1) == it.TypeId && Tables.Int(x, 3) == it.Star);
                string[] star = stars.Find(x => Tables.Int(x, 4) == (it.Position == 7 ? hero.Partner : 0)) ?? stars.Find(x => Tables.Int(x, 4) == 0);
                List<string[]> breaks = Tables.Rows("item_break_through.csv").FindAll(x => Tables.Int(x, 1) == it.TypeId);
                breaks.Sort((a, b) => Tables.Int(a, 2).CompareTo(Tables.Int(b, 2)));
                force += Force(Tables.Rows("item_strengthen.csv").Find(x => Tables.Int(x, 1) == it.TypeId && Tables.Int(x, 2) == it.StrengthLev), 6)
                    ?? Force(Tables.Row("dict_item_type.csv", it.TypeId), 13) ?? 0;
                force += Force(star ?? (stars.Count > 0 ? stars[0] : null), 14) ?? 0;
                force += Force(Tables.Rows("item_upgrade_quality.csv").Find(x => Tables.Int(x, 1) == it.TypeId && Tables.Int(x, 2) == it.Quality), 4) ?? 0;
                force += Force(breaks.Find(x => Tables.Int(x, 2) == it.BreakThroughLev) ?? (breaks.Count > 0 ? breaks[0] : null), 13) ?? 0;
            }
            return force;
        }

        // A row's Force column (null: no row).
        static int? Force(string[] row, int column)
        {
            return row == null ? (int?)null : Tables.Int(row, column);
        }

        // The starting items: a few of each kind the item jobs use.
        static List<Item> StartingItems()
        {
            List<Item> items = new List<Item>();
            int[,] start =
            {
                { ItemSwordA, 1 }, { ItemSwordB, 1 }, { ItemSwordB, 1 }, { ItemHelmet, 1 }, { ItemArmour, 1 }, { ItemBoots, 1 }, { ItemRing, 1 },
                { ItemBoxBronze, 12 }, { ItemBoxSilver, 3 }, { ItemExpSmall, 20 }, { ItemExpMiddle, 5 },
                { ItemSwordFragment, 25 }, { ItemHelmetFragment, 4 }, { ItemStrengthStone, 100 }, { ItemStarStone, 30 },
                { ItemGemRed, 5 }, { ItemGemBlue, 2 }, { ItemRefiningStone, 30 },
                { ItemJadeSeal, 1 }, { ItemBronzeMirror, 1 }, { ItemJadeSeal, 1 }, { ItemBronzeMirror, 1 },
                { ItemJadeSeal, 1 }, { ItemBronzeMirror, 1 },
                { ItemTreasureEssence, 80 }, { ItemStarToken, 10 }, { ItemPickCopper, 5 },
            };
            for (int i = 0; i < start.GetLength(0); i++)
            {
                AddItem(items, start[i, 0], start[i, 1]);
            }
            Item godWeapon = AddItem(items, ItemGodWeapon, 1);
            godWeapon.SaverId = 20001;      // GuanYu (Heroes.cs)
            godWeapon.Position = 7;
            godWeapon.Star = 2;
            AddItem(items, ItemRecruitToken, 1);
            AddItem(items, ItemRebirthScroll, 1);
            for (int i = 0; i < 5; i++)
            {
                AddItem(items, ItemSwordB, 1);
            }
            AddItem(items, ItemPurpleBook, 1);
            AddItem(items, ItemWeaponEssence, 25);
            return items;
        }
    }

    public partial class GameSession
    {
        public const short MSG_ITEM = 1005;
        public const short MSG_AWARD_PRIZE_ITEMS = 1021;
        public const short MSG_ITEM_BATCH_OPT = 1026;
        public const short MSG_ITEM_TYPE_COMPOSE_FAIL = 1466;

        // stItemOpt acts (CItemData / NetworkMgr's MSG_ITEM branches).
        const byte ITEM_UPGRADE_STAR = 1;
        const byte ITEM_UPGRADE_STAR_FAIL = 2;
        const byte ITEM_STRENGTH = 3;
        const byte ITEM_STRENGTH_FAIL = 4;
        const byte ITEM_STRENGTH_TOP = 5;
        const byte ITEM_STRENGTH_ONE_KEY = 6;
        const byte ITEM_UPGRADE_QUALITY = 7;
        const byte ITEM_UPGRADE_QUALITY_FAIL = 8;
        const byte ITEM_USE = 9;
        const byte ITEM_TREASURE_STAR = 13;
        const byte ITEM_BREAK_THROUGH = 17;
        const byte ITEM_EQUIP = 15;
        const byte ITEM_UNEQUIP = 16;
        const byte ITEM_DISCARD = 11;
        const byte ITEM_DOWN_STAR = 12;

        // Items in one 1006 frame (120 bytes each; a frame holds 1024).
        const int ItemsPerFrame = 8;

        // MSG_ACTION act 3 (CMsgAction: byte act, int data, int data2): the whole item list.
        [Handles(MSG_ACTION, ACT_QUERY_ITEM_LIST)]
        void OnQueryItemList(MsgReader r)
        {
            r.Byte();
            r.Int();
            int data2 = r.Int();
            SendItemList(m_server.Player.Items, data2);
        }

        // stItemList: nDataAddition, ucEndFlag, byte n, n × stItemListSub; in frames of ItemsPerFrame,
        // the last with the end flag. Also sent with the items a job changed: the client replaces
        // its entries by id.
        void SendItemList(List<Item> items, int dataAddition)
        {
            Player p = m_server.Player;
            int start = 0;
            do
            {
                int n = System.Math.Min(ItemsPerFrame, items.Count - start);
                MsgWriter w = new MsgWriter().Int(dataAddition).Byte(start + n >= items.Count ? 1 : 0).Byte(n);
                for (int i = start; i < start + n; i++)
                {
                    Item it = items[i];
                    w.Int64(it.Id).Int(it.TypeId).Int64(p.Id).Int64(it.SaverId);
                    w.Int(it.Amount).Int(it.StrengthLev).Int(it.Star).Int(it.Position).Int(it.Quality);
                    w.Int(it.StrengthExp).Int(it.BreakThroughLev);
                    foreach (int v in it.Wash)
                    {
                        w.Int(v);                           // wash: life, physical attack / defence, magic attack / defence
                    }
                    w.Int(it.RefineCnt);
                    foreach (int v in it.Refine)
                    {
                        w.Int(v);                           // washed attribute type / value
                    }
                }
                Send(MSG_ITEM_LIST_INFO, w);
                start += n;
            }
            while (start < items.Count);
        }

        void SendItemChanged(params Item[] items)
        {
            SendItemList(new List<Item>(items), 0);
        }

        // stItemOpt: act, general, item, data; the player's power follows when what a hero wears changed it.
        void SendItemOpt(byte act, long general, long item, long data)
        {
            Send(MSG_ITEM, new MsgWriter().Byte(act).Int64(general).Int64(item).Int64(data));
            SyncPower();
        }

        // Takes amount of an item away and tells the client (1005 act 11, data = amount taken).
        void TakeItem(Item item, int amount)
        {
            Player p = m_server.Player;
            item.Amount -= amount;
            if (item.Amount <= 0)
            {
                p.Items.Remove(item);
            }
            SendItemOpt(ITEM_DISCARD, 0, item.Id, amount);
        }

        // Gives amount of an item type: stacked on one the player has, else a new item.
        Item GiveItem(int typeId, int amount)
        {
            Player p = m_server.Player;
            Item item = p.Items.Find(i => i.TypeId == typeId && i.Position == 0 && ItemTable.Stacks(typeId));
            if (item == null)
            {
                item = p.AddItem(typeId, amount);
            }
            else
            {
                item.Amount += amount;
            }
            SendItemChanged(item);
            return item;
        }

        // A shop's goods that are bag items (dict_item_type.csv's rows) go to the bag, a hero
        // (dict_generals_type.csv's) joins the heroes; false for others.
        bool GiveShopItem(int typeId, int amount)
        {
            if (Tables.Row("dict_generals_type.csv", typeId) != null)
            {
                GiveHero(typeId / 1000);
                return true;
            }
            if (Tables.Row("dict_item_type.csv", typeId) == null)
            {
                return false;
            }
            GiveItem(typeId, amount);
            return true;
        }

        // The bag item a shop row costs (consume_item1 × consume_amount1 a time): null when it costs
        // none; false when the player has too few.
        bool ShopConsumable(string[] row, int times, out Item item, out int amount)
        {
            int typeId = Tables.Int(row, ShopColConsumeItem);
            amount = Tables.Int(row, ShopColConsumeAmount) * times;
            item = typeId == 0 ? null : m_server.Player.Items.Find(i => i.TypeId == typeId);
            return typeId == 0 || (item != null && item.Amount >= amount);
        }

        // stAwardPrize: type, condition, star, end flag 1, n × {extra, prize type, amount}.
        void SendAwardPrize(List<KeyValuePair<int, int>> prizes)
        {
            MsgWriter w = new MsgWriter().Byte(0).Int(0).Int(0).Byte(1).Byte(prizes.Count);
            foreach (KeyValuePair<int, int> prize in prizes)
            {
                w.Byte(0).Int(prize.Key).Int(prize.Value);
            }
            Send(MSG_AWARD_PRIZE_ITEMS, w);
        }

        // 1005 act 9 (CMsgItemOpt: byte act, long role, long item, long amount): use an item. A box
        // gives its prizes (ItemTable.BoxPrizes, per box opened) and an award message; an EXP item
        // used on a hero (role) gives it its EXP (Heroes' HeroTakesExp); a pick digs in the mine (CityWorld's
        // Dig); other items are used up. What the player lacks or can't use is refused with no answer, as the client
        // greys such buttons.
        [Handles(MSG_ITEM, ITEM_USE)]
        void OnUseItem(MsgReader r)
        {
            byte act = r.Byte();
            long role = r.Int64();
            long itemId = r.Int64();
            int amount = (int)r.Int64();
            Item item = m_server.Player.FindItem(itemId);
            if (item != null && IsPick(item.TypeId))
            {
                Dig(item, amount);
                return;
            }
            if (item == null || amount <= 0 || item.Amount < amount || !ItemTable.Usable(item.TypeId))
            {
                m_server.Log("tcp: use item " + itemId + " x" + amount + ": refused");
                return;
            }
            if (role != 0 && !HeroTakesExp(role, ItemTable.Exp(item.TypeId) * amount))
            {
                m_server.Log("tcp: use item " + itemId + " on hero " + role + ": refused");
                return;
            }
            TakeItem(item, amount);
            List<KeyValuePair<int, int>> prizes = new List<KeyValuePair<int, int>>();
            foreach (KeyValuePair<int, int> prize in ItemTable.BoxPrizes(item.TypeId))
            {
                int total = prize.Value * amount;
                if (prize.Key == ItemTable.PrizeCoins)
                {
                    ChangeMoney(total);
                }
                else
                {
                    GiveItem(prize.Key, total);
                }
                prizes.Add(new KeyValuePair<int, int>(prize.Key, total));
            }
            SendItemOpt(act, role, itemId, amount);
            if (prizes.Count > 0)
            {
                SendAwardPrize(prizes);
            }
        }

        // 1026 act 0 (CMsgItemBatchOpt: byte act, long data, byte n, n × {long item, int amount}):
        // sell. Each item sold is taken (1005 act 11), its price (nMoney × amount) added to the
        // coins; then the batch is echoed and 1466 type 5 refreshes the bag. An item the player
        // doesn't have, or can't sell (price 0), refuses the whole batch.
        [Handles(MSG_ITEM_BATCH_OPT, 0)]
        void OnSellItems(MsgReader r)
        {
            byte act = r.Byte();
            long data = r.Int64();
            int n = r.Byte();
            Player p = m_server.Player;
            List<KeyValuePair<Item, int>> sold = new List<KeyValuePair<Item, int>>();
            for (int i = 0; i < n; i++)
            {
                Item item = p.FindItem(r.Int64());
                int amount = r.Int();
                if (item == null || amount <= 0 || item.Amount < amount || item.Position != 0 || ItemTable.Price(item.TypeId) == 0)
                {
                    m_server.Log("tcp: sell: refused");
                    return;
                }
                sold.Add(new KeyValuePair<Item, int>(item, amount));
            }
            int coins = 0;
            MsgWriter w = new MsgWriter().Byte(act).Int64(data).Byte(sold.Count);
            foreach (KeyValuePair<Item, int> s in sold)
            {
                TakeItem(s.Key, s.Value);
                coins += ItemTable.Price(s.Key.TypeId) * s.Value;
                w.Int64(s.Key.Id).Int(s.Value);
            }
            ChangeMoney(coins);
            Send(MSG_ITEM_BATCH_OPT, w);
            SendComposeResult(5, new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(ItemTable.PrizeCoins, coins) });
        }

        // One strengthening level of an item, paid in coins (item_strengthen.csv: 100 × the new
        // level, up to the item's break-through cap and never past the player's level).
        bool StrengthenOnce(Item item)
        {
            Player p = m_server.Player;
            int cost = ItemTable.StrengthCost(item.StrengthLev + 1);
            if (!ItemTable.IsEquipment(item.TypeId) || item.StrengthLev >= ItemTable.StrengthCap(item.BreakThroughLev)
                || item.StrengthLev >= p.Level || p.Money < cost)
            {
                return false;
            }
            item.StrengthLev++;
            ChangeMoney(-cost);
            return true;
        }

        // 1005 act 3 (once) / act 5 (as far as the coins go): strengthen an item. The new level goes
        // in the item list (1006) before the echo; what can't be paid or is at the top gets act 4.
        [Handles(MSG_ITEM, ITEM_STRENGTH)]
        [Handles(MSG_ITEM, ITEM_STRENGTH_TOP)]
        void OnStrengthenItem(MsgReader r)
        {
            byte act = r.Byte();
            long role = r.Int64();
            long itemId = r.Int64();
            Item item = m_server.Player.FindItem(itemId);
            if (item == null || !StrengthenOnce(item))
            {
                SendItemOpt(ITEM_STRENGTH_FAIL, role, itemId, 0);
                return;
            }
            while (act == ITEM_STRENGTH_TOP && StrengthenOnce(item))
            {
            }
            SendItemChanged(item);
            SendItemOpt(act, role, itemId, item.StrengthLev);
        }

        // 1005 act 6 (role only): strengthen every item the hero wears but the god weapon (slot 7, fed
        // EXP instead), a level at a time, lowest first, as far as the coins go; a piece that can't go
        // on (at its cap) is left out and the others go on.
        [Handles(MSG_ITEM, ITEM_STRENGTH_ONE_KEY)]
        void OnStrengthenOneKey(MsgReader r)
        {
            byte act = r.Byte();
            long role = r.Int64();
            List<Item> worn = m_server.Player.Items.FindAll(i => i.SaverId == role && role != 0 && ItemTable.IsEquipment(i.TypeId) && i.Position != 7);
            List<Item> changed = new List<Item>();
            while (true)
            {
                worn.Sort((a, b) => a.StrengthLev.CompareTo(b.StrengthLev));
                if (worn.Count == 0)
                {
                    break;
                }
                if (!StrengthenOnce(worn[0]))
                {
                    worn.RemoveAt(0);
                    continue;
                }
                if (!changed.Contains(worn[0]))
                {
                    changed.Add(worn[0]);
                }
            }
            if (changed.Count > 0)
            {
                SendItemList(changed, 0);
            }
            SendItemOpt(act, role, 0, changed.Count);
        }

        // 1005 act 1: one more star for an item, paid in Star Stones (item_upgrade_star.csv:
        // 2 × the new star, up to ItemTable.MaxStar). The client adds the star itself on the echo;
        // what the player lacks gets act 2.
        [Handles(MSG_ITEM, ITEM_UPGRADE_STAR)]
        void OnUpgradeStar(MsgReader r)
        {
            byte act = r.Byte();
            long role = r.Int64();
            long itemId = r.Int64();
            Player p = m_server.Player;
            Item item = p.FindItem(itemId);
            int need = ItemTable.StarCost(item == null ? 0 : item.Star + 1);
            Item stones = p.Items.Find(i => i.TypeId == Player.ItemStarStone);
            if (item == null || !ItemTable.IsEquipment(item.TypeId) || item.Star >= ItemTable.MaxStar
                || stones == null || stones.Amount < need)
            {
                SendItemOpt(ITEM_UPGRADE_STAR_FAIL, role, itemId, 0);
                return;
            }
            TakeItem(stones, need);
            item.Star++;
            SendItemOpt(act, role, itemId, item.Star);
        }

        // 1005 act 12: one star fewer for an item, paid in gold (config.csv 201: 20); the Star Stones
        // its last star took (item_upgrade_star.csv) come back. The client takes the star off itself
        // on the echo; what can't be met is not answered (the client checks the gold first).
        [Handles(MSG_ITEM, ITEM_DOWN_STAR)]
        void OnDownStar(MsgReader r)
        {
            byte act = r.Byte();
            long role = r.Int64();
            long itemId = r.Int64();
            Player p = m_server.Player;
            Item item = p.FindItem(itemId);
            if (item == null || !ItemTable.IsEquipment(item.TypeId) || item.Star < 1 || p.Emoney < ItemTable.DownStarGold)
            {
                m_server.Log("tcp: down star of item " + itemId + ": refused");
                return;
            }
            ChangeEmoney(-ItemTable.DownStarGold);
            GiveItem(Player.ItemStarStone, ItemTable.StarCost(item.Star));
            item.Star--;
            SendItemOpt(act, role, itemId, item.Star);
        }

        // Puts an item on a hero at a slot; what the hero wore there goes back to the bag (sent
        // with the item list). False when the item can't be worn.
        bool Wear(Item item, long role, int slot)
        {
            if (item == null || role == 0 || !ItemTable.IsEquipment(item.TypeId) || slot < 1 || slot > 7)
            {
                return false;
            }
            Item worn = m_server.Player.Items.Find(i => i.SaverId == role && i.Position == slot && i != item);
            if (worn != null)
            {
                worn.SaverId = 0;
                worn.Position = 0;
                SendItemChanged(worn);
            }
            item.SaverId = role;
            item.Position = slot;
            return true;
        }

        // 1005 act 15 (role, item, data = slot): wear an item; act 16: take it off. Echoed as done;
        // an item the player doesn't have or can't wear is not answered.
        [Handles(MSG_ITEM, ITEM_EQUIP)]
        void OnEquipItem(MsgReader r)
        {
            byte act = r.Byte();
            long role = r.Int64();
            long itemId = r.Int64();
            int slot = (int)r.Int64();
            if (!Wear(m_server.Player.FindItem(itemId), role, slot))
            {
                m_server.Log("tcp: equip item " + itemId + " on " + role + " at " + slot + ": refused");
                return;
            }
            SendItemOpt(act, role, itemId, slot);
        }

        [Handles(MSG_ITEM, ITEM_UNEQUIP)]
        void OnUnEquipItem(MsgReader r)
        {
            byte act = r.Byte();
            long role = r.Int64();
            long itemId = r.Int64();
            long slot = r.Int64();
            Item item = m_server.Player.FindItem(itemId);
            if (item == null || item.SaverId == 0)
            {
                m_server.Log("tcp: unequip item " + itemId + ": refused");
                return;
            }
            item.SaverId = 0;
            item.Position = 0;
            SendItemOpt(act, role, itemId, slot);
        }

        // 1026 act 3 (data = role, {item, slot}...): wear each item at the slot the client picked; act 4:
        // take each off. Echoed with each item's new slot.
        [Handles(MSG_ITEM_BATCH_OPT, 3)]
        [Handles(MSG_ITEM_BATCH_OPT, 4)]
        void OnFastEquip(MsgReader r)
        {
            byte act = r.Byte();
            long role = r.Int64();
            int n = r.Byte();
            Player p = m_server.Player;
            MsgWriter w = new MsgWriter().Byte(act).Int64(role);
            List<Item> done = new List<Item>();
            for (int i = 0; i < n; i++)
            {
                Item item = p.FindItem(r.Int64());
                int slot = r.Int();
                if (act == 3 ? Wear(item, role, slot) : item != null && item.SaverId == role)
                {
                    if (act == 4)
                    {
                        item.SaverId = 0;
                        item.Position = 0;
                    }
                    done.Add(item);
                }
            }
            w.Byte(done.Count);
            foreach (Item item in done)
            {
                w.Int64(item.Id).Int(item.Position);
            }
            Send(MSG_ITEM_BATCH_OPT, w);
            SyncPower();
        }

        // 1005 act 17 (item): break an item's strengthening cap (item_break_through.csv: at level 10,
        // for 20 Forge Stones, the blades' also a Tempering Oil, the cap goes to 20). Echoed with
        // the new cap (nBreakThroughLev); what can't be met is not answered (the client checks first).
        [Handles(MSG_ITEM, ITEM_BREAK_THROUGH)]
        void OnBreakThrough(MsgReader r)
        {
            byte act = r.Byte();
            long role = r.Int64();
            long itemId = r.Int64();
            Player p = m_server.Player;
            Item item = p.FindItem(itemId);
            if (item != null && ItemTable.IsTreasure(item.TypeId))
            {
                BreakThroughTreasure(act, role, item);
                return;
            }
            // Its row's materials (item_break_through.csv: item type, level 10, 4 × (item, amount)).
            string[] row = item == null ? null : Tables.Rows("item_break_through.csv").Find(x => Tables.Int(x, 1) == item.TypeId && Tables.Int(x, 2) == ItemTable.StrengthCap(0));
            List<KeyValuePair<Item, int>> paid = Materials(row, 4);
            if (paid == null || !ItemTable.IsEquipment(item.TypeId) || item.BreakThroughLev != 0 || item.StrengthLev < ItemTable.StrengthCap(0))
            {
                m_server.Log("tcp: break through item " + itemId + ": refused");
                return;
            }
            foreach (KeyValuePair<Item, int> m in paid)
            {
                TakeItem(m.Key, m.Value);
            }
            item.BreakThroughLev = ItemTable.MaxStrength;
            SendItemOpt(act, role, itemId, item.BreakThroughLev);
        }

        // The materials a table row asks (4 × (item type, amount) from column first), each with the
        // stack that pays it; null when there is no row or the player is short of one.
        List<KeyValuePair<Item, int>> Materials(string[] row, int first)
        {
            List<KeyValuePair<Item, int>> paid = new List<KeyValuePair<Item, int>>();
            for (int k = 0; row != null && k < 4; k++)
            {
                int type = Tables.Int(row, first + 2 * k), amount = Tables.Int(row, first + 1 + 2 * k);
                Item have = m_server.Player.Items.Find(i => i.TypeId == type);
                if (type > 0 && (have == null || have.Amount < amount))
                {
                    return null;
                }
                if (type > 0)
                {
                    paid.Add(new KeyValuePair<Item, int>(have, amount));
                }
            }
            return row == null ? null : paid;
        }

        // 1005 act 7: a god weapon (slot 7) at its quality's cap (config.csv 280) advances a
        // quality, the player at the level config.csv 284 asks, for the materials of its
        // item_upgrade_quality.csv row (item type, new quality, 4 × (item, amount) from column 6).
        // The weapon goes in the item list, then the echo; what can't be met gets act 8.
        [Handles(MSG_ITEM, ITEM_UPGRADE_QUALITY)]
        void OnUpgradeQuality(MsgReader r)
        {
            byte act = r.Byte();
            long role = r.Int64();
            long itemId = r.Int64();
            Player p = m_server.Player;
            Item item = p.FindItem(itemId);
            string[] row = item == null || item.Position != 7 || item.StrengthLev < ItemTable.GodWeaponCap(item.Quality)
                || p.Level < Tables.Int(Tables.Row("config.csv", 284), item.Quality) ? null
                : Tables.Rows("item_upgrade_quality.csv").Find(x => Tables.Int(x, 1) == item.TypeId && Tables.Int(x, 2) == item.Quality + 1);
            List<KeyValuePair<Item, int>> paid = Materials(row, 6);
            if (paid == null)
            {
                SendItemOpt(ITEM_UPGRADE_QUALITY_FAIL, role, itemId, 0);
                return;
            }
            foreach (KeyValuePair<Item, int> m in paid)
            {
                TakeItem(m.Key, m.Value);
            }
            item.Quality++;
            SendItemChanged(item);
            SendItemOpt(act, role, itemId, item.Quality);
        }

        // A treasure forged to its tops breaks through once (item_wash.csv's row of breach 1: 10
        // Treasure Essence); its tops double. Echoed with the new breach count.
        void BreakThroughTreasure(byte act, long role, Item item)
        {
            Item essence = m_server.Player.Items.Find(i => i.TypeId == Player.ItemTreasureEssence);
            if (item.BreakThroughLev != 0 || !WashFull(item) || essence == null || essence.Amount < 10)
            {
                m_server.Log("tcp: break through treasure " + item.Id + ": refused");
                return;
            }
            TakeItem(essence, 10);
            item.BreakThroughLev = 1;
            SendItemChanged(item);
            SendItemOpt(act, role, item.Id, item.BreakThroughLev);
        }

        // A treasure's forged tops (item_wash.csv): life 100, the others 50, doubled once broken through.
        static int WashTop(Item item, int k)
        {
            return (k == 0 ? 100 : 50) * (1 + item.BreakThroughLev);
        }

        static bool WashFull(Item item)
        {
            for (int k = 0; k < 5; k++)
            {
                if (item.Wash[k] < WashTop(item, k))
                {
                    return false;
                }
            }
            return true;
        }

        // 1026 act 2 (data = a god weapon, {EXP item, amount}...): its EXP items fed to it (100 EXP
        // each); every 100 EXP is a strengthening level (item_strengthen.csv's rows of 110007), up
        // to its quality's cap and the player's level. The weapon goes in the item list, then the echo.
        [Handles(MSG_ITEM_BATCH_OPT, 2)]
        void OnFeedGodWeapon(MsgReader r)
        {
            byte act = r.Byte();
            long weaponId = r.Int64();
            int n = r.Byte();
            Player p = m_server.Player;
            Item weapon = p.FindItem(weaponId);
            MsgWriter w = new MsgWriter().Byte(act).Int64(weaponId).Byte(n);
            List<KeyValuePair<Item, int>> fed = new List<KeyValuePair<Item, int>>();
            for (int i = 0; i < n; i++)
            {
                Item exp = p.FindItem(r.Int64());
                int amount = r.Int();
                if (weapon == null || weapon.Position != 7 || exp == null || exp.TypeId != Player.ItemWeaponEssence || amount <= 0 || exp.Amount < amount)
                {
                    m_server.Log("tcp: god weapon EXP: refused");
                    return;
                }
                fed.Add(new KeyValuePair<Item, int>(exp, amount));
                w.Int64(exp.Id).Int(amount);
            }
            foreach (KeyValuePair<Item, int> f in fed)
            {
                TakeItem(f.Key, f.Value);
                weapon.StrengthExp += 100 * f.Value;
            }
            while (weapon.StrengthExp >= 100 && weapon.StrengthLev < System.Math.Min(ItemTable.GodWeaponCap(weapon.Quality), p.Level))
            {
                weapon.StrengthExp -= 100;
                weapon.StrengthLev++;
            }
            SendItemChanged(weapon);
            Send(MSG_ITEM_BATCH_OPT, w);
            SyncPower();
        }

        public const short MSG_QUERY_ARTIFACT = 1505;
        public const short MSG_ARTIFACT_OPT = 1506;

        // 1505 (no body): the artifacts. stArtifact: int unlocked bits (bit i: slot i), int the
        // artifact with a refine result waiting, 10 slots × {int id, 5 attributes}, that result's
        // 5 changes. Slot i holds artifact i + 1 of dict_artifact.csv.
        [Handles(MSG_QUERY_ARTIFACT)]
        void OnQueryArtifact(MsgReader r)
        {
            Player p = m_server.Player;
            int bits = 0;
            foreach (int id in p.ArtifactsUnlocked)
            {
                bits |= 1 << (id - 1);
            }
            MsgWriter w = new MsgWriter().Int(bits).Int(p.ArtifactRefined);
            for (int slot = 0; slot < 10; slot++)
            {
                int id = slot + 1;
                int[] attribs;
                bool known = ArtifactTable.Exists(id);
                w.Int(known ? id : 0);
                p.ArtifactAttribs.TryGetValue(id, out attribs);
                for (int k = 0; k < 5; k++)
                {
                    w.Int(attribs == null ? 0 : attribs[k]);
                }
            }
            for (int k = 0; k < 5; k++)
            {
                w.Int(p.ArtifactRefined != 0 ? p.ArtifactRefineChange[k] : 0);
            }
            Send(MSG_QUERY_ARTIFACT, w);
        }

        // stArtifactOpt: byte act, int id, 5 ints.
        void SendArtifactOpt(byte act, int id, int[] data)
        {
            MsgWriter w = new MsgWriter().Byte(act).Int(id);
            for (int k = 0; k < 5; k++)
            {
                w.Int(data[k]);
            }
            Send(MSG_ARTIFACT_OPT, w);
        }

        // 1506 (CMsgArtifactOpt: byte act, int id, int d2, int d3). Unlock (0): when the player's
        // level meets the artifact's; refine (1, d2 times, d3 type 1 stones / 2 coins / 3 gold):
        // paid from dict_artifact_refine.csv's costs, the change kept waiting; save (2, d2 0 keep /
        // 1 drop). What can't be met is not answered (the client checks the same first).
        [Handles(MSG_ARTIFACT_OPT)]
        void OnArtifactOpt(MsgReader r)
        {
            byte act = r.Byte();
            int id = r.Int();
            int d2 = r.Int();
            int d3 = r.Int();
            Player p = m_server.Player;
            if (!ArtifactTable.Exists(id))
            {
                m_server.Log("tcp: artifact " + id + ": no such artifact");
                return;
            }
            bool unlocked = p.ArtifactsUnlocked.Contains(id);
            if (act == 0)
            {
                if (unlocked || p.Level < ArtifactTable.UnlockLevel(id))
                {
                    m_server.Log("tcp: unlock artifact " + id + ": refused");
                    return;
                }
                p.ArtifactsUnlocked.Add(id);
                p.ArtifactAttribs[id] = ArtifactTable.BaseAttribs(id);
                SendArtifactOpt(act, id, new int[5]);
            }
            else if (act == 1)
            {
                int times = System.Math.Max(1, d2);
                int stonesNeeded = ArtifactTable.StoneCost(d3) * times;
                int cost = ArtifactTable.CurrencyCost(d3) * times;
                Item stones = p.Items.Find(i => i.TypeId == Player.ItemRefiningStone);
                if (!unlocked || stones == null || stones.Amount < stonesNeeded
                    || (d3 == 2 && p.Money < cost) || (d3 == 3 && p.Emoney < cost))
                {
                    m_server.Log("tcp: refine artifact " + id + ": refused");
                    return;
                }
                TakeItem(stones, stonesNeeded);
                if (d3 == 2)
                {
                    ChangeMoney(-cost);
                }
                else if (d3 == 3)
                {
                    ChangeEmoney(-cost);
                }
                p.ArtifactRefined = id;
                p.ArtifactRefineChange = ArtifactTable.RefineChange(times);
                SendArtifactOpt(act, id, p.ArtifactRefineChange);
            }
            else if (act == 2)
            {
                if (p.ArtifactRefined != id)
                {
                    m_server.Log("tcp: save artifact " + id + ": nothing refined");
                    return;
                }
                if (d2 == 0)
                {
                    int[] attribs = p.ArtifactAttribs[id];
                    for (int k = 0; k < 5; k++)
                    {
                        attribs[k] += p.ArtifactRefineChange[k];
                    }
                }
                p.ArtifactRefined = 0;
                p.ArtifactRefineChange = new int[5];
                SendArtifactOpt(act, id, new int[] { d2, 0, 0, 0, 0 });
            }
        }

        // 1005 act 13 (item): one more star for a treasure, paid in Treasure Essence
        // (dict_meaning_upgrade.csv: 5 × the new star, up to star 3). The new star goes in the item
        // list before the echo; what can't be met is not answered (the client checks first).
        [Handles(MSG_ITEM, ITEM_TREASURE_STAR)]
        void OnUpgradeTreasureStar(MsgReader r)
        {
            byte act = r.Byte();
            long role = r.Int64();
            long itemId = r.Int64();
            Player p = m_server.Player;
            Item item = p.FindItem(itemId);
            Item essence = p.Items.Find(i => i.TypeId == Player.ItemTreasureEssence);
            int need = item == null ? 0 : 5 * (item.Star + 1);
            if (item == null || !ItemTable.IsTreasure(item.TypeId) || item.Star >= 3 || essence == null || essence.Amount < need)
            {
                m_server.Log("tcp: treasure star of item " + itemId + ": refused");
                return;
            }
            TakeItem(essence, need);
            item.Star++;
            SendItemChanged(item);
            SendItemOpt(act, role, itemId, item.Star);
        }

        public const short MSG_ITEM_WASH_OPT = 1468;

        // stItemWashOpt: byte type, long item, the 5 forged values, 5 pending random values, int state.
        void SendItemWash(byte type, Item item)
        {
            MsgWriter w = new MsgWriter().Byte(type).Int64(item.Id);
            foreach (int v in item.Wash)
            {
                w.Int(v);
            }
            w.Int(0).Int(0).Int(0).Int(0).Int(0).Int(0);
            Send(MSG_ITEM_WASH_OPT, w);
        }

        // 1468 (CMsgItemWashOpt: byte type, long item): 1 queries a treasure's forged values; 2
        // forges once (item_wash.csv: 2 Treasure Essence, 4 once broken through; +20 life and +10 each
        // other value up to the tops), answered as type 4 (done). What can't be met is not answered.
        [Handles(MSG_ITEM_WASH_OPT)]
        void OnItemWash(MsgReader r)
        {
            byte type = r.Byte();
            long itemId = r.Int64();
            Player p = m_server.Player;
            Item item = p.FindItem(itemId);
            if (item == null || !ItemTable.IsTreasure(item.TypeId))
            {
                m_server.Log("tcp: wash " + type + " of item " + itemId + ": no such treasure");
                return;
            }
            if (type == 1)
            {
                SendItemWash(type, item);
                return;
            }
            Item essence = p.Items.Find(i => i.TypeId == Player.ItemTreasureEssence);
            int cost = 2 * (1 + item.BreakThroughLev);
            if (type != 2 || WashFull(item) || essence == null || essence.Amount < cost)
            {
                m_server.Log("tcp: wash " + type + " of item " + itemId + ": refused");
                return;
            }
            TakeItem(essence, cost);
            for (int k = 0; k < 5; k++)
            {
                item.Wash[k] = System.Math.Min(WashTop(item, k), item.Wash[k] + (k == 0 ? 20 : 10));
            }
            SendItemWash(4, item);
        }

        // 1026 act 1 (data 0, {treasure, 1}...): decompose treasures the player has and no hero
        // wears, each into 5 Treasure Essence. The batch is echoed; 1466 type 3 shows what came
        // back. One treasure that can't be decomposed refuses the batch.
        [Handles(MSG_ITEM_BATCH_OPT, 1)]
        void OnDecomposeTreasures(MsgReader r)
        {
            byte act = r.Byte();
            long data = r.Int64();
            int n = r.Byte();
            Player p = m_server.Player;
            List<Item> treasures = new List<Item>();
            for (int i = 0; i < n; i++)
            {
                Item item = p.FindItem(r.Int64());
                r.Int();
                if (item == null || !ItemTable.IsTreasure(item.TypeId) || item.SaverId != 0 || treasures.Contains(item))
                {
                    m_server.Log("tcp: decompose: refused");
                    return;
                }
                treasures.Add(item);
            }
            MsgWriter w = new MsgWriter().Byte(act).Int64(data).Byte(treasures.Count);
            foreach (Item item in treasures)
            {
                TakeItem(item, 1);
                w.Int64(item.Id).Int(1);
            }
            int essence = 5 * treasures.Count;
            GiveItem(Player.ItemTreasureEssence, essence);
            Send(MSG_ITEM_BATCH_OPT, w);
            SendComposeResult(3, new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(Player.ItemTreasureEssence, essence) });
        }

        public const short MSG_ITEM_REAL = 1515;
        public const short MSG_ITEM_REAL_RESPONSE = 1516;

        // 1515 (CMsgItemReal: byte type, long item, int data, int cost, long item2). Type 0 washes
        // a treasure data (1 or 5) times, paid in Treasure Essence (dict_item_real.csv: 1 a wash;
        // cost 0) or gold (10 a wash; cost 1): the results wait (1516: long item, int n, n × {int
        // wash count, 5 × (type, value)}), then 1515 type 0. Type 1 keeps result data (1-based) or,
        // with 0, drops them; the kept attributes go in the item list, then 1515 type 1. Type 2
        // hands the washes on to item2 (inherit), then 1515 type 2.
        [Handles(MSG_ITEM_REAL)]
        void OnItemReal(MsgReader r)
        {
            byte type = r.Byte();
            long itemId = r.Int64();
            int data = r.Int();
            int cost = r.Int();
            long item2 = r.Int64();
            Player p = m_server.Player;
            Item item = p.FindItem(itemId);
            if (item == null || !ItemTable.IsTreasure(item.TypeId))
            {
                m_server.Log("tcp: item real " + type + " of " + itemId + ": no such treasure");
                return;
            }
            if (type == 0)
            {
                int times = data == 5 ? 5 : 1;
                Item essence = p.Items.Find(i => i.TypeId == Player.ItemTreasureEssence);
                if (cost == 0 ? essence == null || essence.Amount < times : p.Emoney < 10 * times)
                {
                    m_server.Log("tcp: wash of " + itemId + ": refused");
                    return;
                }
                if (cost == 0)
                {
                    TakeItem(essence, times);
                }
                else
                {
                    ChangeEmoney(-10 * times);
                }
                item.WashResults.Clear();
                MsgWriter w = new MsgWriter().Int64(item.Id).Int(times);
                for (int t = 0; t < times; t++)
                {
                    // Attribute types 1-5 (dict_attribute_enum.csv), each wash a step higher.
                    int[] result = new int[10];
                    for (int k = 0; k < 5; k++)
                    {
                        result[2 * k] = k + 1;
                        result[2 * k + 1] = 5 * (t + 1) + k;
                    }
                    item.WashResults.Add(result);
                    w.Int(item.RefineCnt + t);
                    foreach (int v in result)
                    {
                        w.Int(v);
                    }
                }
                Send(MSG_ITEM_REAL_RESPONSE, w);
            }
            else if (type == 1)
            {
                if (data > 0 && data <= item.WashResults.Count)
                {
                    item.Refine = item.WashResults[data - 1];
                    item.RefineCnt++;
                    SendItemChanged(item);
                }
                item.WashResults.Clear();
            }
            else if (type == 2)
            {
                // Inherit: item2 takes the treasure's wash count (data 0) or its washed
                // attributes too (data 1); the treasure's are cleared.
                Item heir = p.FindItem(item2);
                if (heir == null || heir == item || !ItemTable.IsTreasure(heir.TypeId) || item.RefineCnt <= 0)
                {
                    m_server.Log("tcp: inherit " + itemId + " -> " + item2 + ": refused");
                    return;
                }
                heir.RefineCnt = item.RefineCnt;
                if (data == 1)
                {
                    heir.Refine = item.Refine;
                }
                item.RefineCnt = 0;
                item.Refine = new int[10];
                SendItemChanged(item, heir);
            }
            else
            {
                m_server.Log("tcp: item real " + type + ": not answered");
                return;
            }
            Send(MSG_ITEM_REAL, new MsgWriter().Byte(type).Int64(itemId).Int(data).Int(0).Int64(item2));
        }

        public const short MSG_ITEM_TYPE_COMPOSE = 1409;

        // 1409 act 0 (CMsgItemTypeCompose: byte act, int target, byte bless, int book, int, int, byte
        // n, n × long item): five free quality-3 equipment, the book, 10 Forge Stones and 2000 coins
        // (config.csv 198/199/8) make a Tiger Blade, shown by 1466 type 6. What can't be met is
        // not answered (the client checks the same first).
        [Handles(MSG_ITEM_TYPE_COMPOSE, 0)]
        void OnComposeEquipment(MsgReader r)
        {
            r.Byte();
            r.Int();
            r.Byte();
            int bookType = r.Int();
            r.Int();
            r.Int();
            int n = r.Byte();
            Player p = m_server.Player;
            List<Item> sources = new List<Item>();
            for (int i = 0; i < n; i++)
            {
                Item item = p.FindItem(r.Int64());
                if (item != null && ItemTable.IsEquipment(item.TypeId) && item.SaverId == 0 && item.Quality == 3 && !sources.Contains(item))
                {
                    sources.Add(item);
                }
            }
            Item book = p.Items.Find(i => i.TypeId == bookType && bookType == Player.ItemPurpleBook);
            Item stones = p.Items.Find(i => i.TypeId == Player.ItemStrengthStone);
            if (n != 5 || sources.Count != n || book == null || stones == null || stones.Amount < 10 || p.Money < 2000)
            {
                m_server.Log("tcp: equipment compose: refused");
                return;
            }
            foreach (Item item in sources)
            {
                TakeItem(item, 1);
            }
            TakeItem(book, 1);
            TakeItem(stones, 10);
            ChangeMoney(-2000);
            SendItemChanged(p.AddItem(Player.ItemTigerBlade, 1));
            SendComposeResult(6, new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(Player.ItemTigerBlade, 1) });
        }

        public const short MSG_GOLDHEART = 1503;

        // 1503 act 1 (CMsgGoldHeart: byte act, int times 1 or 10): the gold heart fed, each time its
        // next row's items for its EXP (dict_gold_heart.csv); enough EXP reaches the next row's
        // level. stGoldHeart: byte act, int rank × 1000 + level, byte n, n × int bomb rate (0),
        // byte n, n × int EXP, int EXP now. What can't be paid is not answered.
        [Handles(MSG_GOLDHEART, 1)]
        void OnGoldHeart(MsgReader r)
        {
            byte act = r.Byte();
            int times = r.Int() == 10 ? 10 : 1;
            Player p = m_server.Player;
            List<string[]> rows = Tables.Rows("dict_gold_heart.csv");
            string[] now = rows.Find(x => Tables.Int(x, 3) * 1000 + Tables.Int(x, 4) == p.GoldHeart);
            string[] next = now == null ? null : rows.Find(x => Tables.Int(x, 0) == Tables.Int(now, 1));
            Item items = next == null ? null : p.Items.Find(i => i.TypeId == Tables.Int(next, 6));
            if (items == null || items.Amount < Tables.Int(next, 7) * times || p.Level < Tables.Int(next, 5))
            {
                m_server.Log("tcp: gold heart x" + times + ": refused");
                return;
            }
            TakeItem(items, Tables.Int(next, 7) * times);
            List<int> exps = new List<int>();
            for (int t = 0; t < times; t++)
            {
                int add = Tables.Int(next, 8);
                p.GoldHeartExp += add;
                exps.Add(add);
                if (p.GoldHeartExp >= Tables.Int(next, 9))
                {
                    p.GoldHeartExp -= Tables.Int(next, 9);
                    p.GoldHeart = Tables.Int(next, 3) * 1000 + Tables.Int(next, 4);
                    string[] after = rows.Find(x => Tables.Int(x, 0) == Tables.Int(next, 1));
                    next = after ?? next;
                }
            }
            MsgWriter w = new MsgWriter().Byte(act).Int(p.GoldHeart).Byte(times);
            foreach (int add in exps)
            {
                w.Int(0);
            }
            w.Byte(times);
            foreach (int add in exps)
            {
                w.Int(add);
            }
            Send(MSG_GOLDHEART, w.Int(p.GoldHeartExp));
        }

        public const short MSG_TREASURE_TYPE_COMPOSE = 1471;

        // 1471 (CMsgTreasureCompose: int target quality, byte n, n × long treasure): two free
        // quality-3 treasures and 5 Treasure Essence (dict_treasure_compose.csv) make a Golden
        // Seal (quality 4), in the item list and shown by 1466 type 1. What can't be met is not
        // answered (the client checks the same first).
        [Handles(MSG_TREASURE_TYPE_COMPOSE)]
        void OnComposeTreasure(MsgReader r)
        {
            int quality = r.Int();
            int n = r.Byte();
            Player p = m_server.Player;
            List<Item> sources = new List<Item>();
            for (int i = 0; i < n; i++)
            {
                Item item = p.FindItem(r.Int64());
                if (item != null && ItemTable.IsTreasure(item.TypeId) && item.SaverId == 0 && item.Quality == quality - 1 && !sources.Contains(item))
                {
                    sources.Add(item);
                }
            }
            Item essence = p.Items.Find(i => i.TypeId == Player.ItemTreasureEssence);
            if (quality != 4 || sources.Count != n || n < 2 || essence == null || essence.Amount < 5)
            {
                m_server.Log("tcp: treasure compose to quality " + quality + ": refused");
                return;
            }
            foreach (Item item in sources)
            {
                TakeItem(item, 1);
            }
            TakeItem(essence, 5);
            SendItemChanged(p.AddItem(Player.ItemGoldenSeal, 1));
            SendComposeResult(1, new List<KeyValuePair<int, int>> { new KeyValuePair<int, int>(Player.ItemGoldenSeal, 1) });
        }

        // 1466 (stItemComposeFail): byte type, byte n, n × {int item or award type, int amount}.
        void SendComposeResult(byte type, List<KeyValuePair<int, int>> awards)
        {
            MsgWriter w = new MsgWriter().Byte(type).Byte(awards.Count);
            foreach (KeyValuePair<int, int> a in awards)
            {
                w.Int(a.Key).Int(a.Value);
            }
            Send(MSG_ITEM_TYPE_COMPOSE_FAIL, w);
        }
    }

    /// <summary>What the server knows of the item types it hands out (the rows of dict_item_type.csv it needs).</summary>
    public static class ItemTable
    {
        // The award type of coins (award_config.csv).
        public const int PrizeCoins = 1;

        public static int Price(int typeId)
        {
            switch (typeId)
            {
                case Player.ItemSwordA: case Player.ItemSwordB: case Player.ItemHelmet:
                case Player.ItemArmour: case Player.ItemBoots: case Player.ItemRing: case Player.ItemTigerBlade:
                    return 500;
                case Player.ItemGemRed: return 200;
                case Player.ItemGemBlue: return 300;
                case Player.ItemStrengthStone: case Player.ItemStarStone: return 10;
                default: return 0;
            }
        }

        // An item's quality starts as its type's (the Quality column).
        public static int Quality(int typeId)
        {
            switch (typeId)
            {
                case Player.ItemSwordB: case Player.ItemSwordFragment: case Player.ItemGemRed:
                case Player.ItemGemBlue: case Player.ItemBoxSilver:
                case Player.ItemJadeSeal: case Player.ItemBronzeMirror:
                    return 3;
                case Player.ItemExpSmall: case Player.ItemStrengthStone:
                    return 1;
                case Player.ItemGoldenSeal: case Player.ItemTigerBlade:
                    return 4;
                default:
                    return 2;
            }
        }

        public const int MaxStrength = 20;

        // A god weapon's strengthening cap by its quality (config.csv 280, qualities 1-5).
        public static int GodWeaponCap(int quality)
        {
            return Tables.Int(Tables.Row("config.csv", 280), quality);
        }

        // The strengthening cap of an item by its break-through level (0: not broken through).
        public static int StrengthCap(int breakThroughLev)
        {
            return breakThroughLev == 0 ? 10 : breakThroughLev;
        }
        public const int MaxStar = 5;
        public const int DownStarGold = 20;

        // Star Stones for the given star.
        public static int StarCost(int star)
        {
            return 2 * star;
        }

        public static bool IsTreasure(int typeId)
        {
            return typeId == Player.ItemJadeSeal || typeId == Player.ItemBronzeMirror || typeId == Player.ItemGoldenSeal;
        }

        public static bool IsEquipment(int typeId)
        {
            return typeId / 10000 == 11;
        }

        public static int StrengthCost(int level)
        {
            return 100 * level;
        }

        // The EXP an EXP item gives (its EXP column).
        public static int Exp(int typeId)
        {
            return typeId == Player.ItemExpSmall ? 100 : typeId == Player.ItemExpMiddle ? 500 : 0;
        }

        public static bool Usable(int typeId)
        {
            return typeId == Player.ItemBoxBronze || typeId == Player.ItemBoxSilver
                || typeId == Player.ItemExpSmall || typeId == Player.ItemExpMiddle;
        }

        public static bool Stacks(int typeId)
        {
            return !IsEquipment(typeId) && !IsTreasure(typeId);
        }

        // What one box gives: (award or item type, amount).
        public static List<KeyValuePair<int, int>> BoxPrizes(int typeId)
        {
            List<KeyValuePair<int, int>> prizes = new List<KeyValuePair<int, int>>();
            if (typeId == Player.ItemBoxBronze)
            {
                prizes.Add(new KeyValuePair<int, int>(PrizeCoins, 100));
                prizes.Add(new KeyValuePair<int, int>(Player.ItemStrengthStone, 2));
            }
            else if (typeId == Player.ItemBoxSilver)
            {
                prizes.Add(new KeyValuePair<int, int>(PrizeCoins, 500));
                prizes.Add(new KeyValuePair<int, int>(Player.ItemStarStone, 1));
            }
            return prizes;
        }
    }

    /// <summary>The artifacts the server knows (dict_artifact.csv, dict_artifact_refine.csv).</summary>
    public static class ArtifactTable
    {
        public static bool Exists(int id)
        {
            return id == 1 || id == 2;
        }

        // UnlockReq1 = 1 (player level), UnlockReqNum1.
        public static int UnlockLevel(int id)
        {
            return id == 1 ? 20 : 40;
        }

        // Half of dict_artifact.csv's Attribute1..5, the totals at which refining is finished.
        public static int[] BaseAttribs(int id)
        {
            return id == 1 ? new[] { 50, 25, 25, 15, 15 } : new[] { 60, 30, 30, 20, 20 };
        }

        // Refine type 1 stones / 2 coins / 3 gold: its stones and its coins or gold, a time.
        public static int StoneCost(int type)
        {
            return type == 1 ? 2 : 1;
        }

        public static int CurrencyCost(int type)
        {
            return type == 2 ? 1000 : type == 3 ? 10 : 0;
        }

        // A refine's change of the five attributes: half of each attribute's top change a time.
        public static int[] RefineChange(int times)
        {
            int[] top = { 20, 10, 10, 6, 6 };
            int[] change = new int[5];
            for (int k = 0; k < 5; k++)
            {
                change[k] = top[k] / 2 * times;
            }
            return change;
        }
    }
}
