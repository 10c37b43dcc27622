// Stand-in for the game's servers (not the real server): the social area's state and answers: other
// players of the world (Server.Others, shared by the areas that list players), chat, mail, friends,
// rankings and inspecting a player.
using System;
using System.Collections.Generic;
using System.Text;

namespace GameServer
{
    /// <summary>A hero of another player, as inspecting shows it.</summary>
    public class OtherHero
    {
        public long Id;
        public int TypeId;
        public int Level;
        public int Star;
        public int Quality;
    }

    /// <summary>Another player of the world: listed, searched, befriended, ranked and inspected.</summary>
    public class OtherPlayer
    {
        public long Id;
        public string Name;
        public int Level;
        public int Vip;
        public int Power;
        public int Face;
        public bool Online;
        public List<OtherHero> Heroes = new List<OtherHero>();
    }

    /// <summary>A mail in the player's box; Items are (item type id, amount) pairs, at most 5.</summary>
    public class Mail
    {
        public long Id;
        public string Sender;
        public string Title;
        public string Content;
        public int SendTime;
        public int Money;
        public int Emoney;
        public List<KeyValuePair<int, int>> Items = new List<KeyValuePair<int, int>>();

        public bool HasAttachment { get { return Money > 0 || Emoney > 0 || Items.Count > 0; } }
    }

    public partial class Server
    {
        /// <summary>The other players of the world.</summary>
        public readonly List<OtherPlayer> Others = new List<OtherPlayer>
        {
            new OtherPlayer { Id = 20001, Name = "Guan Yu", Level = 42, Vip = 3, Power = 52000, Face = 2, Online = true },
            new OtherPlayer { Id = 20002, Name = "Zhang Fei", Level = 38, Vip = 1, Power = 41000, Face = 3, Online = true },
            new OtherPlayer { Id = 20003, Name = "Zhao Yun", Level = 35, Vip = 0, Power = 36000, Face = 4, Online = false },
            new OtherPlayer { Id = 20004, Name = "Ma Chao", Level = 27, Vip = 2, Power = 24000, Face = 5, Online = true },
        };

        public OtherPlayer FindOther(long id)
        {
            return Others.Find(o => o.Id == id);
        }

        public OtherPlayer FindOther(string name)
        {
            return Others.Find(o => o.Name == name);
        }

        /// <summary>Sends a message to every connected client.</summary>
        public void Broadcast(short msgId, MsgWriter body)
        {
            lock (m_sessions)
            {
                foreach (GameSession s in m_sessions)
                {
                    s.Push(msgId, body);
                }
            }
        }

        /// <summary>A new mail arrives in the player's box; the client is told at once (a mail list
        /// row of it).</summary>
        public void Deliver(Mail m)
        {
            lock (Player)
            {
                Player.Mails.Add(m);
            }
            Broadcast(GameSession.MSG_MAIL_BRIEF_LIST, GameSession.MailRows(new List<Mail> { m }, 0, 1, true));
        }

        /// <summary>Another player speaks: a line in a channel (1 world, 3 private, 5 friend: to the
        /// player), as the client receives it from the world.</summary>
        public void Say(OtherPlayer from, byte channel, string text)
        {
            long to = channel == GameSession.CHAT_PRIVATE || channel == GameSession.CHAT_FRIEND ? Player.Id : 0;
            Broadcast(GameSession.MSG_CHATBROADCAST, GameSession.ChatLine(channel, from.Id, to, from.Face, from.Level, from.Vip, from.Name, text));
        }
    }

    public partial class GameSession
    {
        public const short MSG_CHATSEND = 1403;
        public const short MSG_CHATBROADCAST = 1404;
        public const short MSG_TIP_INFO = 1425;

        // Chat channels (CommonDefine.CHAT_CHANNEL_TYPE).
        public const byte CHAT_WORLD = 1;
        public const byte CHAT_ARMY = 2;
        public const byte CHAT_PRIVATE = 3;
        public const byte CHAT_FRIEND = 5;

        // stTipInfoOpt codes the client handles: 1 the addressee of a chat does not exist (or is offline).
        const int TIP_CHAT_USER_NOT_EXIST = 1;

        internal void Push(short msgId, MsgWriter body)
        {
            try
            {
                Send(msgId, body);
            }
            catch (Exception e)
            {
                m_server.Log("tcp: push " + msgId + ": " + e.Message);
            }
        }

        /// <summary>A fixed-size zero-padded UTF-8 field (the client's WriteMultiByte).</summary>
        static string ReadFixed(MsgReader r, int size)
        {
            byte[] bytes = new byte[size];
            int len = 0;
            for (int i = 0; i < size; i++)
            {
                bytes[i] = r.Byte();
                if (bytes[i] != 0 && len == i)
                {
                    len = i + 1;
                }
            }
            return Encoding.UTF8.GetString(bytes, 0, len);
        }

        // stChatBroadcast, in its field order.
        internal static MsgWriter ChatLine(byte channel, long from, long to, int face, int level, int vip, string name, string text)
        {
            MsgWriter w = new MsgWriter();
            w.Byte(channel).Int64(from).Int64(to);
            w.Int(face);
            w.Int(0).Int(0);                // nNoticeType, nServiceFlag
            w.Int(level).Int(vip);
            w.Int(0).Int(0).Int(0);         // nBroadCastTwist, nChatTwist, nShowLine
            w.Fixed(name, NameSize);
            w.Fixed(string.Empty, NameSize); // strCorpsName
            w.LowStr(text);
            return w;
        }

        // CMsgChatSend: byte channel, name[16] (the addressee of a private or friend line), text.
        // A world line goes to everyone, a corps line to the corps (the player's alone); a private or
        // friend line goes to its addressee and back to its sender; an addressee who is not there
        // (unknown, or offline for friend chat) gets tip code 1.
        [Handles(MSG_CHATSEND)]
        void OnChatSend(MsgReader r)
        {
            byte channel = r.Byte();
            string name = ReadFixed(r, NameSize);
            string text = r.LowStr();
            Player p = m_server.Player;
            if (channel == CHAT_WORLD)
            {
                m_server.Broadcast(MSG_CHATBROADCAST, ChatLine(channel, p.Id, 0, p.Face, p.Level, p.Vip, p.Name, text));
                return;
            }
            if (channel == CHAT_ARMY)
            {
                Send(MSG_CHATBROADCAST, ChatLine(channel, p.Id, 0, p.Face, p.Level, p.Vip, p.Name, text));
                return;
            }
            OtherPlayer to = m_server.FindOther(name);
            if (to == null || (channel == CHAT_FRIEND && !to.Online))
            {
                Send(MSG_TIP_INFO, new MsgWriter().Byte(0).Int(TIP_CHAT_USER_NOT_EXIST).Int(0));
                return;
            }
            p.ChatSent.Add(new KeyValuePair<long, string>(to.Id, text));
            Send(MSG_CHATBROADCAST, ChatLine(channel, p.Id, to.Id, p.Face, p.Level, p.Vip, p.Name, text));
        }

        public const short MSG_MAIL_OPT = 1410;
        public const short MSG_MAIL_BRIEF_LIST = 1411;
        public const short MSG_MAIL_INFO = 1412;
        public const short MSG_MAIL_ONE_KEY_INFO = 1458;
        const int MailTitleSize = 31;
        const int MailRowsPerFrame = 12;

        // CMsgMailOpt sub 0: the mail list, stMailList batches (nDataAddition, ucEndFlag, rows of
        // id, icon item type, send time, receive time, sender[16], title[31]).
        [Handles(MSG_MAIL_OPT, 0)]
        void OnMailList(MsgReader r)
        {
            List<Mail> mails = m_server.Player.Mails;
            int at = 0;
            do
            {
                int n = Math.Min(MailRowsPerFrame, mails.Count - at);
                Send(MSG_MAIL_BRIEF_LIST, MailRows(mails, at, n, at + n >= mails.Count));
                at += n;
            }
            while (at < mails.Count);
        }

        internal static MsgWriter MailRows(List<Mail> mails, int at, int n, bool end)
        {
            MsgWriter w = new MsgWriter().Int(0).Byte(end ? 1 : 0).Byte(n);
            for (int i = at; i < at + n; i++)
            {
                Mail m = mails[i];
                w.Int64(m.Id).Int(m.Items.Count > 0 ? m.Items[0].Key : 0).Int(m.SendTime).Int(m.SendTime);
                w.Fixed(m.Sender, NameSize).Fixed(m.Title, MailTitleSize);
            }
            return w;
        }

        // Sub 1: one mail's content, stMailInfo. An id not in the box gets no answer (the client
        // drops details of mails it does not list).
        [Handles(MSG_MAIL_OPT, 1)]
        void OnMailRead(MsgReader r)
        {
            r.Byte();
            Mail m = m_server.Player.Mails.Find(x => x.Id == r.Int64());
            if (m == null)
            {
                return;
            }
            MsgWriter w = new MsgWriter().Int64(m.Id).Int(m.Money).Int(m.Emoney).Int(0);
            for (int i = 0; i < 5; i++)
            {
                w.Int(i < m.Items.Count ? m.Items[i].Key : 0).Int(i < m.Items.Count ? m.Items[i].Value : 0);
            }
            w.Int(m.SendTime).Int(m.SendTime).Int(0);
            w.Fixed(m.Sender, NameSize).Fixed(m.Title, MailTitleSize).LowStr(m.Content);
            Send(MSG_MAIL_INFO, w);
        }

        // Sub 2: take one mail's attachment: it goes into the bag and the mail is gone; sub 3:
        // delete one mail. stMailOpt answers (act, mail id); an id not in the box gets no answer.
        [Handles(MSG_MAIL_OPT, 2)]
        [Handles(MSG_MAIL_OPT, 3)]
        void OnMailTakeOrDelete(MsgReader r)
        {
            byte act = r.Byte();
            long id = r.Int64();
            Player p = m_server.Player;
            Mail m = p.Mails.Find(x => x.Id == id);
            if (m == null)
            {
                return;
            }
            if (act == 2)
            {
                TakeAttachment(m);
            }
            p.Mails.Remove(m);
            Send(MSG_MAIL_OPT, new MsgWriter().Byte(act).Int64(id));
        }

        // Sub 4: take every attachment at once; the mails that had one are gone. stOneKeyMailInfo
        // lists what was taken (item type, amount, 0).
        [Handles(MSG_MAIL_OPT, 4)]
        void OnMailTakeAll(MsgReader r)
        {
            Player p = m_server.Player;
            List<KeyValuePair<int, int>> taken = new List<KeyValuePair<int, int>>();
            foreach (Mail m in p.Mails.FindAll(x => x.HasAttachment))
            {
                taken.AddRange(m.Items);
                TakeAttachment(m);
                p.Mails.Remove(m);
            }
            MsgWriter w = new MsgWriter().Byte(taken.Count);
            foreach (KeyValuePair<int, int> t in taken)
            {
                w.Int(t.Key).Int(t.Value).Int(0);
            }
            Send(MSG_MAIL_ONE_KEY_INFO, w);
        }

        // An attachment's money goes to the player, its items into the bag; the client learns of the
        // new or grown stacks by an item list (stItemList) of them.
        void TakeAttachment(Mail m)
        {
            Player p = m_server.Player;
            p.Money += m.Money;
            p.Emoney += m.Emoney;
            List<BagItem> changed = new List<BagItem>();
            foreach (KeyValuePair<int, int> item in m.Items)
            {
                changed.Add(p.AddToBag(item.Key, item.Value));
            }
            if (changed.Count == 0)
            {
                return;
            }
            MsgWriter w = new MsgWriter().Int(0).Byte(1).Byte(changed.Count);
            foreach (BagItem b in changed)
            {
                w.Int64(b.Id).Int(b.TypeId).Int64(p.Id).Int64(0).Int(b.Amount);
                w.Int(0).Int(0).Int(0).Int(1);  // nStrengthLev, nStar, nPosition, nQuality
                for (int i = 0; i < 17; i++)
                {
                    w.Int(0);                   // strength exp, break-through, wash and refine values
                }
            }
            Send(MSG_ITEM_LIST_INFO, w);
        }
    }

    /// <summary>A stack of items in the player's bag.</summary>
    public class BagItem
    {
        public long Id;
        public int TypeId;
        public int Amount;
    }

    public partial class Player
    {
        /// <summary>The player's mails: one with items, one with money, one letter.</summary>
        public readonly List<Mail> Mails = new List<Mail>
        {
            new Mail { Id = 501, Sender = "System", Title = "Daily supplies", Content = "Supplies for the campaign.", SendTime = UnixNow() - 3600,
                Items = { new KeyValuePair<int, int>(MailItemType1, 2), new KeyValuePair<int, int>(MailItemType2, 5) } },
            new Mail { Id = 502, Sender = "System", Title = "Arena reward", Content = "Your arena reward.", SendTime = UnixNow() - 7200, Money = 5000,
                Items = { new KeyValuePair<int, int>(MailItemType2, 1) } },
            new Mail { Id = 503, Sender = "Guan Yu", Title = "Greetings", Content = "Well met, brother.", SendTime = UnixNow() - 600 },
        };

        // Item types of the mails' attachments (dict_item_type ids).
        public const int MailItemType1 = 10001;
        public const int MailItemType2 = 10002;

        /// <summary>The player's bag (the items that came by mail).</summary>
        public readonly List<BagItem> Bag = new List<BagItem>();
        private long m_nextItemId = 900001;

        /// <summary>Adds items to the bag's stack of that type (a new stack if none); returns the stack.</summary>
        public BagItem AddToBag(int typeId, int amount)
        {
            BagItem b = Bag.Find(x => x.TypeId == typeId);
            if (b == null)
            {
                b = new BagItem { Id = m_nextItemId++, TypeId = typeId };
                Bag.Add(b);
            }
            b.Amount += amount;
            return b;
        }

        /// <summary>Private and friend lines the player has sent: (addressee id, text).</summary>
        public readonly List<KeyValuePair<long, string>> ChatSent = new List<KeyValuePair<long, string>>();
    }
}
